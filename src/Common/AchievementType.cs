namespace Common
{
    /// <summary>
    /// 成就类型
    /// </summary>
    public enum AchievementType
    {
        /// <summary>
        /// 空
        /// </summary>
        NullType = 0,
        /// <summary>
        /// 一次性成就
        /// </summary>
        Once = 1,
        /// <summary>
        /// 每日成就
        /// </summary>
        EveryDay = 2
    }
}
