/// <summary>
/// What UIItemSlot.GetSlotType returns for the pet slots, so a drop can tell where an item came
/// from. Numbered apart from the other slot kinds.
/// </summary>
public enum SLOT_TYPE
{
    SLOT_PET_SKILL = 100,
    SLOT_PET_PASSING_SKILL,
    SLOT_PET_BAG_SKILL,
    SLOT_PET_SKILL_UPDATE,
    SLOT_PET_TRAIN,
}
