namespace Common
{
    /// <summary>
    /// 物体的类型
    /// </summary>
    public enum NpcType
    {
        /// <summary>
        /// 空
        /// </summary>
        NullType,
        /// <summary>
        /// NPC型
        /// </summary>
        Npc_Type,
        /// <summary>
        /// 采集型
        /// </summary>
        Gather_Type,
        /// <summary>
        /// 怪物型
        /// </summary>
        Monster_Type,
    }
}
