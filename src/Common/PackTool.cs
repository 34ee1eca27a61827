/*
 * Maps packet classes to short type ids and dispatches received packets to handlers by id.
 * RegAllPack walks a range of enum values, finds the class named PK_ plus each value's name, and
 * registers it in lookup tables in both directions. SetPackType later stamps an outgoing packet
 * with its id from those tables. RecvFunc keeps one handler per id.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;

namespace Common
{
    public static class PackTool
    {
        private static volatile Dictionary<short, Type> ReadPackList = new Dictionary<short, Type>();
        private static volatile Dictionary<Type, short> WritePackList = new Dictionary<Type, short>();
        private static volatile Dictionary<short, IPacket> PackList = new Dictionary<short, IPacket>();

        //注册全部包
        public static void RegAllPack(string strNamespace, Assembly curAssembly, int beginIndex, int endIndex, Type enumType)
        {
            // The range is end-exclusive. With enum value 5 named ShutDown and strNamespace
            // Common, Common.PK_ShutDown is created and registered as type 5; a name with no
            // matching class is only noted in LogStr.
            LogStr = "";
            //注册协议处理
            for (int i = beginIndex; i < endIndex; i++)
            {
                var str = System.Enum.GetName(enumType, i);//得到枚举字符串

                var type = curAssembly.GetType(strNamespace + ".PK_" + str, false);//得到名字一样的类名

                if (type == null)
                {
                    LogStr += str + "的枚举还没有加协议:PK_" + str + "\n";
                }
                else
                {
                    // The class needs a public parameterless constructor and must derive from
                    // IPacket, or this line throws.
                    IPacket packet = (IPacket)Activator.CreateInstance(type);

                    Regist((short)i, packet);
                }


            }
        }

        public static void SetPackType(IPacket packet)
        {
            var packType = packet.GetType();
            if (WritePackList.ContainsKey(packType))
            {
                packet.type = WritePackList[packType];
            }
            else
            {
                throw new PacketExecption("未注册的包类型！");
            }
        }

        public static volatile RecvFunc recvFunc = new RecvFunc();

        /// <summary>
        /// A later registration for the same id or class overwrites the earlier entries.
        /// </summary>
        private static void Regist(short type, IPacket packet)
        {
            ReadPackList[type] = packet.GetType();
            WritePackList[packet.GetType()] = type;
            packet.type = type;
            PackList[type] = packet;
        }

        public static volatile List<PK_JsonPack> SendList = new List<PK_JsonPack>();
        public static volatile string LogStr = "";
    }


    public class RecvFunc
    {
        public volatile Dictionary<short, RecvFuncEvent> RecvFuncList = new Dictionary<short, RecvFuncEvent>();

        public void RegRecvFunc(short type, RecvFuncEvent func)
        {
            // One handler per type; registering again replaces the previous one.
            RecvFuncList[type] = func;
        }

        public void CallRecvFunc(IPacket packet)
        {
            // Packets whose type has no handler are dropped silently.
            if (!RecvFuncList.ContainsKey(packet.type))
                return;
            RecvFuncList[packet.type].Invoke(packet);
        }

        


    }

    public delegate void RecvFuncEvent(IPacket packet);

   
}
