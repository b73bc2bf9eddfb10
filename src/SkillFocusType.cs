/// <summary>
/// Three values, 0 to 2; only the first is explicit, and the others follow in order.
/// </summary>
public enum SkillFocusType
{
    FocusType_AddSkillNum = 0,        //增加释放技能数量
    FocusType_AddCompositionBuff,   //增加复合Buff
    FocusType_AddNormalBuff         //增加普通Buff
}
