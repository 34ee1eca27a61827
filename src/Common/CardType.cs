namespace Common
{
    /// <summary>
    /// 卡牌类型
    /// </summary>
    public enum CardType
    {
        /// <summary>
        /// 空
        /// </summary>
        CardType_Null = 0,
        /// <summary>
        /// 1
        /// </summary>
        CardType_1 = 1,
        /// <summary>
        /// 2
        /// </summary>
        CardType_2 = 2,
        /// <summary>
        /// 3
        /// </summary>
        CardType_3 = 3,
        /// <summary>
        /// 4
        /// </summary>
        CardType_4 = 4,
        /// <summary>
        /// 5
        /// </summary>
        CardType_5 = 5,
        /// <summary>
        /// 6
        /// </summary>
        CardType_6 = 6,
        /// <summary>
        /// 7
        /// </summary>
        CardType_7 = 7,
        /// <summary>
        /// 8
        /// </summary>
        CardType_8 = 8,
        /// <summary>
        /// 9
        /// </summary>
        CardType_9 = 9,
        /// <summary>
        /// 10
        /// </summary>
        CardType_10 = 10
    }

    /// <summary>
    /// 卡牌打开方式
    /// </summary>
    public enum CardPlayType
    {
        /// <summary>
        /// 空
        /// </summary>
        CardPlayType_Null = 0,
        /// <summary>
        /// 武将方式
        /// </summary>
        CardPlayType_Machine = 1,
        /// <summary>
        /// 物品方式
        /// </summary>
        CardPlayType_Item = 2
    }
}
