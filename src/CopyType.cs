/// <summary>
/// CopyConfig.m_nCopyType / CopyManager.m_nCurrentCopyType. The numbers are the ones the callers
/// test literally: 1 story copies, 2 elite, 3 multiplayer (m_nMultiCopyLeftTime), 4 always open
/// (challenge), 5 and 6 the demon copies (no end panel, as 8 and 10), 8 world boss, 9 tower floors,
/// 10 guild boss, 11 limited times (m_nLimitCopyLeftTime), 12 guild hunting, 14 peak arena; 1 to 6
/// follow the order CopyManager lists them in; the types no caller numbers stand after 14.
/// </summary>
public enum CopyType
{
    CopyType_Single = 1,
    Copy_Single = CopyType_Single,
    CopyType_Elite = 2,
    CopyType_Multi = 3,
    CopyType_Challenge = 4,
    CopyType_DemonSquare = 5,
    CopyType_DemonHallway = 6,
    COPY_WORLDBOSS_MULTI = 8,
    CopyType_SMT = 9,
    COPY_RAID = 10,
    CopyType_LimitTimes = 11,
    COPY_TYPE_GUILD_MONSTER = 12,
    Copy_GuildHunt = COPY_TYPE_GUILD_MONSTER,
    COPYTYPE_COMBAT = 14,
    COPY_GUILDGUARD = 15,
    CopyType_RandomActivity,
    CopyType_FengYao,
    CopyType_Multi_Copy_3V3,
    CopyType_Multi_Copy_Qizi,
    Copy_Candy,
    COPY_GUILDCOMBAT,
    COPY_HIGHGOLDEXP,
    COPYTYPE_COMBAT_UNION,
    COPYTYPE_COMBAT_WAR,
}
