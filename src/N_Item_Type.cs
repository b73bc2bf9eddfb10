/// <summary>
/// Item types of the store: a fashion for a time (ItemType_Fashion).
/// </summary>
public enum N_Item_Type
{
    TIMEFASHION = ItemType.ItemType_Fashion,
}
