using UnityEngine;

/// <summary>
/// Item storage class -- a simple collection of items sorted by slot.
/// Manages items in contrast to an actual item Slot.
/// </summary>
[AddComponentMenu("NGUI/Examples/UI Item Storage")]
public class UIItemStorage : MonoBehaviour
{
    /// <summary>
    /// -1 means no slot is waiting to be opened.
    /// </summary>
    public int m_nWantToOpenSlot = -1;
	public int curIndexOfBag
	{
        get {
            return Hero.MyHero.CurIndexOfBagForBackpack;
        }
    }

	public InvGameItem GetItem(int slot)
	{
		return Hero.MyHero.HeroBackpack.GetItemFromBag(curIndexOfBag, slot);
	}

	/// <summary>
	/// Replace the item in the specified slot, returning the previous one.
	/// </summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		// A null item means pick up: the item is taken out of the current bag and returned.
		if (item == null)
		{
			return Hero.MyHero.HeroBackpack.PickupItemByIndex(curIndexOfBag, slot);
		}

		//没有就直接插入
		if (!Hero.MyHero.HeroBackpack.InsertItemByIndex(item, curIndexOfBag, slot))
		{
			// If the slot cannot take the item, it goes to any free place instead; null is always
			// returned, so nothing swaps back.
			Hero.MyHero.HeroBackpack.AddItem(item);
		}
		return null;
	}
}
