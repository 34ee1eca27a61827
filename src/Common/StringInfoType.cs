namespace Common
{
    /// <summary>
    /// 商店语言类型
    /// </summary>
    public enum StringInfoType
    {
        /// <summary>
        /// Chinese is 0 and so is the default value.
        /// </summary>
        ChineseType = 0,
        EnglishType = 1
    }
}
