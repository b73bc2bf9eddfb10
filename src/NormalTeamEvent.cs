/// <summary>
/// Sub-operations of OpCode.Raise_NormalTeam, sent under OpParam.NormalTeam_Type.
/// </summary>
public enum NormalTeamEvent
{
    Create = 1,
    AskInto = 2,
    Accept = 3,
    Quit = 4,
    StartCopy = 5
}
