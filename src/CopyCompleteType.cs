/// <summary>
/// The kill-based complete types Health checks on a monster's death (numbers of CopyAchievement).
/// </summary>
public enum CopyCompleteType
{
    Type_Till_End_Monster_Killed = CopyAchievement.CopyAchievement_kill,
    TYPE_KILL_MONSTER_IN_NUMBER = CopyAchievement.CopyAchievement_killnum,
}
