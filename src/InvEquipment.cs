using UnityEngine;

/// <summary>
/// The hero's model in the equipment frames: whether a dragged item can be put on, and the dress
/// the model shows.
/// </summary>
public class InvEquipment : MonoBehaviour
{
    public PlayerDress currentDress
    {
        get { return GetComponent<PlayerDress>(); }
    }

    public bool TestTargetToWear(InvGameItem item)
    {
        return item != null && (item.IsEquipment() || (int)item.baseItem.type == (int)ItemType.ItemType_Fashion)
            && item.baseItem.slot != ItemBase.Slot.None && Hero.MyHero.TestToEquip(item);
    }
}
