/// <summary>
/// Slot types (UIItemSlot.GetSlotType) of the soul stone bag and the soul stone passing bag.
/// </summary>
public enum CItemType
{
    AXIT_SoulStoneBag = UIItemSlot.TYP_SOUL_BAG_SLOT,
    AXIT_PassingBag = 21,
}
