/*
 * Binds one soul-stone equipment slot to SoulManager's per-slot arrays through the one-based
 * m_Idx, so slot 1 reads element 0 of the active flags, the open levels and the equipped souls.
 * observedItem reads the equipped soul, Replace sends equip and unequip requests to SoulManager,
 * and UpdateItem redraws the name, level, count, quality mask and icon from that item. Clicks do
 * nothing while the soul stone upgrade frame is active. Otherwise a single click shows either the
 * unlock-level tip or a tooltip whose buttons lead to OnUpdateStone and OnUnEquip.
 */
using UnityEngine;

public class UISoulStoneSlot : UISoulSlot
{


    /// <summary>
    /// One-based slot number that must be at least 1, since every SoulManager array lookup uses
    /// m_Idx-1.
    /// </summary>
    public int m_Idx;
    public UILocalize m_name;
    public UILabel m_level;


    public override int GetSlotType()
    {
        return (int)EDRAG_TYPE.DRAG_TYPE_SOUL_STONE;
    }

    /// <summary>
    /// 判断此装备槽是否已开启
    /// </summary>
    public override bool IsLock()
    {
        // The slot is locked exactly when SoulManager's active flag for this slot is false.
        return !SoulManager.MySoulManager.mSoulEquipActive[m_Idx-1];
    }

    protected override void Start()
    {
        // Both labels start blank until UpdateItem writes a name and level for an observed stone.
        m_name.Key = string.Empty;
        m_level.text = string.Empty;
        base.Start();
    }

    /// <summary>
    /// 灵魂石开启等级
    /// </summary>
    protected override int OpenLevel
    {
        // The level needed to open this slot, read at the same zero-based index as the other
        // SoulManager arrays.
        get { return SoulManager.MySoulManager.mSoulEquipSlotActiveLevel[m_Idx-1]; }
    }

