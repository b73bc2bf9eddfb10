/// <summary>
/// Keys 0 to 6 naming match-accept and mail values.
/// </summary>
public enum MailManagerProperties
{
    MATCH_AcceptMatch_Return = 0,
    MATCH_AcceptMatch_Result = 1,
    Type = 2,
    Result = 3,
    MailID = 4,
    Time = 5,
    MailList = 6
}
