/*
 * Drives one backpack slot in the bag grid by mapping its local index plus the hero's current bag
 * page, offset by 16 per page, onto the hero's backpack. Slots past the backpack's opened count
 * are locked: clicking one offers to buy it open, and the pending request lives in
 * storage.m_nWantToOpenSlot until the confirm or cancel callback clears it. A single click on an
 * item shows a tooltip whose buttons depend on the item type and on which game frames are active;
 * those buttons call the private handlers below. A double click performs the likely action
 * directly, writing the chosen item into static slot fields of other UI classes. The per-frame
 * overrides hide the icon of locked or empty slots and show a red mask over items the hero cannot
 * use.
 */
using UnityEngine; 
using System;
[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
   

    /// <summary>
    /// Optional owning storage grid. Its m_nWantToOpenSlot holds the local index of the slot whose
    /// unlock prompt is pending, or -1 when none; OnSingleClick sets it, OnOpenBag and OnCancelBag
    /// reset it, and IsColorMask reads it.
    /// </summary>
    public UIItemStorage storage;
	/// <summary>
	/// Index within the current bag page; the absolute backpack index is CurIndexOfBagForBackpack *
	/// 16 + slot, so page 2, slot 3 gives 35.
	/// </summary>
	public int slot;
    public UIDraggablePanel pannel;
    /// <summary>
    /// Frame that hosts this slot. Drag and press events go on to it when it is a PackageFrame or
    /// SplitBagFrame, and IsUpdate follows its active flag.
    /// </summary>
    public IFrame bagFrame;

    /// <summary>
    /// Overlay that UpdateItem enables when the hero's level or role does not meet the requirements
    /// of the equipment or drawing in this slot.
    /// </summary>
    public UISprite sp_RedMask;

    /// <summary>
    /// Shared by every slot. When it equals 1, double-clicking equipment first runs the orange
    /// level-up checks in OnDoublecClick before the equip or sell handling.
    /// </summary>
    public static int LGood=0;	


    /// <summary>
    /// A locked slot rejects drops and an unlocked one accepts them.
    /// </summary>
    public override bool IsCanDrop()
    {
        return !IsLock();
    }

    public override int GetSlotType()
    { 
        return 3; 
    }

    /// <summary>
    /// With no hero loaded, no slot counts as locked. Otherwise the absolute index is compared with
    /// m_nOpened using &gt;, so with m_nOpened = 20, page 1 slot 4 (index 20) stays open and page 1
    /// slot 5 (index 21) is locked.
    /// </summary>
    public override bool IsLock()
    {
        if (Hero.MyHero == null)
        {
            return false;
        }
        return Hero.MyHero.CurIndexOfBagForBackpack * 16 + slot > Hero.MyHero.HeroBackpack.m_nOpened;
    }

    protected override InvGameItem observedItem 
    { 
        get 
        {
            // Returns null while the backpack does not exist yet. The click and update handlers
            // treat that the same as an empty slot.
            if (Hero.MyHero.HeroBackpack == null)
            {
                return null;
            }
            // The lookup uses the page and the local slot, so this component shows a different
            // item whenever the bag page changes.
            return Hero.MyHero.HeroBackpack.GetItemFromBag(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        } 
    }

    public override void DestoryItem()
    {
        Hero.MyHero.HeroBackpack.DestroyItemByIndex(slot);
    }
    /// <summary>
    /// A null item means take: the item at this page and slot is picked up and returned to the
    /// caller. A non-null item is inserted at this position, and if the insertion is refused it
    /// goes back into the backpack through AddItem. Null is returned in both put cases, so a put
    /// never hands an item back to the caller.
    /// </summary>
    protected override InvGameItem Replace(InvGameItem item,bool drag)
    {
        if (item == null)
        {
            return Hero.MyHero.HeroBackpack.PickupItemByIndex(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        }
		else
		{	
			if (!Hero.MyHero.HeroBackpack.InsertItemByIndex(item, Hero.MyHero.CurIndexOfBagForBackpack, slot))
			{
				Hero.MyHero.HeroBackpack.AddItem(item);
			}
			return null;
		}
    }
    protected override bool IsColorMask()
    {
        // Tints locked slots while an unlock prompt is pending, covering each locked slot whose
        // local index is not above the requested one. With slot 10 requested, locked slots 8, 9
        // and 10 are tinted and 11 is not. Without a storage reference nothing is tinted.
        if (null != storage)
        {
            return IsLock() && storage.m_nWantToOpenSlot != -1 && slot <= storage.m_nWantToOpenSlot;
        }
        return false;
    }
    void OnUse()
    {
        // Use button callback. It hands the slot's item to the hero with no target.
        Hero.MyHero.UseItem(mItem, null);
    }
    void OnSwitch()
    {
        // Switch button callback for the equipment refresh frame. Ring, medal and neck items raise
        // a CantPutInto font-effect event. Any other item becomes both UIRefreshEQSlot.s_Item and
        // the refresh manager's target, and then the optional cost delegate is invoked.
        if (observedItem.baseItem.slot == ItemBase.Slot.Ring ||
            observedItem.baseItem.slot == ItemBase.Slot.Medal ||
            observedItem.baseItem.slot == ItemBase.Slot.Neck)
        {
            object[] p = { "CantPutInto", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,p);
        }
        else
        {
            UIRefreshEQSlot.s_Item = observedItem;
            RefreshManager.MyRefreshManager.EquipToRefresh = observedItem;
            if (GlobalTools.Instance.onUpdateRefreshCost != null)
            {
                GlobalTools.Instance.onUpdateRefreshCost();
            }
        }
    }
    void OnInherit()
    {
        // PutIn callback of the inherit frame. OnDoublecClick also calls it directly while that
        // frame is active.
        ItemUpgradeManager.MyItemUpgradeManager.InheritPutIn(observedItem);
    }

    /// <summary>
    /// A single click on a locked slot offers to unlock it. On an unlocked slot it shows the item
    /// tooltip, and an empty unlocked slot does nothing. The frame checks near the top return
    /// early. From the role-frame check onward, each frame is tested in turn without returning, so
    /// if several of them are active, ShowToolTip is called once for each.
    /// </summary>
    protected override void OnSingleClick()
    {
        if (IsLock())
        {
            // Cost and slot count come from the backpack for this slot's absolute index. A
            // negative cost or a count of zero shows the NotEnoughDimand message instead of the
            // prompt.
            int gold = Hero.MyHero.HeroBackpack.CountOpenNeedMoney(Hero.MyHero.CurIndexOfBagForBackpack * 16 + slot);
            int slotNum = Hero.MyHero.HeroBackpack.CountOpenSlotNum(Hero.MyHero.CurIndexOfBagForBackpack * 16 + slot);
            if (gold >= 0 && slotNum > 0)
            {
                // Confirming calls OnOpenBag and cancelling calls OnCancelBag. The count and cost
                // fill the message placeholders, and the cost string ends with [-] to close an
                // NGUI color tag.
                MessageBox.Show("tip", "DesOpenBag", new string[] { slotNum.ToString(), gold.ToString()+"[-]" }, null, OnOpenBag, OnCancelBag, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
                if (null != storage)
                {
                    // Recorded after the prompt opens so that IsColorMask tints the slots up to
                    // this one until either callback resets the value to -1.
                    storage.m_nWantToOpenSlot = slot;
                }
            }
            else
            {
                MessageBox.Show("tip", "NotEnoughDimand");                
            }
        }
        else
        {
            if (observedItem != null)
            {
                // An active inherit frame overrides every other frame. The PutIn button appears
                // only when the upgrade manager accepts the item, and the click always ends here.
                IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INHERIT_FRAME);
                if (null != frame && frame.bActive)
                {
                    if (ItemUpgradeManager.MyItemUpgradeManager.CheckCanPut(observedItem))
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnInherit }, new string[] { "PutIn" }, true);
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true);
                    }
                    return;
                }

                if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_REJEWELRY)//宝石拆卸
                {
                    // Items of this type never reach the later frame checks. The store frame gives
                    // a Sale button, the compound frame gives PutIn, and otherwise a plain tooltip
                    // is shown.
                    IFrame frame3 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME);
                    if (null != frame3 && frame3.bActive)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" }, true);
                        return;
                    }
                    IFrame frame2 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME);
                    if (frame2 != null && frame2.bActive)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnPutIn }, new string[] { "PutIn" });
                        return;
                    }
                    ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem);
                    return;
                }
                else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_EQ)//装备
                {
                    // TYPE_EQ items also end the click here, with Sale in the store or a plain
                    // tooltip otherwise. They never reach the refresh or role-frame branches
                    // below.
                    IFrame frame3 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME);
                    if (null != frame3 && frame3.bActive)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" }, true);
                        return;
                    }
                    ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem);
                    return;                    
                }
                else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_POTION)//消耗品
                {
                    // Potions get a Use button only while the role frame is open, and the click
                    // ends here either way.
                    IFrame potionRoleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                    if (null != potionRoleFrame && potionRoleFrame.bActive)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnUse }, new string[]{ "Use" }, true);
                        return;
                    }
                    ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem);
                    return;            
                }
                else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_SKILLBOOK) //技能书
                {
                    // Skill books stop here only while the role frame is open; otherwise they fall
                    // through to the general frame checks. Both callbacks are passed in either
                    // case, but the SkillSwitch label is added only when LearnSkillID is not -1.
                    IFrame skillRoleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                    if (null != skillRoleFrame && skillRoleFrame.bActive)
                    {
                        if (observedItem.baseItem.LearnSkillID == -1)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnUse, OnSwitchSkillBook }, new string[] { "Use" }, true);
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnUse, OnSwitchSkillBook }, new string[] { "Use", "SkillSwitch" }, true);
                        }                        
                        return;
                    }
                }
                // In the refresh frame, equipment other than the item already in the refresh slot
                // gets a switch button. Ring, medal and neck items are the exception, matching the
                // items OnSwitch refuses. Every other item gets a tooltip without buttons, and the
                // click ends.
                IFrame RefreshUIFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_EQ_FRAME);
                if (null != RefreshUIFrame && RefreshUIFrame.bActive)
                {
                    if (observedItem.IsEquipment() && observedItem != UIRefreshEQSlot.s_Item)
                    {
                        if (observedItem.baseItem.slot == ItemBase.Slot.Ring ||
                            observedItem.baseItem.slot == ItemBase.Slot.Medal ||
                            observedItem.baseItem.slot == ItemBase.Slot.Neck)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true);
                            return;
                        }
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnSwitch }, new string[] { "switch" }, true);
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true);
                    }
                    return;
                }
                IFrame roleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                RefreshAvatarFrame refreshAvatarFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_AVATAR_FRAME) as RefreshAvatarFrame;

                // The chain below tests IsEquipment first and mGemAttr before the consumable,
                // chest and later types. An item that has gem attributes therefore never reaches
                // those later branches.
                if ((null != roleFrame && roleFrame.bActive) || (null != refreshAvatarFrame && refreshAvatarFrame.bActive))
                {
                    if (observedItem.IsEquipment())
                    {
                        // Quality 3 equipment with EQslot up to 7 offers Refine in place of Sale.
                        // OnRefine applies the same test to choose the RefineOk prompt.
                        if(observedItem.ItemQuality == 3&&(int)observedItem.baseItem.EQslot<=7)//精炼
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnEquip, OnRefine }, new string[] { "Equip", "Refine" }, true);
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnEquip, Onsale }, new string[] { "Equip", "Sale" }, true);
                        }
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_DRAWING)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnUseDrawing, Onsale }, new string[] { "Use", "Sale" }, true);
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_MATERIAL)//材料
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnSynthesis, Onsale }, new string[] { "Synthesis", "Sale" }, true);
                    }
                    else if (observedItem.mGemAttr != null)
                    {
                        if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_JEWELRY)//宝石
                        {
                            
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnCompound, Onsale }, new string[] { "Compound", "Sale" });
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" });
                        }
                                              
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_CONSUMABLE)//消耗品
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse }, new string[] { "Use" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_CHEST)//宝箱
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnShowRefresh }, new string[] { "Use" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_TASKPROPS)//任务物品
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[]{Onsale }, new string[] { "Sale" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_CHANGE)//变身卡
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse }, new string[] { "Use" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_GEMCOMPOUND)//宝石合成
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[]{OnCompound,Onsale}, new string[] { "Compound","Sale"  });//宝石合成
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_STONE_COMPOUND)//宝石碎片合成
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnCompound, Onsale }, new string[] { "Compound", "Sale" });//宝石碎片合成
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse, Onsale }, new string[] { "Use", "Sale" });
                    }                    
                }
                IFrame frameStore = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME);
                IFrame frameOrangStore = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGLE_STORE_FRAME);
                IFrame frameDimandStore = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_DIMAND_STORE_FRAME);
                if ((null != frameStore && frameStore.bActive) || (null != frameOrangStore && frameOrangStore.bActive) || (null != frameDimandStore && frameDimandStore.bActive))
                {
                    // In any store, type 0 items, consumables and chests get no Sale button, and
                    // every other type can be sold.
                    if (observedItem.baseItem.type != 0 && observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CONSUMABLE && observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CHEST)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" });
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem);
                    }
                }
                // In the insert frame, jewelry and type 0 items with gem attributes get an Insert
                // button. It calls OnInsert, which puts the gem into the equipment selected in
                // that frame.
                IFrame hero = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
                if (null != hero && hero.bActive)
                {
                    if (observedItem.IsEquipment())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnEquip, Onsale }, new string[] { "Equip", "Sale" }, true);
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_CONSUMABLE)//消耗品
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse }, new string[] { "Use" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_MATERIAL)//材料
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnSynthesis, Onsale }, new string[] { "Synthesis", "Sale" }, true);
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_CHEST)//宝箱
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnShowRefresh }, new string[] { "Use" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_TASKPROPS)//任务物品
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { Onsale }, new string[] { "Sale" });
                    }
                    else if (observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_DRAWING)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnUseDrawing, Onsale }, new string[] { "Use", "Sale" }, true);
                    }
                    else if (observedItem.mGemAttr != null)
                    {
                        if (observedItem.baseItem.type == 0 || observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_JEWELRY)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnInsert, Onsale }, new string[] { "Insert", "Sale" });
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
                        }
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse, Onsale }, new string[] { "Use", "Sale" });
                    }                        
                }
                IFrame frameC = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME);
                if (null != frameC && frameC.bActive)
                {
                    // In the compound frame, gems, materials and stone fragments go to OnPutIn,
                    // and equipment can only be sold. Consumables and chests get Use alone, and
                    // other items get Use and Sale.
                    if (observedItem.mGemAttr != null || observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_MATERIAL||observedItem.baseItem.type==(sbyte)ItemBase.Type.TYPE_STONE_COMPOUND)
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnPutIn }, new string[] { "PutIn" });
                    }
                    else if (observedItem.IsEquipment())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" }, true);
                    }
                    else
                    {
                        if (observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CONSUMABLE && observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CHEST)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse,Onsale }, new string[] { "Use","Sale" });
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse}, new string[] { "Use" });
                        }
                    }
                }
				
                // The social frame shows the item without buttons; a double click adds it to that
                // frame instead.
                IFrame socialFrame=CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOCIAL_FRAME);
                if(null!=socialFrame&&socialFrame.bActive)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, false,false, observedItem);
                }
                //orange LvUp
                IFrame orangLvUpFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGE_LEVELUP_FRAME);
                if (null != orangLvUpFrame && orangLvUpFrame.bActive)
                {
                    // The check uses mItem while the tooltip shows observedItem, and OnLevelUp
                    // also works on mItem.
                    if (ItemUpgradeManager.MyItemUpgradeManager.IsCanUp(mItem))
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnLevelUp }, new string[]{ "PutIn" });
                    }
                    else
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
                    }
                }
                //jewerly strength
                IFrame jewrelyStrengthFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_STRENGTH_FRAME);
                if (null != jewrelyStrengthFrame && jewrelyStrengthFrame.bActive)
                {
                    // Both jewelry frames offer PutIn only for items that pass CanStrength. The
                    // strength frame sends them to OnCanStrength and the advanced frame below
                    // sends them to OnCanAdvanced.
                    if (observedItem.CanStrength())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnCanStrength }, new string[] { "PutIn" });
                    }
                    else if (observedItem.IsEquipment())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" }, true);
                    }
                    else
                    {
                        if (observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CONSUMABLE && observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CHEST)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse, Onsale }, new string[] { "Use", "Sale" });
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse }, new string[] { "Use" });
                        }
                    }
                }
                //jewelry advanced
                IFrame jewrelyAdvancedFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_ADVANCED_FRAME);
                if (null != jewrelyAdvancedFrame && jewrelyAdvancedFrame.bActive)
                {
                    if (observedItem.CanStrength())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnCanAdvanced }, new string[] { "PutIn" });
                    }
                    else if (observedItem.IsEquipment())
                    {
                        ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" }, true);
                    }
                    else
                    {
                        if (observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CONSUMABLE && observedItem.baseItem.type != (sbyte)ItemBase.Type.TYPE_CHEST)
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse, Onsale }, new string[] { "Use", "Sale" });
                        }
                        else
                        {
                            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUse }, new string[] { "Use" });
                        }
                    }
                }
            }
            
        }
    }
    //创建打开复合界面的快捷入口
    private void OnShowCompound()
    {
        // Places the item in the compound slot and shows the needed count. It skips the stack-size
        // and result checks that OnPutIn performs.
        InvGameItem materialItem = mItem;
        CompoundFrame materialFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;

        if (null != materialFrame)
        {
            materialFrame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString(); 

            UIDimandCompoundSlot.m_item = materialItem;
        }
    }
    private void OnShowRefresh()
    {
        // Chest Use button. It opens the refresh frame and the package frame and sets Recheck to
        // 13, a different value from the 14 and 9 written by OnSynthesis and OnCompound.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        CommonUIManager.Instance.Recheck = 13;
    }
    private void OnSynthesis()
    {
        // Synthesis button for materials. A short stack is refused with the needed count, so 2
        // held against 3 needed shows the lack tip with 3. An item with no combine result is
        // refused with the disabled tip. Otherwise CompoundType is set to 1 and the package and
        // compound frames open.
        InvGameItem materialItem = mItem;
        if (materialItem != null)
        {
            if (materialItem.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem))
            {
                MessageBox.Show("tip", "DimandCompoundLackTip", new string[]{ SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString() }, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            }
            else if (SocketGemManager.MySocketGemManager.GemAfterCombine(materialItem) == null)
            {
                MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            }
            else
            {
                CompoundFrame.CompoundType = 1;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMPOUND_FRAME, null);
                CommonUIManager.Instance.Recheck = 14;
            }
        }
    }
    private void OnCompound()
    {
        // Runs the same two checks as OnSynthesis, but selects CompoundType 0 and Recheck 9 before
        // opening the frames.
        InvGameItem materialItem = mItem; 
        if (materialItem != null)
        {
            if (materialItem.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem))
            {
                MessageBox.Show("tip", "DimandCompoundLackTip", new string[] { SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString() }, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            }
            else if (SocketGemManager.MySocketGemManager.GemAfterCombine(materialItem) == null)
            {
                MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            }
            else
            {
                CompoundFrame.CompoundType = 0;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMPOUND_FRAME, null);
                CommonUIManager.Instance.Recheck = 9;
            }
        }
    }
    void OnLevelUp()
    {
        // Fills the orange level-up frame. The current item goes into UIOrangeLUItem, its upgraded
        // form into UIOrangeLUResult, and the material required for UIOrangeLUItem.Item is shown.
        // Nothing changes when the manager has no upgrade for the item.
        OrangeLevelUpFrame oluf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGE_LEVELUP_FRAME) as OrangeLevelUpFrame;
        InvGameItem item = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeItem(mItem);   //初始化该物品
        if (item != null)
        {
            UIOrangeLUItem.Item = mItem;
            UIOrangeLUResult.Item = item;
            InvGameItem needItem = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem(UIOrangeLUItem.Item);
            oluf.SetMaterial(needItem);
        }
    }

    void OnInsert()
    {
        // Insert callback, which needs the insert frame active with a selected slot. An empty
        // selected slot shows SelectInsrtTip, and equipment the gem manager refuses shows
        // SelectNotInsrtTip. Otherwise this slot's gem is inserted into the selected equipment.
        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
        if(null==frame)
        {
            return;
        }
        InsertFrame insertFrame = frame as InsertFrame;
        if (frame.bActive&&null!=insertFrame.selectSlot)
        {   
            InvGameItem equipItem=insertFrame.selectSlot.ObservedItem;
            if(equipItem==null)
            {
                UIFontEffectManager.AddFontEffect("SelectInsrtTip", null);
                return;
            }
            if(SocketGemManager.MySocketGemManager.IsCanDrop(ref equipItem)==false)
            {
                UIFontEffectManager.AddFontEffect("SelectNotInsrtTip", null);
                return;
            }
            // equipItem is passed by ref, so InsertGem may replace the local reference; the
            // selected slot itself is not reassigned here.
            SocketGemManager.MySocketGemManager.InsertGem(ref equipItem, mItem);
        }
    }

    //技能书换技能
    public void OnSwitchSkillBook()
    {
        // Any item that is not a skill book is ignored. A skill book is passed to UseChest, the
        // treasure frame is put in skill-book mode and the roll starts, and then the optional
        // onShaLou delegate receives true.
        if (mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_SKILLBOOK)
        {
            ChestManager.MyChestManager.UseChest(mItem);

            TreasureFrame.type = ChestType.Type_SkillBook;

            ChestManager.MyChestManager.ChestBeginRoll(ChestType.Type_SkillBook);

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    void OnPutIn()
    {
        // PutIn callback for the compound frame. It runs the stack-size and result checks, then
        // places the item in UIDimandCompoundSlot and writes the required count into the slot's
        // base-number label.
        CompoundFrame frame=CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
        if (null != frame&&frame.bActive)
        {
            InvGameItem materialItem = mItem; 
            if (materialItem != null)
            {
                if (materialItem.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem))
                {
                    MessageBox.Show("tip", "DimandCompoundLackTip", new string[] { SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString() }, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                }
                else if (SocketGemManager.MySocketGemManager.GemAfterCombine(materialItem) == null)
                {                    
                    MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                }
                else
                {
                    UIDimandCompoundSlot.m_item = materialItem;                    
                    frame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString();  
                }
            }            
        }
    }

    void OnCanStrength()
    {
        JewelryStrengthFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_STRENGTH_FRAME) as JewelryStrengthFrame;
        if (null != frame && frame.bActive)
        {
            InvGameItem lvUpItem = mItem;
            if (lvUpItem != null)
            {
                // Upgrade levels up to 14 are accepted, and 15 or above shows reachTop.
                // OnDoublecClick repeats the same limit.
                if (mItem.m_nItemUpgradeLevel <= 14)
                {
                    UIjewelryStrengthSlot.m_item = lvUpItem;
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("reachTop", null);
                }
            }
        }
    }

    /// <summary>
    /// The advanced frame takes any non-null item without a level limit.
    /// </summary>
    void OnCanAdvanced()
    {
        JewelryAdcancedFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_ADVANCED_FRAME) as JewelryAdcancedFrame;
        if (null != frame && frame.bActive)
        {
            InvGameItem ItemInPut = mItem;
            if (ItemInPut != null)
            {
                UIJewelryAdvancedSlot.m_item = ItemInPut;
            }
        }
    }

    void OnSale()
    {
        // Runs the double-click handling for a non-empty slot. The tooltip Sale buttons use
        // Onsale, which asks for confirmation first.
        if (observedItem == null)
        {
            return;
        }
        this.OnDoublecClick();

    }
    
    void OnUseDrawing()
    {
        // Drawing Use button; the drawing goes to UsePrint.
        if (observedItem != null)
        {
            ItemProduceManager.MyItemProduceManager.UsePrint(observedItem);
        }
    }

    void OnEquip()
    { 
        // Equips by imitating a drag. The item is stored as the dragged item with this slot as its
        // origin, and Replace(null) calls PickupItemByIndex on this slot. The first
        // UIEquipmentSlot under the frame then receives the drop, and ReturnBackDraggedItem runs
        // last. observedItem is read before the pickup call for that reason.
        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
        if (null != frame&&frame.bActive)
        {
            UIEquipmentSlot slot = frame.gameObject.GetComponentInChildren<UIEquipmentSlot>();
            mDraggedItem = observedItem;
            mDraggedItemOldPosition = this;
            Replace(null,false);
            slot.OnDrop(gameObject);
            ReturnBackDraggedItem();
        }
        // The insert frame runs the same sequence, and if both frames are active, both blocks run.
        IFrame frameInsert = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
        if (null != frameInsert && frameInsert.bActive)
        {
            UIEquipmentSlot slot1 = frameInsert.gameObject.GetComponentInChildren<UIEquipmentSlot>();
            mDraggedItem = observedItem;
            mDraggedItemOldPosition = this;
            Replace(null,false);
            slot1.OnDrop(gameObject);
            ReturnBackDraggedItem();
        }
    }

    void Onsale()
    {
        if (observedItem==null)
        {
            return;
        }
        // The price is the unit price times the stack size, with stacks of 0 or 1 counted as 1, so
        // 5 items at 20 give 100. The name is wrapped in its color hex and [-], and OnOkSale
        // performs the sale after confirmation.
        int num = observedItem.m_ItemNum > 1 ? observedItem.m_ItemNum : 1;
        int price = observedItem.baseItem.itemprice * num;
        MessageBox.Show("tip", "SaleItemTip", new string[] { string.Format("[{0}]{1}[-]", observedItem.ItemColorHex, Localization.instance.Get(observedItem.name)), price.ToString(), Localization.instance.Get(observedItem.ItemSellType) }, null, OnOkSale);

    }

    void OnRefine()
    {
        // Quality 3 with EQslot up to 7 uses the RefineOk prompt. EQslot above 7 picks RefineOk1
        // through RefineOk4 by quality 1 to 4 and names the item from itemconfig. Any other
        // combination shows nothing.
        if (observedItem.ItemQuality == 3 && (int)observedItem.baseItem.EQslot <= 7)
        {
            MessageBox.Show("tip", "RefineOk", null, null, OnOKRefine);
        }
        else if ((int)observedItem.baseItem.EQslot > 7)
        {
            if (observedItem.ItemQuality == 1)
            {
                MessageBox.Show("tip", "RefineOk1", new string[] { Localization.instance.Get(itemconfig.dic[mItem.baseItem.uid].name) }, null, OnOKRefine);
            }
            if (observedItem.ItemQuality == 2)
            {
                MessageBox.Show("tip", "RefineOk2", new string[] { Localization.instance.Get(itemconfig.dic[mItem.baseItem.uid].name) }, null, OnOKRefine);
            }
            if (observedItem.ItemQuality == 3)
            {
                MessageBox.Show("tip", "RefineOk3", new string[] { Localization.instance.Get(itemconfig.dic[mItem.baseItem.uid].name) }, null, OnOKRefine);
            }
            if (observedItem.ItemQuality == 4)
            {
                MessageBox.Show("tip", "RefineOk4", new string[] { Localization.instance.Get(itemconfig.dic[mItem.baseItem.uid].name) }, null, OnOKRefine);
            }
        }
    }
    void OnOKRefine(object[] arg)
    {
        // Confirmed refine: the item's UID is sent with MessageSend_TiLian.
        NetLogic.Instance.MessageSend_TiLian(observedItem.ItemUID);
    }
    void OnOksale(object[] arg)
    {
        Hero.MyHero.SellItem(observedItem, true);
    }
    /// <summary>
    /// A double click acts directly instead of showing a tooltip. Empty or locked slots and a
    /// missing hero do nothing. The inherit, refresh and social frames each end the click, but the
    /// jewelry frames do not. Equipment then goes through the optional level-up checks and the
    /// equip or sell handling, and other items go through use or sell. Finally, jewelry and
    /// compound materials are offered to the insert and compound frames.
    /// </summary>
    protected override void OnDoublecClick()
    {
        if (mItem == null)
        {
            return;
        }
        if (IsLock())
        {
            return;
        }
        if (Hero.MyHero != null)
        {
            IFrame hFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INHERIT_FRAME);
            if (null != hFrame && hFrame.bActive)
            {
                OnInherit();
                return;
            }
            IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_EQ_FRAME);
            // Applies the same rule as OnSwitch: ring, medal and neck are refused, and other
            // equipment becomes the refresh target.
            if (null != frame && frame.bActive && observedItem.IsEquipment())
            {
                if (observedItem.baseItem.slot == ItemBase.Slot.Ring ||
                    observedItem.baseItem.slot == ItemBase.Slot.Medal ||
                    observedItem.baseItem.slot == ItemBase.Slot.Neck)
                {
                    object[] p = { "CantPutInto", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p);
                    return;
                }
                UIRefreshEQSlot.s_Item = observedItem;
                RefreshManager.MyRefreshManager.EquipToRefresh = observedItem;
                if (GlobalTools.Instance.onUpdateRefreshCost != null)
                {
                    GlobalTools.Instance.onUpdateRefreshCost();
                }
                return;
            }

            SocialFrame socialFrame=CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOCIAL_FRAME)as SocialFrame;
            if(null!=socialFrame&&socialFrame.bActive)
            {
                socialFrame.AddItem(mItem);
                return;
            }
            //jewerly strength frame
            IFrame jewerlyStrengthFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_STRENGTH_FRAME);
            if (null != jewerlyStrengthFrame && jewerlyStrengthFrame.bActive)
            {
                // In the strength frame, CanStrength items go into the strength slot while their
                // upgrade level is at most 14, and other items show CantPutInto. Execution
                // continues to the later checks either way.
                if (observedItem.CanStrength())
                {
                    JewelryStrengthFrame strengthFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_STRENGTH_FRAME) as JewelryStrengthFrame;
                    if (null != strengthFrame && strengthFrame.bActive)
                    {
                        InvGameItem lvUpItem = mItem;
                        if (lvUpItem != null)
                        {
                            if (mItem.m_nItemUpgradeLevel <= 14)
                            {
                                UIjewelryStrengthSlot.m_item = lvUpItem;
                            }
                            else
                            {
                                UIFontEffectManager.AddFontEffect("reachTop", null);
                            }
                        }
                    }
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("CantPutInto", null);
                }
            }
            //jewerly Advanced frame
            IFrame jewerlyAdvancedFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_ADVANCED_FRAME);
            if (null != jewerlyAdvancedFrame && jewerlyAdvancedFrame.bActive)
            {
                // The advanced frame accepts CanStrength items with no level limit and shows
                // CantPutInto for the rest. The click still continues.
                if (observedItem.CanStrength())
                {
                    JewelryAdcancedFrame advancedFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_ADVANCED_FRAME) as JewelryAdcancedFrame;
                    if (null != advancedFrame && advancedFrame.bActive)
                    {
                        InvGameItem ItemInPut1 = mItem;
                        if (ItemInPut1 != null)
                        {
                            UIJewelryAdvancedSlot.m_item = ItemInPut1;
                        }
                    }
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("CantPutInto", null);
                }
            }
            OrangeLevelUpFrame LvUpFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGE_LEVELUP_FRAME) as OrangeLevelUpFrame;
            RoleFrame mRoleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
            StoreFrame mStoreFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME) as StoreFrame;
            OrangeStoreFrame mOrangeStoreFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGLE_STORE_FRAME) as OrangeStoreFrame;
            InsertFrame mInsertFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME) as InsertFrame;
            DimandStoreFrame mDimandStoreFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_DIMAND_STORE_FRAME) as DimandStoreFrame;
            if (mItem.IsEquipment())
            {
                // When LGood is 1, equipment is checked against the orange level-up rules first. A
                // failing item shows a font effect and ends the click. A passing item fills the
                // level-up frame and continues to the equip handling.
                if (LGood == 1)
                {
                    // Quality 6 at upgrade level 3 is reported as EquipmentMaxLevel, and nothing
                    // else happens in this block.
                    if (mItem.baseItem.quality == 6 && mItem.m_nItemUpgradeLevel == 3)
                    {
                        UIFontEffectManager.AddFontEffect("EquipmentMaxLevel", null);
                    }
                    else if (mItem.baseItem.quality >= 3)
                    {
                        // Quality 3 and above needs item level 30, or EquipmentUpLv is shown.
                        // Below upgrade level 3, the upgrade and its material are looked up
                        // directly, and a missing one shows Equipment50Level.
                        if (mItem.baseItem.itemLevel >= 30)
                        {
                            InvGameItem UpGrade = null;
                            InvGameItem NeedUp = null;
                            if (mItem.m_nItemUpgradeLevel < 3)//3为顶级
                            {
                                UpGrade = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeItem(mItem);
                                NeedUp = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem(mItem);
                                if (UpGrade != null && NeedUp != null)
                                {
                                    UIOrangeLUItem.Item = mItem;
                                    UIOrangeLUResult.Item = UpGrade;
                                    LvUpFrame.SetMaterial(NeedUp);
                                }
                                else
                                {
                                    UIFontEffectManager.AddFontEffect("Equipment50Level", null);
                                    return;
                                }
                                

                            }
                            else
                            {
                                // At upgrade level 3 or more, the item-level gate depends on
                                // quality: orange needs 40 and purple needs 70, so an orange item
                                // at level 35 shows Equipment40Level. Other qualities pass. A
                                // missing upgrade here skips the frame update without a message
                                // and continues.
                                switch ((int)mItem.baseItem.quality)
                                {
                                    case (int)ItemBase.Quality.Q_ORANGE:		//橙色 
                                        if ((int)mItem.baseItem.itemLevel < 40)
                                        {
                                            UIFontEffectManager.AddFontEffect("Equipment40Level", null);
                                            return;
                                            
                                        }
                                        break;
                                    case (int)ItemBase.Quality.Q_PURPLE:		//紫装
                                        if ((int)mItem.baseItem.itemLevel < 70)
                                        {
                                            UIFontEffectManager.AddFontEffect("Equipment70Level", null);
                                            return;
                                        }
                                        break;
                                }
                                UpGrade = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeItem(mItem);
                                NeedUp = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem(mItem);
                                if (UpGrade != null && NeedUp != null)
                                {
                                    UIOrangeLUItem.Item = mItem;
                                    UIOrangeLUResult.Item = UpGrade;
                                    NeedUp = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem(UIOrangeLUItem.Item);
                                    LvUpFrame.SetMaterial(NeedUp);
                                }
                            }
                        }
                        else
                        {
                            UIFontEffectManager.AddFontEffect("EquipmentUpLv", null);
                            return ;
                        } 
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("EquipmentNotUp", null);
                        return;
                    }
                }
                RefreshAvatarFrame refreshAvatarFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_AVATAR_FRAME) as RefreshAvatarFrame;

                // With the role, insert or avatar frame open, an item that passes TestToEquip is
                // equipped through OnDrop(null). The target UIEquipmentSlot comes from the first
                // active frame in that order. An item that fails has its role and level
                // requirements reported.
                if (null != mRoleFrame && mRoleFrame.bActive
                    || null != mInsertFrame && mInsertFrame.bActive
                    || null != refreshAvatarFrame && refreshAvatarFrame.bActive)
                {                    
                    if (Hero.MyHero.TestToEquip(mItem))
                    {
                        SetCursor();
                        UIEquipmentSlot slot = null;
                        if (null != mRoleFrame && mRoleFrame.bActive)
                        {
                            slot = mRoleFrame.gameObject.GetComponentInChildren<UIEquipmentSlot>();
                        }
                        else if (null != mInsertFrame && mInsertFrame.bActive)
                        {
                            slot = mInsertFrame.gameObject.GetComponentInChildren<UIEquipmentSlot>(); 
                        }
                        else if (null != refreshAvatarFrame && refreshAvatarFrame.bActive)
                        {
                            slot = refreshAvatarFrame.gameObject.GetComponentInChildren<UIEquipmentSlot>();
                        }
                        slot.OnDrop(null);
                        ReturnBackDraggedItem();
                        return;
                    }
                    if (Hero.MyHero.RoleType != mItem.baseItem.limitrole)
                    {
                        // The hero's profession name is read at index RoleType - 1, so RoleType 1
                        // maps to entry 0.
                        UIFontEffectManager.AddFontEffect("EquipRoleTypeUnSatisfy", new string[]
                        {
                            Localization.instance.Get(ProfessionDefine.proessions[Hero.MyHero.RoleType-1]),
                            mItem.baseItem.limitrole.ToString()
                        });
                        return;
                    }
                    if (Hero.MyHero.Level < mItem.baseItem.limitlevel)
                    {
                        UIFontEffectManager.AddFontEffect("EquipLevelUnSatisfy", new string[]
                        {
                            Hero.MyHero.Level.ToString(),
                            mItem.baseItem.limitlevel.ToString()
                        });
                        return;
                    }
                }
                else if (null != mStoreFrame && mStoreFrame.bActive || null != mOrangeStoreFrame && mOrangeStoreFrame.bActive || null != mDimandStoreFrame && mDimandStoreFrame.bActive)
                {
                    // Sell prompt for equipment in any of the three stores, using the same price
                    // rule as Onsale.
                    int num = mItem.m_ItemNum > 1 ? mItem.m_ItemNum : 1;
                    int price = mItem.baseItem.itemprice * num;
                    MessageBox.Show("tip", "SaleItemTip", new string[] { string.Format("[{0}]{1}[-]", mItem.ItemColorHex, Localization.instance.Get(mItem.name)), price.ToString(), Localization.instance.Get(mItem.ItemSellType) }, null, OnOkSale);                    
                }
            }
            else
            {
                // For non-equipment in the role frame, drawings go to UsePrint and continue to the
                // checks below. Consumables are used, and the click ends.
                if (null != mRoleFrame && mRoleFrame.bActive)
                {
                    if (mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_DRAWING)
                    {
                        ItemProduceManager.MyItemProduceManager.UsePrint(mItem);
                    }
                    else if(mItem.baseItem.Consumable == (int)ItemBase.ItemType.CONSUMABLE_YES)
                    {
                        Hero.MyHero.UseItem(mItem, null);
                        return;
                    }
                }
                else if (null != mStoreFrame && mStoreFrame.bActive || null != mOrangeStoreFrame && mOrangeStoreFrame.bActive)
                {
                    // Sell prompt for non-equipment, offered only in the normal and orange stores.
                    int num = mItem.m_ItemNum > 1 ? mItem.m_ItemNum : 1;
                    int price = mItem.baseItem.itemprice * num;
                    MessageBox.Show("tip", "SaleItemTip", new string[] { string.Format("[{0}]{1}[-]", mItem.ItemColorHex, Localization.instance.Get(mItem.name)), price.ToString(), Localization.instance.Get(mItem.ItemSellType) }, null, OnOkSale);
                }
            }
            // Jewelry goes into the equipment selected in the insert frame. The fashion inset
            // frame is tried only when the insert-frame lookup yields no InsertFrame, so an
            // existing but inactive InsertFrame still blocks it.
            if (mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_JEWELRY)
            {
                // 判断宝石合成界面或铭文合成界面是否在打开
                IFrame frameWillInsertSource = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
                FashionInsetFrame FashionInsetFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FASHION_INSET_FRAME) as FashionInsetFrame;
                if (null != frameWillInsertSource && frameWillInsertSource is InsertFrame)
                {   
                    InsertFrame willInsertFrame = frameWillInsertSource as InsertFrame;
                    if (frameWillInsertSource.bActive && null != willInsertFrame.selectSlot)        //  防止点击两次替换物品后未卸下装备前替换宝石
                    {
                        InvGameItem equipItem = willInsertFrame.selectSlot.ObservedItem;
                        // Insertion happens only when a piece of equipment is selected and the gem
                        // manager accepts this gem for it. Otherwise nothing happens.
                        if (equipItem != null && SocketGemManager.MySocketGemManager.IsCanInsertGem(equipItem, mItem))
                        {
                            SocketGemManager.MySocketGemManager.InsertGem(ref equipItem, mItem);
                        }
                    }
                }
                else if (null != FashionInsetFrame && FashionInsetFrame.bActive && null != FashionInsetFrame.selectSlot)
                {
                    InvGameItem equipItem = FashionInsetFrame.selectSlot.ObservedItem;
                    if (equipItem != null && SocketGemManager.MySocketGemManager.IsCanInsertGem(equipItem, mItem))
                    {
                        SocketGemManager.MySocketGemManager.InsertGem(ref equipItem, mItem);
                    }
                }

                // Unlike OnPutIn, the result check comes before the stack-size check here, so an
                // item that fails both shows the disabled tip.
                CompoundFrame compoundFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
                if (null != compoundFrame && compoundFrame.bActive)
                {
                    InvGameItem materialItem = mItem;
                    if (materialItem != null)
                    {
                        if (SocketGemManager.MySocketGemManager.GemAfterCombine(materialItem) == null)
                        {
                            MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                        }
                        else if (materialItem.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem))
                        {
                            MessageBox.Show("tip", "DimandCompoundLackTip", new string[] { SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString() }, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                        }
                        else
                        {
                            UIDimandCompoundSlot.m_item = materialItem;
                            compoundFrame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString();
                        }
                    }
                }
            }
            else
            {
                CompoundFrame compoundFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
                if (null != compoundFrame && compoundFrame.bActive)
                {
                    // Only materials, task props, disassembled gems, gem compounds and stone
                    // fragments may enter the compound frame; any other item raises CantPutInto.
                    if (mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_MATERIAL || mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_TASKPROPS || mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_REJEWELRY || mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_GEMCOMPOUND || mItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_STONE_COMPOUND)
                    {
                        InvGameItem materialItem = mItem;
                        if (materialItem != null)
                        {
                            if (SocketGemManager.MySocketGemManager.GemAfterCombine(materialItem) == null)
                            {
                                MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                            }
                            else if (materialItem.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem))
                            {
                                MessageBox.Show("tip", "DimandCompoundLackTip", new string[] { SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString() }, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
                            }
                            else
                            {
                                UIDimandCompoundSlot.m_item = materialItem;
                                compoundFrame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(materialItem).ToString();
                            }
                        }
                    }
                    else
                    {
                        object[] p = { "CantPutInto", null, true };
                        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p);
                        return;
                    }
                }
            }
        }
    }
    void OnOpenBag(object[] args)
    {
        // Confirmed unlock: the slot at this absolute index is opened, and the pending request is
        // cleared so IsColorMask stops tinting.
        if (Hero.MyHero == null)
        {
            return;
        }
        Hero.MyHero.HeroBackpack.OpenSlot(Hero.MyHero.CurIndexOfBagForBackpack * 16 + slot);
        if (null != storage)
        {
            storage.m_nWantToOpenSlot = -1;
        }
    }
    void OnCancelBag(object[] args)
    {
        // Cancelling clears the pending request without opening any slot.
        if (null != storage)
        {
            storage.m_nWantToOpenSlot = -1;
        }
    }

    protected override void OnDrag(Vector2 delta)
    {
        // After the base drag handling, the delta is passed on to the hosting frame.
        base.OnDrag(delta);
        if (null != bagFrame)
        {
            if (bagFrame is PackageFrame)
            {
                PackageFrame packFrame = bagFrame as PackageFrame;
                packFrame.Drag(delta);
            }
            if(bagFrame is SplitBagFrame)
            {
                SplitBagFrame splitFrame = bagFrame as SplitBagFrame;
                splitFrame.Drag(delta);
            }
        }      
    }

    protected override bool OnPress(bool bPress)
    {
        // Passes the press state on to the hosting frame and always returns true, whatever the
        // base call returned.
        base.OnPress(bPress);
        if (null != bagFrame)
        {
            if (bagFrame is PackageFrame)
            {
                PackageFrame packFrame = bagFrame as PackageFrame;
                packFrame.Press(bPress);
            }
            if (bagFrame is SplitBagFrame)
            {
                SplitBagFrame splitFrame = bagFrame as SplitBagFrame;
                splitFrame.Press(bPress);
            }
        }
        return true;
    }

    protected override void UpdateItem()
    {
        base.UpdateItem();
        if (null != observedItem && null != observedItem.baseItem)
        {
            if (observedItem.IsEquipment() || observedItem.baseItem.type == (sbyte)ItemBase.Type.TYPE_DRAWING)
            {  
                if (null != sp_RedMask)
                {
                    // The mask shows when the item's level limit exceeds the hero's level, or when
                    // limitrole has no bit set for the hero at position RoleType - 1. For RoleType
                    // 2 the tested bit value is 2: limitrole 5 gives 0 and shows the mask, while
                    // limitrole 6 passes. All other items and empty slots get the mask disabled.
                    if ( observedItem.ItemLimitLevel > Hero.MyHero.Level||(( (int)observedItem.baseItem.limitrole & (1 << (Hero.MyHero.RoleType - 1 )))) ==0 )
                    {
                        sp_RedMask.enabled = true;                        
                    }
                    else
                    {
                        sp_RedMask.enabled = false;
                    }
                }
            }
            else
            {
                if (null != sp_RedMask)
                {
                    sp_RedMask.enabled = false;
                }
            }
        }
        else
        {
            if (null != sp_RedMask)
	        {
                sp_RedMask.enabled = false;
	        }
        }
    }
    protected override void LateUpdateitem()
    {
        if (null != icon)
        {
            // Hides the icon of locked or empty slots. Nothing here re-enables it.
            if (IsLock() ||null==observedItem )
            {
                icon.enabled =false ;
            }
        }
    }

    protected override bool IsUpdate()
    {
        // A slot without a host frame always reports true; otherwise it follows the host frame's
        // active flag.
        return null == bagFrame ? true : bagFrame.bActive;
    }
    //创建确认出售回调
    void OnOkSale(object[] args)
    {
        // Confirmation callback for Onsale and the double-click store branches. It sells the
        // slot's current item.
        Hero.MyHero.SellItem(mItem, true);
    }
}
