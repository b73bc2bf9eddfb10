/// <summary>
/// UIItemSlot.GetSlotType of a guild store slot.
/// </summary>
public enum eSlotType
{
    E_TYPE_GUILDSHOW = 110,
}
