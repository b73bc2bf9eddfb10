/// <summary>
/// Values 0 to 2 follow declaration order.
/// </summary>
public enum TrapType
{
    TrapType_Continue,//持续时间
    TrapType_Interval,//间隔时间
    TrapType_Once,//一次
}
