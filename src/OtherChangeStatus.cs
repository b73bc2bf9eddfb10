/// <summary>
/// Holds a single member, ReChargeFubenChallageMap, with explicit value 1.
/// </summary>
public enum OtherChangeStatus
{
    ReChargeFubenChallageMap = 1
}
