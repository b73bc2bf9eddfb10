/// <summary>
/// Numbering starts at 1, so 0 means no value type.
/// </summary>
public enum ValueType
{
    ValueType_Critical = 1,      //暴击
    ValueType_CriticalChance,    //暴击率
    ValueType_Damage             //伤害
}
