/// <summary>
/// Slots of RoleDataRaw.PlayerSkill: two base skills, the chosen skills, and the advanced skill.
/// </summary>
public enum SkillSlot
{
    SKILL_4 = 4,
    SKILL_COUNT = 6,
}
