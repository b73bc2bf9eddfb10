/*
 * A storage slot for fuwen items that shows the item at its slot index in the hero seal pack.
 * Dropping places an item at that index, or anywhere in the pack if that index is refused.
 * Double-clicking or choosing Equip in the tooltip swaps the item into its equipment slot when
 * that seal slot is open. Otherwise double-clicking shows a lock tip. Star objects show how many
 * extra attributes the item has, and press and drag input is forwarded to a FuWenBagFrame owner.
 */
using UnityEngine;


public class UIFuwenBagSlot : UIStorageSlot
{
    public GameObject[] stars;

    public override int GetSlotType()
    {
        return (int)EItemType.E_TYPE_FUWEN;
    }
    public override bool IsLock()
    {
        return false;
    }
    /// <summary>
    /// A null item returns null at once and changes nothing. Otherwise the item is inserted at this
    /// slot's index, or added to the pack when that insert fails, and the item seen here before is
    /// returned.
    /// </summary>
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        if (item == null)
        {
            return null;
        }
        InvGameItem old = observedItem;

        if (!RefreshManager.MyRefreshManager.m_HeroSealPack.InsertItemByIndex(item, slot))
        {
            RefreshManager.MyRefreshManager.m_HeroSealPack.AddItem(item);
        }
        return old;
    }

    /// <summary>
    /// Drops are accepted only into an empty slot.
    /// </summary>
    public override bool IsCanDrop()
    {
        return (observedItem == null);
    }
    protected override bool IsColorMask()
    {
        return false;
    }
    /// <summary>
    /// Read from the pack on every access, so it always shows the pack's current content at this
    /// index.
    /// </summary>
    protected override InvGameItem observedItem
    {
        get
        {
            return RefreshManager.MyRefreshManager.m_HeroSealPack.GetItemByIndex(slot);
        }
    }

    protected override bool IsUpdate()
    {
        return true;
    }
    protected override void OnDoublecClick()
    {
        InvGameItem item = observedItem;
        if (item == null)
        {
            return;
        }

        // The open check uses EQslot minus 1, while the swap uses EQslot itself; for example, an
        // item with EQslot 3 checks seal slot 2 and then replaces equipment slot 3.
        if (RefreshManager.MyRefreshManager.SealSlotOpened((int)item.baseItem.EQslot-1))
        {
            InvGameItem put_on = RefreshManager.MyRefreshManager.Replace((int)item.baseItem.EQslot, item);
            Replace(null, false);
            // The item returned by the equipment swap is put back into this slot.
            Replace(put_on, false);
        }
        else
        {
            // The lock tip key ends with the item's EQslot and is given the number of opened seal
            // slots and that EQslot as its values.
            UIFontEffectManager.AddFontEffect("FuwenLockTip" + item.baseItem.EQslot,
                new string[] { RefreshManager.MyRefreshManager.m_nOpenedSealSlot.ToString(), item.baseItem.EQslot.ToString() }, true, 3f, 0.2f, 0f, 0.3f);
        }
    }
    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {
            // Callbacks and labels are matched by position: OnEquip with "Equip", OnSplit with
            // "Split".
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem,
                new Callback[2] { OnEquip, OnSplit }, new string[2] { "Equip", "Split" });
        }
    }

    void OnEquip()
    {
        InvGameItem item = observedItem;
        if (item == null)
        {
            return;
        }

        if (RefreshManager.MyRefreshManager.SealSlotOpened((int)item.baseItem.EQslot-1))
        {
            InvGameItem put_on = RefreshManager.MyRefreshManager.Replace((int)item.baseItem.EQslot, item);
            Replace(null, false);
            Replace(put_on, false);
        }
    }
    void OnSplit()
    {
        RefreshManager.MyRefreshManager.DisenchantItem(observedItem);
    }
    protected override void UpdateItem()
    {
        base.UpdateItem();
        if (observedItem == null)
        {
            foreach (GameObject star in stars)
            {
                if (star.activeSelf)
                {
                    star.SetActive(false);
                }
            }
            return;
        }

        // Star i is lit when the attribute count is at least 3 minus i, because maxLv counts down
        // from 3. For example, 2 attributes leave star 0 off and stars 1 and 2 on. Any stars
        // beyond the third need 0 or fewer and are always lit.
        int nLv = observedItem.m_ExAttr.Count;
        int maxLv = 3;
        foreach (GameObject star in stars)
        {
            if (nLv >= maxLv)
            {
                // The activeSelf checks make SetActive run only when a star's state actually
                // changes.
                if (!star.activeSelf)
                {
                    star.SetActive(true);
                }
            }
            else
            {
                if (star.activeSelf)
                {
                    star.SetActive(false);
                }
            }

            maxLv--;
        }
    }

    protected override bool OnPress(bool bPress)
    {
        base.OnPress(bPress);
        // Input is forwarded only when the owning frame is a FuWenBagFrame; OnPress returns true
        // either way.
        if (null != bagFrame && bagFrame is FuWenBagFrame)
        {
            FuWenBagFrame t = bagFrame as FuWenBagFrame;
            t.Press(bPress);
        }
        return true;
    }
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
        if (null != bagFrame && bagFrame is FuWenBagFrame)
        {
            FuWenBagFrame t = bagFrame as FuWenBagFrame;
            t.Drag(delta);
        }
    }
}
