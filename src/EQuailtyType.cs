/// <summary>
/// The quality column (as ITEM_QUALITY).
/// </summary>
public enum EQuailtyType
{
    EQT_ORANGE = ITEM_QUALITY.ORANGE,
}
