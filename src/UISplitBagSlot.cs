/*
 * Shows one index of the hero's disenchant pack and moves items between it and the disenchant temp
 * pack. A double click or the "PutIn" tooltip button adds the item to the temp pack and, only if
 * that succeeds, picks it out of this pack through Replace(null). Placing an item through Replace
 * is refused when the current item has any filled socket.
 */
using UnityEngine;

public class UISplitBagSlot : UIStorageSlot
{
    public override int GetSlotType()
    {
        return (int)EDRAG_TYPE.DRAG_TYPE_DISENCHANT;
    }

    /// <summary>
    /// 判断此装备槽是否已开启
    /// </summary>
    public override bool IsLock()
    {
        return false;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        if (item == null)
        {
            // A null item removes and returns the item at this index.
            return RefreshManager.MyRefreshManager.m_HeroDisenchantPack.PickupItemByIndex(slot);
        }
        InvGameItem retItem = observedItem;

        bool test = true;
        // A current item with no socket array counts as unsocketed and can be swapped.
        if (retItem != null && retItem.mSocket != null)
        {
            // Any filled socket entry blocks the swap; empty entries are ignored.
            foreach (InvGameItem temp in retItem.mSocket)
            {
                if (temp != null)
                {
                    test = false;
                    break;
                }
            }

        }

        if (test)
        {
            // If the indexed insert fails, the item is appended through AddItem; the previous item
            // is returned either way.
            if (!RefreshManager.MyRefreshManager.m_HeroDisenchantPack.InsertItemByIndex(item, slot))
            {
                RefreshManager.MyRefreshManager.m_HeroDisenchantPack.AddItem(item);
            }
            return retItem;
        }

        else
        {
			// A socketed item keeps its place, nothing is inserted, and null is returned.
			UIFontEffectManager.AddFontEffect("DisenchantFailCosSocket",null,true,3.0f,0.2f,0,0.3f,0,false);
            return null;
        }


    }

    public override bool IsCanDrop()
    {
        return true;
    }

    protected override bool IsColorMask()
    {
        return false;
    }

    protected override InvGameItem observedItem
    {
        get { return RefreshManager.MyRefreshManager.m_HeroDisenchantPack.GetItemByIndex(slot); }
    }

    protected override bool IsUpdate()
    {
        return true;
    }

    protected override void OnSingleClick()
    {
        if (observedItem == null)
            return;

        ToolTipManager.instance.ShowToolTip(
            m_pos, true, true,
            observedItem,
            new Callback[] { new Callback(OnPutIn) }, new string[] { "PutIn" }, false, false, false);

    }


    protected override void OnDoublecClick()
    {
        InvGameItem item = observedItem;
        if (item == null)
            return;
        else if (RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.AddItem(item))
        {
            Replace(null, false);
        }
    }

    /// <summary>
    /// Tooltip callback for "PutIn"; it follows the same steps as the double click.
    /// </summary>
    void OnPutIn()
    {
        InvGameItem item = observedItem;
        if (item == null)
            return;
        else if (RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.AddItem(item))
        {
            Replace(null, false);
        }
    }
}
