/// <summary>
/// skillsconfig.Type: type 1 is the ranged kind whose hits can be dodged (PlayerController checks
/// Type == 1 before onDodge, as SkillLogic checks Skill_Range).
/// </summary>
public enum SkillType
{
    Skill_Range = 1,
}
