/// <summary>
/// Slot types (UIItemSlot.GetSlotType) of the common slot, the bag slot and the gem bag slot.
/// </summary>
public enum ENUM_ITEMSLOT
{
    ENUM_ITEMSTORAGE_SLOT = UIItemSlot.TYPE_BACKPACKSLOT,
    ENUM_ITEM_SLOT_COMMON = 22,
    ENUM_ITEMSLOT_DIAMANT_BAG,
}
