/// <summary>
/// Slot types (UIItemSlot.GetSlotType) of the soul stone and disenchant slots, numbered after
/// UIItemSlot's TYPE_ constants.
/// </summary>
public enum EDRAG_TYPE
{
    DRAG_TYPE_SOUL_STONE = 18,
    DRAG_TYPE_UPDATE_SOUL_STONE,
    DRAG_TYPE_DISENCHANT,
}
