/// <summary>
/// Open is 0 and Close is 1.
/// </summary>
public enum TrapSwitchStatus
{
    /// <summary>
    /// 开门中
    /// </summary>
    Open,

    /// <summary>
    /// 关门中
    /// </summary>
    Close
}
