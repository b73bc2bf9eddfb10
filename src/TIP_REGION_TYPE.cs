/// <summary>
/// MONSTER_ATTACK is 0, and IS_ATTACK follows as 1.
/// </summary>
public enum TIP_REGION_TYPE
{
    MONSTER_ATTACK = 0,
    IS_ATTACK
}
