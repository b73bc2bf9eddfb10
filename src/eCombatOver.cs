/// <summary>
/// Outcome of one guild-battle fight in a report line (GuildCombatInfo.m_IsWin).
/// </summary>
public enum eCombatOver
{
    Win = 1,
}
