/// <summary>
/// Plain data holder for one guild activity mission's step, target, reward and status values.
/// </summary>
public class GuildActivityInfo
{
    public int m_MissionStep;
    public int m_MissionID;
    public int m_TargetState;
    public int m_RewardLevel;
    public int m_IsGetAllReward;
    public byte m_MissionWardStatus;
}
