namespace Common
{
    /// <summary>
    /// 交易状态
    /// </summary>
    public enum StoreKitTransactionState
    {
        /// <summary>
        /// Null is -1 so it stays apart from the store states. default(StoreKitTransactionState) is
        /// Purchasing, not Null.
        /// </summary>
        Null = -1,
        /// <summary>
        /// 正在提交购买请求
        /// </summary>
        Purchasing = 0,
        /// <summary>
        /// 购买成功
        /// </summary>
        Purchased = 1,
        /// <summary>
        /// 购买失败
        /// </summary>
        Failed = 2,
        /// <summary>
        /// 恢复购买了的商品，没有再次购买
        /// </summary>
        Restored = 3
    }
}
