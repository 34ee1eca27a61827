/*
 * Root packet types: type holds the registered packet id, and JsonStr holds a string payload.
 */
using System;

namespace Common
{
    [Serializable]
    public abstract class IData
    {
        
    }

    [Serializable]
    public abstract class IPacketBase : IData
    {
        public short type;
        public string JsonStr = "";
        
        
    }
}
