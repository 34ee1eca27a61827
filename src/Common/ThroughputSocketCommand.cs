namespace Common
{
    /// <summary>
    /// Throughput 命令
    /// </summary>
    public enum ThroughputSocketCommand
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// The only command besides None.
        /// </summary>
        CyclePacket = 1
    }
}
