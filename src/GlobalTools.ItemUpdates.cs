/*
 * Applies item-related server messages to the client's packs, equipped items and hero attribute
 * hooks, and turns some of them into chat, marquee or floating-text feedback. The messages arrive
 * as Photon Hashtables keyed by small byte codes. The *_event methods only wrap the table in a
 * one-element object array and queue a game event. UpdateItem, UpdateSoulStones,
 * UpdateFeather_event, UpdateGems and the two message methods read the table and change state at
 * once. UpdateItem passes the items it creates or updates to UpdateItemProperty, and it tracks
 * equipping by adding or removing each item's GetBaseAttrData and GetAttrData delegates on
 * Hero.MyHero.AttrData. Several handlers finish by calling onShaLou(false) and raising bag or
 * attribute-change events.
 */
using ExitGames.Client.Photon;
using System;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GlobalTools
{
    /// <summary>
    /// Rebuilds an item's attribute state from an update table. Key 6 holds the core attributes and
    /// key 7 the extra ones, both as flat tables of triples; optional key 13 fills m_AddAttr, and
    /// key 8 gives socket contents. Keys 6, 7 and 8 are read without a null check, so the table
    /// must carry them. UpdateItem calls this after it creates or locates an item.
    /// </summary>
    public void UpdateItemProperty(InvGameItem item, Hashtable ht)
    {
        if (null == ht)
            return;

        {//核心属性
            //销毁属性
            item.m_ExAttr.Clear();
            //初始化核心属性
            Hashtable exAttr = (Hashtable)ht[(byte)6];
            // Keys run from 1 upward in groups of three (index, value, quality), and the counter
            // advances three times per pass. With Count 6 the first pass reads keys 1–3, the
            // second reads keys 4–6, and the loop ends at 7. Count is expected to be a multiple of
            // three.
            byte exAttrCount = 1;

            while (exAttrCount <= exAttr.Count)
            {
                ExtraAttr temp = new ExtraAttr();

                temp.m_Index = (ItemAddAttr)(int)exAttr[exAttrCount++];
                temp.m_Attr = (int)exAttr[exAttrCount++];
                temp.m_nQuality = (int)exAttr[exAttrCount++];
                // Core attributes also take their level from the ItemCreate entry named by the
                // base item's CreateRule; the extra attributes below get no level.
                temp.m_nItemLv = ItemCreate.dic[item.baseItem.CreateRule].Level1;
                item.m_ExAttr.Add(temp);
            }
        }

        {//额外属性
            //销毁属性
            item.m_RandomAttr.Clear();
            // Uses the same triple layout as key 6 and is parsed into m_RandomAttr after that list
            // is cleared.
            Hashtable randomAttr = (Hashtable)ht[(byte)7];
            byte randomAttrCount = 1;

            while (randomAttrCount <= randomAttr.Count)
            {
                ExtraAttr temp = new ExtraAttr();

                temp.m_Index = (ItemAddAttr)(int)randomAttr[randomAttrCount++];
                temp.m_Attr = (int)randomAttr[randomAttrCount++];
                temp.m_nQuality = (int)randomAttr[randomAttrCount++];
                item.m_RandomAttr.Add(temp);
            }
        }
        /////洗练的属性

        Hashtable tt = (Hashtable)ht[(byte)13];
        // Key 13 is optional. Entry i lands at m_AddAttr[i - 1], so m_AddAttr must be at least
        // tt.Count long; entries are overwritten in place, not cleared first.
        if (tt != null)
        {
            for (byte i = 1; i <= tt.Count; i++)
            {
                item.m_AddAttr[i - 1] = (int)tt[i];
            }
        }





        {//嵌孔

            Hashtable socketGem = (Hashtable)ht[(byte)8];


            //刷新孔属性
            if (item.mSocket != null)
            {
                // Every socket is reset to null while the array length is kept, so the loop below
                // rebuilds each gem from the table instead of keeping the previous ones.
                item.mSocket = Enumerable.Repeat((InvGameItem)null, item.mSocket.Length).ToArray();
            }


            for (byte i = 1; i <= socketGem.Count; i++)
            {
                int socketItemId = (int)socketGem[i];

                // Only base type 1 items take socket data; for other types the loop runs without
                // effect.
                if ((int)item.baseItem.type == 1)
                {

                    if (item.mSocket == null)
                        break;

                    // Table entries beyond the socket array are ignored. mSocketState is written
                    // at the same index, so it is expected to be at least as long as mSocket.
                    if ((i - 1) >= item.mSocket.Length)
                    {
                        break;
                    }

                    item.mSocketState[i - 1] = socketItemId;

                    // A zero id marks an empty socket. Because the array was cleared above, every
                    // nonzero id goes through the creation branch.
                    if (socketItemId == 0)
                        item.mSocket[i - 1] = null;
                    else
                    {
                        //如果该孔已经开出来了，就更新
                        if (item.mSocket[i - 1] == null)
                        {

                            // An id missing from itemconfig leaves the socket null, though
                            // mSocketState still records the id.
                            if (!itemconfig.dic.ContainsKey(socketItemId))
                                continue;

                            item.mSocket[i - 1] = InvGameItem.createNewItem(socketItemId, 1, 0);
                        }
                    }
                }            
            }


            // For type 3 items, each core attribute sets the range of the seal slot at the same
            // position in m_ExAttr. The minimum is always m_Level[0], and the maximum depends on
            // quality.
            if ((int)item.baseItem.type == 3)
            {
                int i = 0;
                foreach (var attr in item.m_ExAttr)
                {
                    int index = (int)attr.m_Index;

                    string PropertyName = EquipPropertyDefine.Instance.getEquipPropertyName(index);

                    ValueItem valueitem = GameConfig.Instance.ItemExAttr.m_StringKeySealValue[PropertyName];

                    // Quality 2, 3 and 4 take their maxima from level indexes 24, 49 and 99. Any
                    // other quality leaves that slot's bounds unchanged.
                    if ((int)item.baseItem.quality == 2)
                    {
                        item.mSealAttr.m_nThisMin[i] = valueitem.m_Level[0];
                        item.mSealAttr.m_nMax[i] = valueitem.m_Level[24];
                    }
                    else if ((int)item.baseItem.quality == 3)
                    {
                        item.mSealAttr.m_nThisMin[i] = valueitem.m_Level[0];
                        item.mSealAttr.m_nMax[i] = valueitem.m_Level[49];
                    }
                    else if ((int)item.baseItem.quality == 4)
                    {
                        item.mSealAttr.m_nThisMin[i] = valueitem.m_Level[0];
                        item.mSealAttr.m_nMax[i] = valueitem.m_Level[99];
                    }

                    ++i;
                }

                // The opened-slot count equals the number of core attributes, so an item with two
                // core attributes opens slots 0 and 1.
                item.mSealAttr.m_OpenedSlot = item.m_ExAttr.Count;
                if (GlobalTools.Instance.onShaLou != null )
                {
                    GlobalTools.Instance.onShaLou(false);
                }
                Game.Instance.AddNewEvent(GameETypes.UI_FUWEN);

            }
        }

    }

    /// <summary>
    /// Clears the onShaLou state before the null check, so even an empty message ends it. The table
    /// itself is queued as the single argument of update_item_event.
    /// </summary>
    public void UpdateItem_Event(Hashtable ht)
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }

        if (null == ht)
            return;

        object[] param = new object[1];
        param[0] = ht;
        Game.Instance.AddNewEvent(GameETypes.update_item_event, param);
    }
    /// <summary>
    /// Reads keys 1–5, 9 and 10 with direct casts, so each must be present with the exact boxed
    /// type: byte for keys 1 and 10, int for the rest. EquipSlot -1 means no equipment slot; any
    /// other value is 1-based. Key 20 carries a result code, and key 11 marks a fashion update that
    /// takes its own early-return path.
    /// </summary>
    public void UpdateItem(Hashtable ht)
    {
        if (null == ht)
            return;



        byte operateType = (byte)ht[(byte)1];
        int uID = (int)ht[(byte)2];
        int addcount = (int)ht[(byte)3];
        int itemNumber = (int)ht[(byte)4];
        int itemID = (int)ht[(byte)5];
        int EquipSlot = (int)ht[(byte)9];
        byte itemUpgradeLevel = (byte)ht[(byte)10];


        Hashtable clothExInfo = null;
        // On the fashion path, the nested table uses int keys 0 and 1 (not byte) for the unexpired
        // flag and the binary end time. This path returns before the operate-type handling and
        // before onBagChanged.
        if (ht.ContainsKey((byte)11))
        {
            clothExInfo = (Hashtable)ht[(byte)11];
            InvGameItem cloth = null;
            int nCloth = -1;
            int nGuanghuan = -1;
            if (itemconfig.dic.ContainsKey(itemID))
            {
                int nType = itemconfig.dic[itemID].Broadcast;
                // GetFashionItem finds the item by config id. When it returns null, nothing on the
                // item or in m_TotalEq changes, but the result and refresh steps below still run.
                cloth = FashionManager.MyFashionManager.GetFashionItem(ref nCloth, itemID);

                if (cloth != null)
                {
                    cloth.ItemUID = uID;
                    cloth.m_bActive = true;
                    cloth.m_bUnexpired = (bool)clothExInfo[0];
                    cloth.m_EndTime = DateTime.FromBinary((long)clothExInfo[1]);
                    cloth.m_nItemUpgradeLevel = itemUpgradeLevel;

                    string colorName = Localization.instance.Get(cloth.baseItem.name);
                    // The tip shows the fashion item's own stored count, not the added amount from
                    // key 3.
                    string[] args = new string[2] { "[" + cloth.ItemColorHex + "]" + colorName + "[-]", cloth.m_ItemNum.ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);


                    // m_TotalEq is keyed by the server UID; an existing entry is kept rather than
                    // replaced.
                    if (!FashionManager.MyFashionManager.m_TotalEq.ContainsKey(uID))
                    {
                        FashionManager.MyFashionManager.m_TotalEq.Add(uID, cloth);
                    }
                }


            }

            byte iResult = (byte)ht[(byte)20];
            if (iResult == 1)
            {
                Game.Instance.AddNewEvent(GameETypes.ItemUpgrade_Success);
            }

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(false);
            }

            Hero.MyHero.RefreshMainFrameAttr();
            return;
        }
        // The result code and the operate type are handled independently. After the matching
        // result branch runs, control still continues to the add or update logic below.
        byte bResult = (byte)ht[(byte)20];
        if (bResult == 1)
        {
            // The slot is checked only when the message names a slot and carries count 0. If the
            // slot still holds the same config id, the equipped item gets the new upgrade level.
            if (EquipSlot != -1 && itemNumber == 0)
            {
				
				Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                if ((int)Hero.MyHero.myRoleData.Equipments[EquipSlot - 1].baseItem.uid == itemID)
                {
                    InvGameItem currentEquip = null;

                    // Config type 20 items are read from FashionEquipments at EquipSlot - 2, one
                    // index lower than Equipments uses. They stay in place, and only their upgrade
                    // level changes.
                    if ((int)itemconfig.dic[itemID].type == 20)
                    {
                        currentEquip = Hero.MyHero.myRoleData.FashionEquipments[EquipSlot - 2];
                        currentEquip.m_nItemUpgradeLevel = itemUpgradeLevel;
                    }
                    else
                    {
                        currentEquip = Hero.MyHero.myRoleData.Equipments[EquipSlot - 1];
                        currentEquip.m_nItemUpgradeLevel = itemUpgradeLevel;
                        Hero.MyHero.myRoleData.Equipments[EquipSlot - 1] = null;
                        // Removing a delegate built from the same target and method detaches the
                        // one added at equip time, because delegate equality compares both. Any
                        // exception here is swallowed.
                        try
                        {
                            Hero.MyHero.AttrData.onBaseAttrCallback -= new HeroAttrData.GetAttrValue(currentEquip.GetBaseAttrData);
                            Hero.MyHero.AttrData.onAttrCallback -= new HeroAttrData.GetAttrValue(currentEquip.GetAttrData);

                        }
                        catch (Exception e)
                        {

                        }
                    }
                }

            }
            // Raised for result 1 whether or not the slot branch above ran.
            Game.Instance.AddNewEvent(GameETypes.ItemUpgrade_Success);
        }
        else if (bResult == 16)//升级连击符
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(uID);
            item.m_nItemUpgradeLevel = itemUpgradeLevel;
            Game.Instance.AddNewEvent(GameETypes.ItemUpgrade_Success);
            // The extra success text appears only for base type 1 items.
            if ((int)item.baseItem.type == 1)
            {

                UIFontEffectManager.AddFontEffect("LOrderSuccess");
            }
        }
        else if (bResult == 11)
        {
			Game.Instance.AddNewEvent(GameETypes.SocketGem_OnCombine);
        }
        else if (bResult == 15)
        {//技能重置成功飘字提示
            InvGameItem item = Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(uID);
            // The floating tip with the colored name is shown only for base type 24 items.
            if ((int)item.baseItem.type == 24)
            {
                string colorName = Localization.instance.Get(item.baseItem.name);
                string[] args = new string[1] { "[" + item.ItemColorHex + "]" + colorName + "[-]" };
                UIFontEffectManager.AddFontEffect("SkillGetPoint", args);

            }
        }
        else if (bResult == 26)//升级逆鳞成功
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(uID);
            item.m_nItemUpgradeLevel = itemUpgradeLevel;
        }



        // Operate type 2 builds a new item from the config id, server UID and upgrade level. A
        // null result ends the method before onShaLou and onBagChanged.
        if (operateType == 2)//添加
        {
            InvGameItem addItem = InvGameItem.NetCreateNewItem(itemID, uID, itemUpgradeLevel);

            if (addItem == null)
                return;


            addItem.m_ItemNum = itemNumber;


            UpdateItemProperty(addItem, ht);
            //如果装备物品存在
            if (EquipSlot != -1)
            {

                // The slot's previous occupant is detached first, so its stats stop counting
                // before the new item's delegates are attached.
                if (Hero.MyHero.myRoleData.Equipments[EquipSlot - 1] != null)
                {
                    InvGameItem currentEquip = Hero.MyHero.myRoleData.Equipments[EquipSlot - 1];

                    Hero.MyHero.AttrData.onBaseAttrCallback -= new HeroAttrData.GetAttrValue(currentEquip.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback -= new HeroAttrData.GetAttrValue(currentEquip.GetAttrData);
                }

                Hero.MyHero.myRoleData.Equipments[EquipSlot - 1] = addItem;
                try
                {
                    Hero.MyHero.AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(addItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(addItem.GetAttrData);

                }
                catch (Exception e)
                {

                }
                //刷新属性面板
               
				Hero.MyHero.RefreshMainFrameAttr();


 	

            }
            else
            {
                // AddItemToPack's return value decides whether any feedback runs. The tip shows
                // the added amount from key 3, not the stack total.
                bool bShowTips = InvGameItem.AddItemToPack(addItem);

                if (bShowTips)
                {
                    string colorName = Localization.instance.Get(addItem.baseItem.name);
                    string[] args = new string[2] { "[" + addItem.ItemColorHex + "]" + colorName + "[-]", addcount.ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);

                    // The got-item callback fires only for heroes at level 20 or below, and only
                    // for base type 1 items that TestToEquip accepts.
                    if (Hero.MyHero.Level <= 20 && ((int)addItem.baseItem.type == 1 && Hero.MyHero.TestToEquip(addItem, false)) && this.OnGotItem != null)
                    {
                        this.OnGotItem(addItem);
                    }
                    HotchpotchManager.MyHotchpotchManager.Refresh();

                    IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_TRAIN_FRAME);
                    // The pet feeding view is refreshed only when that frame exists, is active and
                    // its pet area is shown. The same check repeats in the update paths below.
                    if (PetFeedingFrame.myPetFeedingFrame != null && frame != null && frame.bActive && PetFeedingFrame.myPetFeedingFrame.petParentPosition.gameObject.activeSelf)
                    {
                        PetFeedingFrame.myPetFeedingFrame.UpdatePetInfos();
                    }

                }

            }
        }
        else
        {
            // Any other operate type updates an existing item and requires a config entry for its
            // id.
            if (!itemconfig.dic.ContainsKey(itemID))
                return;
            itemconfig cfg = itemconfig.dic[itemID];


            InvGameItem targetItem = null;

			 
            // Config type 3 items are looked up among unequipped seals first, then among equipped
            // ones. bIsEquip records that the second lookup was used.
            if ((int)cfg.type == 3)//装备刷新属性
            {

                targetItem = RefreshManager.MyRefreshManager.GetSealItemByUID(uID);



                bool bIsEquip = false;


                if (targetItem == null)
                {
                    targetItem = RefreshManager.MyRefreshManager.GetEquipedSealItemByGUID(uID);
                    bIsEquip = true;
                }

                if (null == targetItem)
                    return;


                // iNum records a slot change (1 for unequip, 2 for equip, 0 for none) and selects
                // the delegate handling below.
                byte iNum = 0;


                if (bIsEquip)//卸下，装上
                {
                    // An equipped seal that arrives with EquipSlot -1 is unequipped: its slot
                    // (cfg.EQslot, 1-based) is cleared and the seal goes back to the pack.
                    if (EquipSlot == -1)
                    {
                        RefreshManager.MyRefreshManager.equippedSeals[cfg.EQslot - 1] = null;
                        InvGameItem.AddItemToPack(targetItem);

                        iNum = 1;
                    }
                }
                else
                {
                    // A pack seal with count 0 is deleted, and the method returns with no further
                    // events.
                    if (itemNumber == 0)
                    {
                        RefreshManager.MyRefreshManager.m_HeroSealPack.DeleteItemByUID(uID);


                        return;
                    }
                    else if (EquipSlot != -1)
                    {
                        RefreshManager.MyRefreshManager.m_HeroSealPack.DeleteItemByUID(uID);

                        // Equipping uses the config's EQslot, not the message's EquipSlot value.
                        RefreshManager.MyRefreshManager.equippedSeals[cfg.EQslot - 1] = targetItem;

                        iNum = 2;
                    }
                }


                // The gain tip shows only an increase: a stored count of 3 and a new count of 5
                // shows "2". Decreases show nothing.
                if (targetItem.m_ItemNum < itemNumber)   
                {
                    string colorName = Localization.instance.Get(targetItem.baseItem.name);
                    string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", (itemNumber - targetItem.m_ItemNum).ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);
                }

                targetItem.m_ItemNum = itemNumber;
                UpdateItemProperty(targetItem, ht);


                // A seal that stays equipped has its delegates removed and re-added, so the
                // refreshed item is attached once, not twice.
                if (bIsEquip && EquipSlot != -1)
                {
                    Hero.MyHero.AttrData.onBaseAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetAttrData);


                    Hero.MyHero.AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(targetItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(targetItem.GetAttrData);
					
					Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                }

                if (iNum == 1)
                {
                    Hero.MyHero.AttrData.onBaseAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetAttrData);
					
					Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                }
                else if (iNum == 2)
                {
                    // Removing before adding keeps a single subscription even if the item was
                    // already attached.
                    Hero.MyHero.AttrData.onBaseAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback -= new HeroAttrData.GetAttrValue(targetItem.GetAttrData);

                    Hero.MyHero.AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(targetItem.GetBaseAttrData);
                    Hero.MyHero.AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(targetItem.GetAttrData);
					
					Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                }

                //替换刷新界面
                if (RefreshManager.MyRefreshManager.OnFuwenReplace != null)
                {
                    RefreshManager.MyRefreshManager.OnFuwenReplace();
                }
				
				Game.Instance.AddNewEvent(GameETypes.RefreshSeal_OnAttrBack, new object[] { targetItem });

            }
            else
            {
                // Other items are searched in the backpack, then the feather pack, then the
                // equipment. bNull becomes true only when the equipment lookup is reached, so past
                // the null check it marks an equipped item.
                bool bNull = false;
                targetItem = Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(uID);

                if (targetItem == null)
                {
                    targetItem = WingManager.MyWingManager.m_HeroFeatherPack.GetPackItemByGuid(uID);


                    if (targetItem == null)
                    {
                        bNull = true;
                        targetItem = Hero.MyHero.myRoleData.GetEquipByGuid(uID);
                    }
                }

                if (null == targetItem)
                    return;

                // Count 0 deletes the item: base type 15 from the feather pack, every other type
                // from the backpack.
                if (itemNumber == 0)
                {
                    if ((int)targetItem.baseItem.type == 15)
                        WingManager.MyWingManager.m_HeroFeatherPack.DeleteItemByUID(uID);
                    else
                        Hero.MyHero.HeroBackpack.DeleteItemByUID(uID);

                    IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_TRAIN_FRAME);
                    if (PetFeedingFrame.myPetFeedingFrame != null && frame != null && frame.bActive && PetFeedingFrame.myPetFeedingFrame.petParentPosition.gameObject.activeSelf)
                    {
                        PetFeedingFrame.myPetFeedingFrame.UpdatePetInfos();
                    }
                    return;
                }

                if (targetItem.m_ItemNum < itemNumber)
                {
                    string colorName = Localization.instance.Get(targetItem.baseItem.name);
                    string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", (itemNumber - targetItem.m_ItemNum).ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);
                }
                targetItem.m_ItemNum = itemNumber;
                UpdateItemProperty(targetItem, ht);
                IFrame petframe = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_TRAIN_FRAME);
                if (PetFeedingFrame.myPetFeedingFrame != null && petframe != null && petframe.bActive && PetFeedingFrame.myPetFeedingFrame.petParentPosition.gameObject.activeSelf)
                {
                    PetFeedingFrame.myPetFeedingFrame.UpdatePetInfos();
                }

                // Updates to equipped items also raise the socket and main-attribute refresh
                // events.
                if (bNull)
                {
                    Game.Instance.AddNewEvent(GameETypes.UI_INSERTGEM);
                    Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                }

            }
        }

        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }

       

        // onBagChanged fires only on paths that reach the end of the method.
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
    }

    /// <summary>
    /// Queues the table as the only argument of update_soulstone_event. Unlike UpdateItem_Event, it
    /// does not touch onShaLou.
    /// </summary>
    public void UpdateSoulStones_event(Hashtable ht)
    {
        if (ht == null)
            return;


        object[] param = new object[1];
        param[0] = ht;
        Game.Instance.AddNewEvent(GameETypes.update_soulstone_event, param);
    }

    /// <summary>
    /// Key 6 holds a nested table with byte keys 1–3: equip slot, experience and level. Here the
    /// slot is a 0-based index from 0 to 11, with -1 meaning none.
    /// </summary>
    public void UpdateSoulStones(Hashtable ht)
    {
        if (null == ht)
            return;


        byte operateType = (byte)ht[(byte)1];
        int uID = (int)ht[(byte)2];
        int itemId = (int)ht[(byte)5];
        int itemNumber = (int)ht[(byte)4];
        Hashtable properties = (Hashtable)ht[(byte)6];
        int equipSlot = (int)properties[(byte)1];
        int Exp = (int)properties[(byte)2];
        int level = (int)properties[(byte)3];

        if (operateType == 2)
        {
            // New soul stones are created at upgrade level 0 and always hold a count of 1. An item
            // without a soul stone part is dropped without a log after creation.
            InvGameItem targetItem = InvGameItem.NetCreateNewItem(itemId, uID, 0);
            if (targetItem == null)
            {
                UTools.__LogError(" itemerror= " + itemId.ToString() + " UID=" + uID.ToString());
                return;
            }
            targetItem.m_ItemNum = 1;

            if (targetItem.mSoulStone == null)
            {
                return;
            }
            // The soul attribute comes from SoulStoneAttr.dic, keyed by the base item's uid.
            targetItem.mSoulStone.m_SoulAttr = SoulStoneAttr.dic[targetItem.baseItem.uid];
            targetItem.mSoulStone.m_nExp = Exp;
            targetItem.mSoulStone.m_nLevel = level;
            Hero.MyHero.HeroSoulPack.AddItem(targetItem);

            string soulName = Localization.instance.Get(targetItem.baseItem.name);
            string[] args = new string[1] { "[" + targetItem.ItemColorHex + "]" + soulName + "[-]" };
            UIFontEffectManager.AddFontEffect("GetSoul", args, true, 0.8f, 0.5f, 0f, 0.2f);
        }
        else
        {
            // An existing stone is looked up in the soul pack first, then among equipped stones.
            InvGameItem targetItem = Hero.MyHero.GetSoulPackItemByUID(uID);

            // 如果在背包里面找到
            if (targetItem != null)
            {
                if (itemNumber == 0)
                {
                    Hero.MyHero.HeroSoulPack.DeleteItemByUID(uID);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(false);
                    }
                    return;
                }
                targetItem.mSoulStone.m_nExp = Exp;
                targetItem.mSoulStone.m_nLevel = level;

                // Equipping hands the stone to HandleEquipStones at the sent slot, then removes it
                // from the pack.
                if (equipSlot != -1)//上装备
                {
                    SoulManager.MySoulManager.HandleEquipStones(equipSlot, targetItem);

                    Hero.MyHero.HeroSoulPack.DeleteItemByUID(targetItem.ItemUID);
                }
            }
            else
            {
                int stoneIndex = -1;
                // The lookup fills stoneIndex with the stone's equipped position, and the code
                // below uses that index instead of the message slot.
                targetItem = SoulManager.MySoulManager.GetEquipedSoulByGuid(uID, ref stoneIndex);

                if (targetItem != null)
                {
                    if (equipSlot == -1)//卸装备
                    {

                        InvGameItem Item = null;

                        // Unequipping clears the position through HandleEquipStones with null,
                        // then puts the stone back into the soul pack.
                        if (stoneIndex != -1)
                        {
                            Item = Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex];

                            SoulManager.MySoulManager.HandleEquipStones(stoneIndex, null);
                        }

                        Hero.MyHero.HeroSoulPack.AddItem(Item);
                    }
                    else if (equipSlot >= 0 && equipSlot < 12)
                    {
                        // The gain is computed before the old experience is overwritten: old 120
                        // and new 150 shows "30", and there is no tip when experience does not
                        // rise. Slot values other than -1 and 0–11 change nothing.
                        int currentExp = Exp - Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex].mSoulStone.m_nExp;
                        Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex].mSoulStone.m_nExp = Exp;
                        Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex].mSoulStone.m_nLevel = level;

                        if (currentExp > 0)
                        {
                            string soulName = Localization.instance.Get(Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex].baseItem.name);
                            string[] args = new string[2] { "[" + Hero.MyHero.myRoleData.EquippedSoulStones[stoneIndex].ItemColorHex + "]" + soulName + "[-]", currentExp.ToString() };
                            UIFontEffectManager.AddFontEffect("UpSoulStoneTip", args);
                        }

						
						Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
                    }
                }
            }
        }

        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
    }

    /// <summary>
    /// Processes the feather message directly instead of queuing it. Operate type 2 creates and
    /// adds a new item; type 1 updates, creates or deletes one in the feather pack.
    /// </summary>
    public void UpdateFeather_event(Hashtable ht)
    {
        if (ht == null)
            return;

        byte operateType = (byte)ht[(byte)1];
        int uID = (int)ht[(byte)2];
        int itemId = (int)ht[(byte)5];
        int itemNumber = (int)ht[(byte)4];

        if (operateType == 2)
        {
            InvGameItem targetItem = InvGameItem.NetCreateNewItem(itemId, uID, 0);
            if (targetItem == null)
            {
                UTools.__LogError(" itemerror= " + itemId.ToString() + " UID=" + uID.ToString());
                return;
            }
            targetItem.m_ItemNum = itemNumber;
            // The UID is set explicitly after creation, before the item goes into a pack.
            targetItem.ItemUID = uID;
  

            InvGameItem.AddItemToPack(targetItem);

            string colorName = Localization.instance.Get(targetItem.baseItem.name);
            string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", targetItem.m_ItemNum.ToString() };
            UIFontEffectManager.AddFontEffect("GetItem", args);
        }
        else if (operateType == 1)
        {
            InvGameItem targetItem = WingManager.MyWingManager.m_HeroFeatherPack.GetPackItemByGuid(uID);

            if (targetItem == null)
            {
                // A missing feather is created and added, with itemNumber added to whatever count
                // creation set. The method then returns after onUpdateWing, skipping onBagChanged
                // and the combine event.
                targetItem = InvGameItem.NetCreateNewItem(itemId, uID, 0);
                if (targetItem == null)
                {
                    UTools.__LogError(" itemerror= " + itemId.ToString() + " UID=" + uID.ToString());
                    return;
                }
                targetItem.m_ItemNum += itemNumber;
                targetItem.ItemUID = uID;
                string colorName = Localization.instance.Get(targetItem.baseItem.name);
                string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", targetItem.m_ItemNum.ToString() };
                UIFontEffectManager.AddFontEffect("GetItem", args);
                InvGameItem.AddItemToPack(targetItem);
                if (WingManager.MyWingManager.onUpdateWing != null)
                    WingManager.MyWingManager.onUpdateWing();
                return;

            }
            else
            {
                // Count 0 deletes the feather and returns without notifications.
                if (itemNumber == 0)
                {
                    WingManager.MyWingManager.m_HeroFeatherPack.DeleteItemByUID(uID);
                    return;
                }

                // outColor first holds the old count and then the difference, so a change from 4
                // to 7 shows "3".
                int outColor = targetItem.m_ItemNum;
                targetItem.m_ItemNum = itemNumber;

                outColor = itemNumber - outColor;
                if (outColor > 0)
                {
                    string colorName = Localization.instance.Get(targetItem.baseItem.name);
                    string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", outColor.ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);
                }



            }
        }
        // Reached by operate type 2, by a nonzero update of an existing feather, and by any other
        // operate type.
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
		Game.Instance.AddNewEvent(GameETypes.SocketGem_OnCombine);
    }

    public void UpdateGems_event(Hashtable ht)
    {
        if (ht == null)
            return;

        object[] param = new object[1];
        param[0] = ht;

        Game.Instance.AddNewEvent(GameETypes.update_gem_event, param);
    }

    /// <summary>
    /// Works like the feather handler, but updates go through the backpack. A gem missing on update
    /// is added without a tip and returns before the closing notifications.
    /// </summary>
    public void UpdateGems(Hashtable ht)
    {
        if (null == ht)
            return;


        byte operateType = (byte)ht[(byte)1];
        int uID = (int)ht[(byte)2];
        int itemId = (int)ht[(byte)5];
        int itemNumber = (int)ht[(byte)4];
        if (operateType == 2)
        {
            InvGameItem targetItem = InvGameItem.NetCreateNewItem(itemId, uID, 0);
            if (targetItem == null)
            {
                return;
            }
            targetItem.m_ItemNum = itemNumber;

            string colorName = Localization.instance.Get(targetItem.baseItem.name);
            string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", targetItem.m_ItemNum.ToString() };
            UIFontEffectManager.AddFontEffect("GetItem", args);

            InvGameItem.AddItemToPack(targetItem);
        }
        else if (operateType == 1)
        {
            InvGameItem targetItem = Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(uID);

            if (targetItem == null)
            {
                targetItem = InvGameItem.NetCreateNewItem(itemId, uID, 0);
                if (targetItem == null)
                {
                    return;
                }
                targetItem.m_ItemNum = itemNumber;

                InvGameItem.AddItemToPack(targetItem);
                return;

            }
            else
            {
                if (itemNumber == 0)
                {
                    Hero.MyHero.HeroBackpack.DeleteItemByUID(uID);
                    return;
                }

                int outColor = targetItem.m_ItemNum;
                targetItem.m_ItemNum = itemNumber;

                outColor = itemNumber - outColor;
                if (outColor > 0)
                {
                    string colorName = Localization.instance.Get(targetItem.baseItem.name);
                    string[] args = new string[2] { "[" + targetItem.ItemColorHex + "]" + colorName + "[-]", outColor.ToString() };
                    UIFontEffectManager.AddFontEffect("GetItem", args);
                }

            }
        }

        // The closing notifications run after an add or a nonzero update and report both gem and
        // gold attribute changes.
        if (SocketGemManager.MySocketGemManager.onConvertSuccess != null)
            SocketGemManager.MySocketGemManager.onConvertSuccess();

        if (Hero.onAttrDataChanged != null)
        {
            Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GEM);
            Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
        }

		
		Game.Instance.AddNewEvent(GameETypes.SocketGem_OnCombine);
    }




    /// <summary>
    /// Key 1 selects the error kind and key 2 an id. Only kind 1 shows a tip, but onShaLou is
    /// cleared for any non-null message.
    /// </summary>
    public void ShowTipsFromNet(Hashtable ht)
    {

        if (null == ht)
            return;


        byte errorType = (byte)ht[(byte)1];
        int ID = (int)ht[(byte)2];


        if (errorType == 1)
        {
            string[] args = new string[1] { ID.ToString() };
            UIFontEffectManager.AddFontEffect("CatchFailed", args, true, 0.8f, 0.5f, 0f, 0.2f);
        }

        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }

    }

    /// <summary>
    /// Builds a chatInfor from keys 1 (channel) and 3 (content) plus optional keys 6, 7 and 2, then
    /// passes it to ShowChat.
    /// </summary>
    public void ShowChatMessage(Hashtable ht)
    {
        if (null == ht)
            return;
        chatInfor m_chatInfo = new chatInfor();

        m_chatInfo.channel = (byte)ht[(byte)1];
        m_chatInfo.content = (string)ht[(byte)3];


        // When key 8 names a sender on the blocked list, the message is dropped before any marquee
        // or chat display.
        if (ht.ContainsKey((byte)8))
        {
            long currentTargetId = (long)ht[(byte)8];
            bool bIsBad = RelationshipManager.MyRelationshipManager.IsBadGuyByID(currentTargetId);
            if (bIsBad)
            {
                return;
            }
        }

        string exInfor = string.Empty;
        if (ht.ContainsKey((byte)6))
        {
            exInfor = (string)ht[(byte)6];
        }

        string exInfor2 = string.Empty;
        if (ht.ContainsKey((byte)7))
        {
            exInfor2 = (string)ht[(byte)7];
        }

        string targetName = string.Empty;
        if (ht.ContainsKey((byte)2))
        {
            targetName = (string)ht[(byte)2];
            UTools.__LogInfo("targetname =" + targetName);
        }

        // Key 5 also sends the content to a looping marquee: flag 1 shows it as is, and flag 2
        // wraps it in a color tag. The chat entry is still shown afterwards.
        if (ht.ContainsKey((byte)5))
        {
            byte tipFlag = (byte)ht[(byte)5];
            if (tipFlag == 1)
            {
                OnMaquee(MarqueeType.RIGHT_LEFT_LOOP, 1, m_chatInfo.content, 0);
            }
            else if (tipFlag == 2)
            {
                string marqueeStr = "[" + "FFFF00" + "]" + m_chatInfo.content + "[-]";//使用黄色打出消息
                OnMaquee(MarqueeType.RIGHT_LEFT_LOOP, 1, marqueeStr, 0);
            }
        }

        m_chatInfo.exInfor = exInfor;
        m_chatInfo.exInfor2 = exInfor2;
        m_chatInfo.target = targetName;

        ShowChat(m_chatInfo);
    }
}
