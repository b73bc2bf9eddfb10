/// <summary>
/// Spawn points of a challenge scene (ChallengeMonsterCreator.m_Positions); a monster position of
/// 99 picks one of the first MonsterPosition_Num.
/// </summary>
public enum ChallengeMonsterPosition
{
    MonsterPosition_Num = 8,
}
