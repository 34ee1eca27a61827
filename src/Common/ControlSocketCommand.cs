namespace Common
{
    /// <summary>
    /// 控制服务器命令
    /// </summary>
    public enum ControlSocketCommand
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 激活
        /// </summary>
        Active = 2,
        /// <summary>
        /// Value 1 is not used, the same as in the other socket command enums.
        /// </summary>
        GetClients = 3
        }
}
