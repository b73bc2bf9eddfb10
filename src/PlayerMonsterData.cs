/// <summary>
/// Keys of the monster messages: the STATUS_ keys their senders fill (MonsterAI, SkillLogic_Summon, Health).
/// </summary>
public enum PlayerMonsterData
{
    D_MonsterID = Constants.STATUS_MONSTER_ID,
    D_MonsterGroupID = 130,
    D_SkillAniId = Constants.STATUS_MONSTER_ANI,
    D_SkillId = Constants.STATUS_SKILL_ID,
    D_SuffxKindHert = Constants.STATUS_SOUND_ID,
    D_Pos = Constants.STATUS_MONSTER_SPAWNPOS
}
