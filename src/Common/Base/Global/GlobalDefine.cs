using System;

namespace Common.Base.Global
{
    /// <summary>
    /// Registers the game's packets (the PK_* classes of namespace Common) over the first logic
    /// server's range of PacketType.
    /// </summary>
    public static class GlobalDefine
    {
        public static void RegPacket()
        {
            PackTool.RegAllPack("Common", typeof(PackTool).Assembly, (int)PacketType.LogicServerBegin_0,
                (int)PacketType.LogicServerEnd_0, typeof(PacketType));
        }
    }
}
