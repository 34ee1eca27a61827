/*
 * Access mode for a remote stream: read only, or read and write.
 */
namespace Common
{
    public enum RemoteStreamMode
    {
        Read = 0,
        ReadWrite = 1
    }
}
