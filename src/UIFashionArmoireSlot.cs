/*
 * Shows one piece of an outfit set inside a wardrobe element. It reads its item from
 * FashionManager's current sets using index (the set) and slot (the position in Equipments), which
 * UIFashionArmoireElement.UpdateUI writes. It overrides UIItemSlot hooks so it never locks, never
 * colour-masks, returns null from Replace and refreshes on every update. A single click opens a
 * tooltip that has an Equip button only for active pieces that are permanent or unexpired. A
 * double click equips directly while the fashion avatar frame is active. After each refresh,
 * LateUpdateitem picks the overlay sprites.
 */
using UnityEngine;
using System;

public class UIFashionArmoireSlot : UIItemSlot {

    /// <summary>
    /// Position in the set's Equipments list, assigned by the owning element.
    /// </summary>
    public int slot;
    public UILabel lb_Name;
    public UILabel lb_Level;

    public UISprite sp_RedMask;         //到期了
    public UISprite sp_ForeverTag;      //永久的标志
    public UISprite sp_GrayMask;        //没有缘分的标示

    /// <summary>
    /// Index into m_CurrentSet, assigned by the owning element.
    /// </summary>
    public int index;
    protected override  void Start()
    {
        base.Start();
    }
    void OnEnable()
    {
    }
    public override int GetSlotType()
    {
        return (int)eBagslotType.Bst_FashionArmoire;
    }

    public override bool IsLock()
    {
        return false;
    }

    public override bool IsCanDrop()
    {
        return true;
    }

    protected override bool IsColorMask()
    {
        return false;
    }

    /// <summary>
    /// Returns null when there are no sets or the set entry is null. Otherwise both index and slot
    /// must be in range. Each read goes back to the manager, so the item can differ between two
    /// reads in one method.
    /// </summary>
    protected override InvGameItem observedItem
    {
        get
        {
            if(FashionManager.MyFashionManager.m_CurrentSet.Count ==0)
                return null;
            SingleSet set = FashionManager.MyFashionManager.m_CurrentSet[index];
            if (set != null)
                return set.Equipments[slot];
            return null;
        }
    }
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    protected override bool IsUpdate()
    {
        return true;    
    }

    /// <summary>
    /// An end year above 3000 counts as permanent. For example, an item ending at DateTime.MaxValue
    /// (year 9999) gets the Equip button. Permanent and unexpired items get the same tooltip.
    /// Expired or inactive items get a tooltip with an empty callback array and no button labels.
    /// </summary>
    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {
            if (observedItem.m_bActive == true)
            {
                // Reads m_EndTime through .Value, so an active item is expected to carry an end
                // time here.
                DateTime time = observedItem.m_EndTime.Value;
                if (time.Year > 3000)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnEquip }, new string[] { "Equip" }, true, false, false);
                }
                else if (observedItem.m_bUnexpired)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnEquip }, new string[] { "Equip" }, true, false, false);
                }
                else if (!observedItem.m_bUnexpired)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[0], null, true, false, false);
                }
            }
            else
            {
                ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[0], null, true, false, false);
            }
        }
    }

    /// <summary>
    /// Runs when the tooltip's Equip button is pressed. It checks observedItem again because the
    /// slot is re-read at that moment rather than kept from the click.
    /// </summary>
    void OnEquip()
    {
        if (observedItem == null)
        {
            return;
        }
        FashionManager.MyFashionManager.ApplyEquipFashion(observedItem, true);
    }

    void OnGoToCharge()
    {
        if (observedItem == null)
        {
            return;
        }
        FashionManager.MyFashionManager.BuyFashionEquipment(observedItem); 
    }

    void OnBuy()
    {
        if (observedItem == null)
        {
            return;
        }
        FashionManager.MyFashionManager.BuyFashionEquipment(observedItem);

    }

    /// <summary>
    /// The frame lookup is cast with as, so a missing frame or a different frame type gives null
    /// and nothing is equipped.
    /// </summary>
    protected override void OnDoublecClick()
    {
        FashionAvatarFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FASHION_AVATAR_FRAME) as FashionAvatarFrame;
        if (null != frame && frame.bActive && observedItem != null)
        {
            FashionManager.MyFashionManager.ApplyEquipFashion(observedItem, true);
        }
    }
    /// <summary>
    /// Handles three states. For active and unexpired pieces the grey mask is off, and a permanent
    /// piece also shows the forever tag and hides the red mask. A timed unexpired piece leaves
    /// those two sprites as they were. Inactive or expired pieces show only the grey mask, and an
    /// empty slot shows none.
    /// </summary>
    protected override void LateUpdateitem()
    {
        if (observedItem != null)
        {

            if (observedItem.m_bActive == true && observedItem.m_bUnexpired)
            {
                sp_GrayMask.enabled = false;
                DateTime time = observedItem.m_EndTime.Value;
                if (time.Year > 3000)
                {

                    sp_ForeverTag.enabled = true;
                    sp_RedMask.enabled = false;

                }

            }
            else
            {
                sp_RedMask.enabled = false;
                sp_ForeverTag.enabled = false;
                sp_GrayMask.enabled = true;
            }

        }
        
        else 
        {
            sp_RedMask.enabled = false;
            sp_ForeverTag.enabled = false;
            sp_GrayMask.enabled = false;
        }

    }
    /// <summary>
    /// Because IsLock is false, only the unlocked branch runs. It hides the lock, shows the icon
    /// only when an item is observed and calls the base UpdateItem. IsColorMask is false, so the
    /// colour mask is switched off. Each sprite is written only when its state differs. icon must
    /// be assigned.
    /// </summary>
    protected override void UpdateItemSlot()
    {
        if (IsLock())
        {
            if (lockSprite != null && !lockSprite.enabled)
            {
                lockSprite.enabled = true;
            }
            if (qualityMask != null && qualityMask.enabled)
            {
                qualityMask.enabled = false;
            }
            if (label != null && label.text != string.Empty)
            {
                label.text = string.Empty;
            }
        }
        else
        {
            if (lockSprite != null && lockSprite.enabled)
            {
                lockSprite.enabled = false;
            }
            if (observedItem != null)
            {
                if (!icon.enabled)
                {
                    icon.enabled = true;
                }
            }
            else
            {
                if (icon.enabled)
                {
                    icon.enabled = false;
                }
            }
            UpdateItem();
        }
        if (null != colorMask)
        {
            if (IsColorMask())
            {
                if (!colorMask.enabled)
                {
                    colorMask.enabled = true;
                }
            }
            else
            {
                if (colorMask.enabled)
                {
                    colorMask.enabled = false;
                }
            }
        }
        // Runs after UpdateItem, so the overlay choice is applied on top of the base slot refresh.
        LateUpdateitem();
    }


}
