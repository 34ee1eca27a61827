namespace Common
{
    /// <summary>
    /// SQL 命令
    /// </summary>
    public enum SQLSocketCommand
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 登录
        /// </summary>
        Login = 1,
        /// <summary>
        /// 激活
        /// </summary>
        Active = 2,
        /// <summary>
        /// 打开连接
        /// </summary>
        SQLOpen = 3,
        /// <summary>
        /// 执行命令
        /// </summary>
        SQLExec = 4,
        /// <summary>
        /// 开始事务
        /// </summary>
        BeginTrans = 5,
        /// <summary>
        /// 提交事务
        /// </summary>
        CommitTrans = 6,
        /// <summary>
        /// 回滚事务
        /// </summary>
        RollbackTrans = 7
    }
}
