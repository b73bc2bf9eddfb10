/// <summary>
/// The quality column, in the order of UIItemSlot's quality masks.
/// </summary>
public enum ITEM_QUALITY
{
    WHITE = 0,
    GREEN,
    BLUE,
    VIOLET,
    ORANGE,
    YELLOW,
    RED,
}
