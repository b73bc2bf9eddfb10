/// <summary>
/// Skill logic ids as SkillLogic.LogicID holds them (int constants, like SKILL_LOGIC_ID).
/// </summary>
public static class Skill_LogicID
{
    public const int LogicID_Sputtering = SKILL_LOGIC_ID.SKillLogicID_Sputtering;
    public const int LogicID_Trap = SKILL_LOGIC_ID.SKillLogicID_Trap;
    public const int LogicID_TwoDamage = SKILL_LOGIC_ID.SKillLogicID_TwoDamage;
    public const int LogicID_SummonSkill = SKILL_LOGIC_ID.SKillLogicID_Summon;
}
