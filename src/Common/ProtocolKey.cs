namespace Common
{
    /// <summary>
    /// The separators and names of the name/value protocol text that IncomingDataParser reads.
    /// </summary>
    public static class ProtocolKey
    {
        public const string ReturnWrap = "\r\n";
        public const string EqualSign = "=";
        public const string Command = "Command";
    }
}
