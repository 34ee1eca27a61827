/*
 * Abstract packet hierarchy that adds a game type, a user id and a player index layer by layer.
 * IMapPacket serializes itself in a fixed order: type, userID, JsonStr, MapID. Read and Write must
 * keep the same order, or reading a written packet misaligns every later field.
 */
using System;
using System.IO;

namespace Common
{
    [Serializable]
    public abstract class IPacket : IPacketBase
    {
        public string GameType="";
    }

    [Serializable]
    public abstract class IUserPacket : IPacket
    {
        public int userID;
        
    }

    [Serializable]
    public abstract class IRPG_Packet : IUserPacket
    {
        public int PlayerIndex = -1;
    }

    [Serializable]
    public abstract class IUserPacket_FPS : IUserPacket
    {
        public abstract void Read(BinaryReader reader);
        public abstract void Write(BinaryWriter writer);
    }

    [Serializable]
    public abstract class IMapPacket : IUserPacket_FPS
    {
        public Int32 MapID;
        public override void Read(BinaryReader reader)
        {
            type = reader.ReadInt16();
            userID = reader.ReadInt32();
            JsonStr = reader.ReadString();
            MapID = reader.ReadInt32();
        }
        public override void Write(BinaryWriter writer)
        {
            writer.Write(type);
            writer.Write(userID);
            writer.Write(JsonStr);
            writer.Write(MapID);
        }
        public abstract IMapPacket CreateInstance();
    }
}
