/// <summary>
/// Item types of the drops: dropped gold, the only drop picked up with a full bag.
/// </summary>
public enum Item_Type
{
    GOLD = ItemType.ItemType_DropGold,
    MOSAIC = ItemType.ItemType_DropGold,
}
