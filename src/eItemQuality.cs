/// <summary>
/// The quality column (as ITEM_QUALITY).
/// </summary>
public enum eItemQuality
{
    item_quality_gold = ITEM_QUALITY.YELLOW,
}
