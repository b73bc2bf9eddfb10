/// <summary>
/// One member, BranchInfo, numbered 1; the enum names no other values.
/// </summary>
public enum AchievementMethod
{
    BranchInfo = 1
}
