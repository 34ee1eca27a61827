/*
 * Exception that carries only a message; SetPackType throws it for unregistered packet classes.
 */
using System;

namespace Common
{
    public class PacketExecption : Exception
    {
        public PacketExecption(string text) : base(text)
        {
        }
    }
}
