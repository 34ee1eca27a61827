/*
 * User packet with one extra string field, code, which is empty by default.
 */
using System;
namespace Common
{
    [Serializable]
    public class PK_ShutDown : IUserPacket
    {
        public String code="";
    }
}
