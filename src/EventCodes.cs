/// <summary>
/// Event codes: 1 carries mission info, 2 opens a mission reward.
/// </summary>
public enum EventCodes
{
    EventCodes_MissionInfo = 1,
    EventCodes_OpenMissionReward = 2
}
