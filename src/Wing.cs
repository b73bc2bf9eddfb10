/// <summary>
/// Holds byte operation codes 0 to 3, followed by WingFailType, a byte enum whose values run 0 to 4
/// by order.
/// </summary>
public static class WING_OPERATE_TYPE
{
    internal const byte WING_OPERATE_OPEN       = 0;
    internal const byte WING_OPERATE_LEVEL      = 1;
    internal const byte WING_INSERT_STONE       = 2;
    internal const byte WING_UPDATE_RETURN      = 3;
}

public enum WingFailType : byte
{
    WFT_NONE = 0,
    WFT_FALL_1,
    WFT_FALL_2,
    WFT_ZERO,
    WFT_NONE_PROTECT
}
