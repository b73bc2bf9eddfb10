/// <summary>
/// CopyConfig.m_nCompleteType: 1 kill the end monster (m_nCompleteCoefficient is its id, as
/// RegionManager and GlobalTools test type 1), 2 kill a number, 3 in time (RaceCopyEnd), 4 kill a
/// share, 5 collect items, 6 gold goblins (CopyProgress hides the time for 6).
/// </summary>
public enum CopyAchievement
{
    CopyAchievement_kill = 1,
    CopyAchievement_killnum = 2,
    CopyAchievement_time = 3,
    CopyAchievement_killpercent = 4,
    CopyAchievement_goldGeBuLin = 6,
}
