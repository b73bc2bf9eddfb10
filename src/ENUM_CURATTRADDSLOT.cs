/// <summary>
/// Slot type (UIItemSlot.GetSlotType) of the current attribute slot.
/// </summary>
public enum ENUM_CURATTRADDSLOT
{
    ENUM_CURATTRADDSLOT = 24,
}
