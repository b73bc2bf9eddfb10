/// <summary>
/// The quality column (as ITEM_QUALITY); Gold is the fifth, yellow one.
/// </summary>
public enum Quality
{
    White = ITEM_QUALITY.WHITE,
    Green = ITEM_QUALITY.GREEN,
    Blue = ITEM_QUALITY.BLUE,
    Violet = ITEM_QUALITY.VIOLET,
    Orange = ITEM_QUALITY.ORANGE,
    Gold = ITEM_QUALITY.YELLOW,
}
