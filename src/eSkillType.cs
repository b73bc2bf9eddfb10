/// <summary>
/// Skill-type bits of a buff's nParam3 mask (BuffLogic_FixValue).
/// </summary>
public enum eSkillType
{
    active_melee = 1 << 0,
    active_ranged = 1 << 1,
    active_blue = 1 << 2,
    active_defence = 1 << 3,
    target_point = 1 << 4,
}
