namespace Common
{
    /// <summary>
    /// 远程打开文件命令
    /// </summary>
    public enum RemoteStreamSocketCommand
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 文件是否存在
        /// </summary>
        FileExists = 1,
        /// <summary>
        /// 打开文件
        /// </summary>
        OpenFile = 2,
        /// <summary>
        /// 设置长度
        /// </summary>
        SetSize = 3,
        /// <summary>
        /// 取得长度
        /// </summary>
        GetSize = 4,
        /// <summary>
        /// 设置位置
        /// </summary>
        SetPosition = 5,
        /// <summary>
        /// 取得位置
        /// </summary>
        GetPosition = 6,
        /// <summary>
        /// 读取
        /// </summary>
        Read = 7,
        /// <summary>
        /// 写入
        /// </summary>
        Write = 8,
        /// <summary>
        /// 偏移
        /// </summary>
        Seek = 9,
        /// <summary>
        /// 关闭文件
        /// </summary>
        CloseFile = 10
    }
}
