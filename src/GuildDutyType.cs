/// <summary>
/// A member's duty as GuildMemberInfo.m_duty carries it; the same numbers as
/// Lite.Guild.dutyTypeEnum (0 member, 1 vice chairman, 2 chairman).
/// </summary>
public enum GuildDutyType
{
    Mass = 0,
    VicePresident = 1,
    Chairman = 2,
}
