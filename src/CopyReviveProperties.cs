/// <summary>
/// Keys of a revive reply: 0 the result, 1 the revive time.
/// </summary>
public enum CopyReviveProperties
{
    Result = 0,
    ReviveTime = 1
}
