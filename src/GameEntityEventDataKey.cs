/// <summary>
/// Keys of the monster skill event, the ones R_MONSTER_SKILL_EVENT reads.
/// </summary>
public enum GameEntityEventDataKey
{
    eData3 = Constants.STATUS_MONSTER_ID,
    eDataSkillID = Constants.STATUS_MONSTER_SKILLID
}
