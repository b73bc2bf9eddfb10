/// <summary>
/// Values 0 to 3 follow declaration order.
/// </summary>
public enum TransferNPCDoorType
{
    /// <summary>
    /// 开宝箱后开门
    /// </summary>
    TreasureBox,

    /// <summary>
    /// 杀小怪后开门
    /// </summary>
    Monster,

    /// <summary>
    /// 找npc后开门
    /// </summary>
    Npc,

    /// <summary>
    /// 倒计时后开门
    /// </summary>
    IsTime,
}
