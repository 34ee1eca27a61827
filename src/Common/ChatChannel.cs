namespace Common
{
    /// <summary>
    /// 聊天类型
    /// </summary>
    public enum ChatChannel
    {
        /// <summary>
        /// 全服
        /// </summary>
        General = 0,

        /// <summary>
        /// 私聊
        /// </summary>
        Private = 1,

        /// <summary>
        /// 公会
        /// </summary>
        Guild = 2
    }
}
