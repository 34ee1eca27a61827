namespace Common
{
    /// <summary>
    /// 社会关系
    /// </summary>
    public enum FriendType
    {
        /// <summary>
        /// 好友
        /// </summary>
        GoodFriend = 0,
        /// <summary>
        /// 仇人
        /// </summary>
        BadFriend = 1,
        /// <summary>
        /// 陌生人
        /// </summary>
        NotFriend = 2,
    }
}
