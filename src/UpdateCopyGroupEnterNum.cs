/// <summary>
/// Names positions 0 to 2 of a copy group's enter-count update.
/// </summary>
public enum UpdateCopyGroupEnterNum
{
    LeftTimes = 0,
    GroupID = 1,
    StartCopyID = 2
}
