/// <summary>
/// LineUse is 0 and RandomUse is 1, both set explicitly.
/// </summary>
public enum UseSkillType
{
    LineUse = 0,
    RandomUse = 1,
}
