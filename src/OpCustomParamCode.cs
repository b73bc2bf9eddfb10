/// <summary>
/// Parameter keys of the guild operation (OpCode.Raise_Guild_CustomOpCode). OpGuildOpParam and
/// OpGuildCastle keys go into the same tables, so the three sets number on from one another.
/// </summary>
public enum OpCustomParamCode
{
    EventKey = 1,
    Name = 2,
    GuildID = 3,
    Purpose = 4,
    AutoAgree = 5,
    RoleID = 6,
    PageCount = 7,
    GuildMessage = 8,
    GuildCombatJJ = 9,
    IsWinGuild = 10,
    GuildCombatRoleName = 11,
    GuildCombatMyTeamName = 12,
    GuildSkillID = 13,
    GuildSkillType = 14
}
