/*
 * Shared socket settings: 20480-byte initial and receive buffers and a 60000 ms timeout.
 */
namespace Common
{
    public class ProtocolConst
    {
        public static int InitBufferSize = 1024 * 20;
        public static int ReceiveBufferSize = 1024 * 20;
        public static int SocketTimeOutMS = 60000;               // 60 second timeout
    }
}
