/// <summary>
/// Quality of a pet, on the item quality scale (ITEM_QUALITY).
/// </summary>
public enum EquipQuality
{
    EQ_Uncommon = ITEM_QUALITY.GREEN,
}
