/// <summary>
/// PetSkill.nType of a passive skill that acts on the pet itself.
/// </summary>
public enum PetSkillType
{
    SelfPassive = 1,
}
