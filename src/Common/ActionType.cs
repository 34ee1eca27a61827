namespace Common
{
    /// <summary>
    /// 动作类型
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// 立刻执行
        /// </summary>
        Immediate = 0,
        /// <summary>
        /// 循环执行
        /// </summary>
        Loop = 1,
        /// <summary>
        /// 持续执行
        /// </summary>
        Persist = 2,
    }
}
