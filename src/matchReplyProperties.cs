/// <summary>
/// Indices 0 to 4 of a match reply's fields, with the result first.
/// </summary>
public enum matchReplyProperties
{
    MatchReslut = 0,
    LeaderID = 1,
    PlayerMatchStatus = 2,
    CopyID = 3,
    TeamList = 4
}
