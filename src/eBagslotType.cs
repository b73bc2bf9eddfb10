/// <summary>
/// Slot types (UIItemSlot.GetSlotType) of the fashion bags, after UIItemSlot's TYPE_ constants.
/// </summary>
public enum eBagslotType
{
    Bst_Bag = UIItemSlot.TYPE_BACKPACKSLOT,
    Bst_FashionArmoire = UIItemSlot.TYPE_FASHION_ARMOIRE_SLOT,
    Bst_FashionMaterial = UIItemSlot.TYPE_FASHION_INTENSIFY_SLOT,
}
