/// <summary>
/// Sub-operations of OpCode.Raise_WorldCopy.
/// </summary>
public enum WorldCopyCode
{
    /// <summary>
    /// Values run from 1 to 14 without gaps, and 0 names no sub-operation here.
    /// </summary>
    UseSkill = 1,
    GetInfo = 2,
    GuildCopyCount = 3,
    GuildBattleRequest = 4,
    GuildMonsterOpen = 5,
    EnterGuildMonster = 6,
    oTimeout = 7,
    RichManRoom = 8,
    RichManClose = 9,
    RichManRank = 10,
    OPenBattle = 11,
    GetGuildCopyReward = 12,
    GetWarRankReward = 13,
    Request_Castle = 14
}
