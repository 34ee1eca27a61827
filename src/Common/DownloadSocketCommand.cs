namespace Common
{
    /// <summary>
    /// Downloader 命令
    /// </summary>
    public enum DownloadSocketCommand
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
        /// 目录
        /// </summary>
        Dir = 3,
        /// <summary>
        /// 文件列表
        /// </summary>
        FileList = 4,
        /// <summary>
        /// 下载
        /// </summary>
        Download = 5
    }
}