    /// <summary>
    /// 替换装备
    /// </summary>
    /// <param name="item">替换的物品</param>
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        // A null item means unequip: the current stone is captured before SoulManager clears the
        // slot, so the caller gets back what was removed.
        if (item == null)
        {
            InvGameItem retItem = observedItem;
            SoulManager.MySoulManager.Replace(m_Idx, null, drag);
            return retItem;
        }
        // Equipping hands the item to SoulManager and returns null rather than the previous stone.
        SoulManager.MySoulManager.Replace(m_Idx, item, drag);
        return null;

    }

    protected override InvGameItem observedItem
    {
        get
        {
            // Yields null while SoulManager has no equipped-souls array.
            if (SoulManager.MySoulManager.equippedSouls != null)
                return SoulManager.MySoulManager.equippedSouls[m_Idx-1];
            else
                return null;
        }
    }

    public override bool IsCanDrop()
    {
        // With a drag in progress, SoulManager's TestToEquipSoul decides; with nothing dragged,
        // the slot accepts.
        if (UIItemSlot.mDraggedItem != null)
            return SoulManager.MySoulManager.TestToEquipSoul(UIItemSlot.mDraggedItem);
        return true;
    }

    protected override void OnDoublecClick()
    {
        // Double clicks are ignored while the upgrade frame is open.
        SoulStoneUpdateFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_UPDATE_FRAME) as SoulStoneUpdateFrame;
        if (null != frame && frame.bActive) return;

        InvGameItem item =  observedItem;
        if (item != null)
        {
            // Unequips only when the hero has at least one empty slot for the item's base type;
            // otherwise it shows the "NotEnoughEmptySlot" effect.
            if (Hero.MyHero.EmptySlot((int)item.baseItem.type) >= 1)
            {
                Replace(null, false);
            }
            else
            {
				UIFontEffectManager.AddFontEffect("NotEnoughEmptySlot",null,true,3.0f,0.2f,0,0.3f,0,false);
            }
        }
    }

    protected override bool CanDrag
    {
        get
        {
            // Stones cannot be dragged out of this slot; removal goes through the double click or
            // the "UnEquip" tooltip button.
            return false;
        }
    }

    /// <summary>
    /// Tooltip callback for "UnEquip"; it needs at least one free slot in the hero's soul pack,
    /// otherwise it shows "backpackFull".
    /// </summary>
    void OnUnEquip()
    {
        if (observedItem != null)
        {
            if (Hero.MyHero.HeroSoulPack.GetEmptySlotNum() >= 1)
            {
                Replace(null, false);
            }
            else
            {
				UIFontEffectManager.AddFontEffect("backpackFull",null,true,3.0f,0.2f,0,0.3f,0,false);
            }
        }
    }

    /// <summary>
    /// Tooltip callback for "LevelUp". A stone below level 12 is handed to the upgrade frame
    /// through UISoulStoneParamsPassing. At level 12 or above it shows "SoulStoneMax" and returns
    /// before the frame opens. With no stone, the frame still opens without a new passed item.
    /// </summary>
    void OnUpdateStone()
    {
        InvGameItem item = observedItem;
        if (item != null)
        {
            if (item.mSoulStone.m_nLevel < 12)
            {
                UISoulStoneParamsPassing.PassingItem = item;
            }
            else
            {
				UIFontEffectManager.AddFontEffect("SoulStoneMax",null,true,3.0f,0.2f,0,0.3f,0,false);
                return;
            }
        }
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_STONE_UPDATE_FRAME);
    }

    protected override void OnSingleClick()
    {
        SoulStoneUpdateFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_UPDATE_FRAME) as SoulStoneUpdateFrame;
        // Single clicks are ignored while the upgrade frame is open.
        if (null != frame && frame.bActive) return;

        // A locked slot shows the localized "SoulStoneOpenTip" text with this slot's required
        // level formatted into it, and no item tooltip.
        if (IsLock())
        {
            string tip = Localization.instance.Get("SoulStoneOpenTip");
            tip = string.Format(tip, SoulManager.MySoulManager.mSoulEquipSlotActiveLevel[m_Idx - 1]);

            ToolTipManager.instance.ShowToolTip(m_pos, tip);

            return;
        }

        if (observedItem != null)
        {
            // Buttons map by position: "LevelUp" calls OnUpdateStone and "UnEquip" calls
            // OnUnEquip. An unlocked empty slot shows nothing.
            ToolTipManager.instance.ShowToolTip(m_pos, false, true, observedItem,
                    new Callback[] { new Callback(OnUpdateStone), new Callback(OnUnEquip) },
                    new string[] { "LevelUp", "UnEquip" },
                    false, false, false);
        }


    }

    protected override void UpdateItem()
    {
        // The level label is checked on every call, outside the item-change test below, so an
        // upgraded stone that is still the same object still gets its new "Lv N" text.
        InvGameItem tempItem = observedItem;
        if (tempItem != null )
        {
            string szName = ("Lv "+tempItem.mSoulStone.m_nLevel);
            if (szName != m_level.text)
            {
                m_level.text = szName;
            }
        }

        // Everything below runs only when the observed item reference differs from the cached
        // mItem.
        if (mItem != tempItem)
        {
            mItem = tempItem;
            ItemBase tItemBase = (tempItem == null) ? null : tempItem.baseItem;
            if (tItemBase != null)
            {
                // The name and level labels are placed at iconOffset.z minus 60; for example an
                // iconOffset.z of 0 puts them at -60.
                Vector3 offset = iconOffset;
                offset.z -= 60;

                m_name.Key = tempItem.baseItem.name;
                Vector3 lastPos = m_name.transform.localPosition;
                lastPos.z = offset.z;
                m_name.transform.localPosition = lastPos;

                m_level.text = ("Lv " + tempItem.mSoulStone.m_nLevel);
                lastPos = m_level.transform.localPosition;
                lastPos.z = offset.z;
                m_level.transform.localPosition = lastPos;

                // The name label's color follows the stone's ItemColor.
                m_name.GetComponent<UILabel>().color = tempItem.mSoulStone.ItemColor;
            }
            else
            {
                m_name.Key = string.Empty;
                m_level.text = string.Empty;
            }
            

            if (label != null)
            {
                // The count label shows a number only for stacks above one.
                if (tempItem != null && tempItem.m_ItemNum > 1)
                {
                    label.text = tempItem.m_ItemNum.ToString();
                }
                else
                {
                    label.text = string.Empty;
                }
            }


            if (qualityMask != null)
            {
                if (tempItem != null)
                {
                    // An empty mask name hides the quality mask, and having no item hides it as
                    // well.
                    string name = GetItemMaskName(tempItem.ItemQuality);
                    if (name != string.Empty)
                    {
                        qualityMask.enabled = true;
                        qualityMask.spriteName = name;
                    }
                    else
                    {
                        qualityMask.enabled = false;
                    }
                }
                else
                {
                    qualityMask.enabled = false;
                }


            }




            if (icon != null)
            {
                // An empty slot hides the icon and shows the background.
                if (tItemBase == null)
                {
                    // 此格为空，无item
                    if (icon.enabled)
                        icon.enabled = false;
                    if (background != null && !background.enabled)
                        background.enabled = true;
                }
                else
                {
                    // The atlas lookup runs only when the sprite name changes; OnLoaded applies
                    // the atlas once it is found.
                    if (icon.spriteName != tItemBase.iconName)
                    {
                        icon.spriteName = tItemBase.iconName;
                        GameConfig.Instance.IconSet.FindAtlasBySpriteName(tItemBase.iconName, OnLoaded);
                    }
                    icon.enabled = true;


                    icon.transform.localPosition = iconOffset;

                    // Both branches enable the background, so whenever a background exists it ends
                    // up enabled.
                    if (background != null && null != icon.atlas && hideBg)
                    {
                        background.enabled = true;

                    }
                    else if (background != null && !background.enabled)
                        background.enabled = true;
                    
                }
            }
        }

    }

    // 当icon atlas加载完毕时做此工作
    void OnLoaded(UIAtlas atlas, string spriteName)
    {

        // Sets the sprite name again after the atlas swap and puts the icon back at iconOffset.
        icon.atlas = atlas;
        icon.spriteName = spriteName;

        icon.transform.localPosition = iconOffset;
    }

}
