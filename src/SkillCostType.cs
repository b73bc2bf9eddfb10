/// <summary>
/// 技能消耗类型
/// </summary>
public enum SkillCostType
{
    /// <summary>
    /// SCT_COUNT is 6, one past the last real cost type, so it can size tables indexed by cost
    /// type.
    /// </summary>
    SCT_None = 0,
    SCT_MP,
    SCT_HP,
    SCT_COIN,
    SCT_MPCONT,//每秒扣
    SCT_HPCONT,//每秒扣
    SCT_COUNT,
}
