/// <summary>
/// Property keys of a mission: its id and its status.
/// </summary>
public enum MissionProp
{
    MissionID = 0,
    MissionStatus = 1
}
