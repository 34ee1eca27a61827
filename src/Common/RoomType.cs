using System;

namespace Common
{
    /// <summary>
    /// 房间类型
    /// </summary>
    [Serializable]
    public enum RoomType
    {
        /// <summary>
        /// 空
        /// </summary>
        Type_Null = 0,
        /// <summary>
        /// 1
        /// </summary>
        Type_1 = 1,
        /// <summary>
        /// 2
        /// </summary>
        Type_2 = 2,
        /// <summary>
        /// 3
        /// </summary>
        Type_3 = 3,
    }
}
