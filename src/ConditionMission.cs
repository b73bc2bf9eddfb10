/// <summary>
/// Why a mission can't be handed in (MissionLogic_Agent.MayFinish): nTarget 1 the hero's level is
/// below nValue; 2 the mission's target is not reached yet.
/// </summary>
public class ConditionMission
{
    public const int TARGET_LEVEL = 1;
    public const int TARGET_UNFINISHED = 2;

    public int nTarget;
    public int nValue;
}
