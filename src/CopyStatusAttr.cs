/// <summary>
/// Keys 0 to 5 of one copy's status entry, starting with its id.
/// </summary>
public enum CopyStatusAttr
{
    CopyId = 0,
    CopyLevel = 1,
    CopyStatus = 2,
    SweepNum = 3,
    RewardStatus = 4,
    BuyTime = 5
}
