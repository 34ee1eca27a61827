namespace Common
{
    /// <summary>
    /// 文件上传命令
    /// </summary>
    public enum UploadSocketCommand
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 活动
        /// </summary>
        Active = 2,
        /// <summary>
        /// 目录
        /// </summary>
        Dir = 3,
        /// <summary>
        /// 建立目录
        /// </summary>
        CreateDir = 4,
        /// <summary>
        /// 删除目录
        /// </summary>
        DeleteDir = 5,
        /// <summary>
        /// 文件列表
        /// </summary>
        FileList = 6,
        /// <summary>
        /// 删除文件
        /// </summary>
        DeleteFile = 7,
        /// <summary>
        /// 上传文件
        /// </summary>
        Upload = 8,
        /// <summary>
        /// 发送文件数据包
        /// </summary>
        Data = 9,
        /// <summary>
        /// 文件上传完毕
        /// </summary>
        Eof = 10
    }
}
