/*
 * User packet that adds no fields of its own; it carries only inherited ones.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_JsonPack: IUserPacket
    {
        
    }
}
