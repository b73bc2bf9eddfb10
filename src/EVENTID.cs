/// <summary>
/// Event code of the guild boss damage Health raises; it has no case in GlobalTools.DoPhotonEvent
/// and takes a code still free in the Constants event set.
/// </summary>
public enum EVENTID
{
    EVENTID_GUILD = 73
}
