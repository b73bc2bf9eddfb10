/*
 * Holds the local hero's wing upgrade and feather equipment state in a singleton that is created
 * on first use through MyWingManager. Most values are read live from Hero.MyHero.myRoleData and
 * from the WingConfig table, which is keyed by wing item ID, with m_nWingID as the current wing.
 * When m_nWingID is 0 or less, cost and material queries use the role's first wing from
 * m_FirstWingID instead. Requests are checked locally first, and failures are shown as UI font
 * effects. Requests that pass go out through NetLogic.Instance.WingOperate, with operation 0 to
 * open, 1 to upgrade and 2 to place or remove a feather. Equip updates the local slot array and
 * the hero's attribute callbacks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class WingManager
{
    private static WingManager mInstance;

    public event VoidDeleage onRefreshDummy;

    /// <summary>
    /// Starting wing item IDs indexed by RoleType - 1, used whenever the hero has no wing yet; for
    /// example RoleType 2 picks 371100, so RoleType must be 1 to 3.
    /// </summary>
    private int[] m_FirstWingID = new int[] { 370100, 371100, 372100 };

    public WingManager()
    {
        Init();
    }

    #region 单体
    /// <summary>
    /// Creates the instance on first access, so this property never returns null.
    /// </summary>
    public static WingManager MyWingManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new WingManager();
        }
    }
    #endregion

    public int curluckyVal;
    public byte isdouble;
    /// <summary>
    /// Bit mask of selected extra items. Bit i selects extra item i in OtherItemChance and material
    /// index i + 1 in m_bIsCanUpgrade. Only the low 8 bits are sent in ApplyUpgradeWing because of
    /// the byte cast.
    /// </summary>
    public int m_nOtherItem; //想要提高概率的道具
    public bool m_bShow = true;

    #region 外部调用

    public delegate void voidDelgate();
    public delegate void boolDelgate(bool success);
    public delegate void VoidDeleage();
    public voidDelgate onOpenUI;//主界面 打开时调用
    public voidDelgate onUpdateWing;
    public voidDelgate OnFeatherReplace;
    public boolDelgate onWingReturn;

    #endregion

    private bool m_bIsShowWing = false;//是否显示翅膀

    /// <summary>
    /// Reads 0 when there is no role data. The setter needs role data: it writes the ID, rebuilds
    /// the hero model, then raises onUpdateWing, so listeners already see the new ID.
    /// </summary>
    public int m_nWingID
    {
        get
        {
            if (Hero.MyHero.myRoleData != null)
            {
                return Hero.MyHero.myRoleData.WingID;
            }
            return 0;
        }
        set
        {
            Hero.MyHero.myRoleData.WingID = value;
            Hero.MyHero.RefreshPlayerModel();
            if (MyWingManager.onUpdateWing != null)
                MyWingManager.onUpdateWing();
        }
    }

    public bool IsShowWing
    {
        get
        {
            // Only a stored value of 1 counts as shown, and a missing key defaults to 1, so wings
            // are shown unless 0 or another value was saved.
            int nIsShow = PlayerPrefs.GetInt("IsShowWing", 1);//默认为1
            if (nIsShow == 1)
                return true;
            else
                return false;
        }
        set
        {
            m_bIsShowWing = value;
        }
    }

    /// <summary>
    /// Upgrade level of the current wing, or 0 when the ID has no WingConfig row (including no
    /// wing); GetWingLevel does the same for any ID.
    /// </summary>
    public int WingLevel
    {
        get
        {
            if (WingConfig.dic.ContainsKey(m_nWingID))
            {
                return WingConfig.dic[m_nWingID].nUpgradeLevel;
            }
            return 0;
        }
    }

    public int GetWingLevel(int nWingID)
    {
        if (WingConfig.dic.ContainsKey(nWingID))
        {
            return WingConfig.dic[nWingID].nUpgradeLevel;
        }
        return 0;
    }

    public string WingName
    {
        get
        {
            if (WingConfig.dic.ContainsKey(m_nWingID))
            {
                return itemconfig.dic[m_nWingID].name;
            }
            return null;
        }
    }

    public int WingChance
    {
        get
        {
            if (WingConfig.dic.ContainsKey(m_nWingID))
            {
                int nPlusPercent = 0;
                // If several PlusRate activities with subtype 1 are running, the last one in the
                // list sets the bonus; bonuses are not added together.
                foreach (SingleActivity Act in ActivityManager.MyActivityManager.m_Activities)
                {
                    if (ActivityConfig.dic.ContainsKey(Act.m_nID))
                    {
                        if (ActivityConfig.dic[Act.m_nID].nType == (int)ActivityType.PlusRate
                            && ActivityConfig.dic[Act.m_nID].nSubType == 1)
                        {
                            nPlusPercent = ActivityConfig.dic[Act.m_nID].nParam[0];
                        }
                    }
                }
                // Capped at 100: a shown chance of 80 plus a bonus of 30 gives 110, which is
                // returned as 100.
                return (int)WingConfig.dic[m_nWingID].nUpgradeChanceShow + nPlusPercent > 100
                    ? 100 :
                    (int)WingConfig.dic[m_nWingID].nUpgradeChanceShow + nPlusPercent;
            }
            return 0;
        }
    }

    public int WingCostGold
    {
        get
        {
            if (WingConfig.dic.ContainsKey(m_nWingID))
            {
                return WingConfig.dic[m_nWingID].nUpgradeGold;
            }
            return 0;
        }
    }

    /// <summary>
    /// True once the hero's level reaches the configured wing open level; false without role data.
    /// </summary>
    public bool m_bIsOpen
    {
        get
        {
            if (Hero.MyHero.myRoleData != null)
            {
                return (Hero.MyHero.myRoleData.Level >= (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WingOpenLv));
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the item the current wing upgrades into, with its next-level attributes attached,
    /// and writes that wing's upgrade level to lv. With no wing yet it returns the role's first
    /// wing and lv stays 0. It returns null without role data, for an unknown current ID, or when
    /// nNextItem is not positive (the top wing).
    /// </summary>
    public InvGameItem WingNextLv(ref int lv)
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return null;
        }
        int itemID = 0;

        lv = 0;
        InvGameItem item = null;
        if (m_nWingID <= 0)
        {
            itemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType - 1];
            item = InvGameItem.createNewItem(itemID, 1);
            item.m_ExAttr = WingNextAttr();
        }
        else if (WingConfig.dic.ContainsKey(m_nWingID))
        {
            itemID = (int)WingConfig.dic[m_nWingID].nNextItem;
            if (itemID > 0)
            {
                lv = WingConfig.dic[itemID].nUpgradeLevel;
                item = InvGameItem.createNewItem(itemID, 1);
                item.m_ExAttr = WingNextAttr();
            }          
        }
        return item;
    }

    /// <summary>
    /// Pairs AttrType[i] with AttrNum[i] for the current wing. The count comes from AttrNum, so
    /// AttrType needs at least as many entries. An unknown ID gives an empty list, never null.
    /// </summary>
    public List<ExtraAttr> WingAttr()
    {
        List<ExtraAttr> extraAttrList = new List<ExtraAttr>();
        if (WingConfig.dic.ContainsKey(m_nWingID))
        {
            for (int i = 0; i < WingConfig.dic[m_nWingID].AttrNum.Length; i++)
            {
                ExtraAttr extraAttr = new ExtraAttr();
                int type = WingConfig.dic[m_nWingID].AttrType[i];
                extraAttr.m_Index = (ItemAddAttr)type;
                extraAttr.m_Attr = WingConfig.dic[m_nWingID].AttrNum[i];
                extraAttrList.Add(extraAttr);
            }
        }
        return extraAttrList;
    }

    /// <summary>
    /// Same pairing as WingAttr() but for any wing ID passed in.
    /// </summary>
    public List<ExtraAttr> WingAttr(int id)
    {
        List<ExtraAttr> extraAttrList = new List<ExtraAttr>();
        if (WingConfig.dic.ContainsKey(id))
        {
            for (int i = 0; i < WingConfig.dic[id].AttrNum.Length; i++)
            {
                ExtraAttr extraAttr = new ExtraAttr();
                int type = WingConfig.dic[id].AttrType[i];
                extraAttr.m_Index = (ItemAddAttr)type;
                extraAttr.m_Attr = WingConfig.dic[id].AttrNum[i];
                extraAttrList.Add(extraAttr);
            }
        }
        return extraAttrList;
    }

    /// <summary>
    /// Attributes of the wing the hero would get next: the role's first wing when none is worn
    /// (this needs role data), otherwise nNextItem. At the top wing, nNextItem of -1 has no config
    /// row, so the list is empty.
    /// </summary>
    public List<ExtraAttr> WingNextAttr()
    {
        int nWingItemID = 0;
        if (m_nWingID <= 0)
        {
            nWingItemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType - 1];
        }
        else if (WingConfig.dic.ContainsKey(m_nWingID))
        {
            nWingItemID = (int)WingConfig.dic[m_nWingID].nNextItem;
        }
        List<ExtraAttr> extraAttrList = new List<ExtraAttr>();
        if (WingConfig.dic.ContainsKey(nWingItemID))
        {
            int id = nWingItemID;
            if (WingConfig.dic.ContainsKey(id))
            {
                for (int i = 0; i < WingConfig.dic[id].AttrNum.Length; i++)
                {
                    ExtraAttr extraAttr = new ExtraAttr();
                    int type = WingConfig.dic[id].AttrType[i];
                    extraAttr.m_Index = (ItemAddAttr)type;
                    extraAttr.m_Attr = WingConfig.dic[id].AttrNum[i];
                    extraAttrList.Add(extraAttr);
                }
            }
        }
        return extraAttrList;
    }

    /// <summary>
    /// Material slot count. Index 0 is the wing's own upgrade item, and each Num entry of
    /// GameDefine entry 33 adds one extra item, so 3 entries give 4 slots.
    /// </summary>
    public int WingNeedItemCount
    {
        get
        {
            return GameDefine.dic[33].Num.Length + 1;
        }
    }

    /// <summary>
    /// Index 0 gives the row's UpgradeItem, and index n of 1 or more gives extra item n - 1 from
    /// GameDefine_WingsItem. The row is the current wing, or the role's first wing when none is
    /// worn. Returns null for an unknown row or missing role data.
    /// </summary>
    public InvGameItem WingNeedItem(int index)
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return null;
        }
        int itemID = 0;
        if (m_nWingID <= 0)
        {
            itemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType - 1];
        }
        else
        {
            itemID = m_nWingID;
        }
        InvGameItem item = null;
        if (WingConfig.dic.ContainsKey(itemID))
        {
            if (index == 0)
            {
                item = InvGameItem.createNewItem(WingConfig.dic[itemID].UpgradeItem, 1);
            }
            else
            {
                item = InvGameItem.createNewItem((int)SceneDefine.instance.DefineCoefficients(
                    GameDefineNum.GameDefine_WingsItem, index-1), 1);
            }
        }
        return item;
    }

    /// <summary>
    /// Store ID for buying the material at this index, taken from UpgradeItemBuyID of the same row
    /// WingNeedItem uses; -1 for an unknown row.
    /// </summary>
    public int WingNeedItemStoreID(int index)
    {
        int itemID = 0;
        if (m_nWingID <= 0)
        {
            itemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType - 1];
        }
        else
        {
            itemID = m_nWingID;
        }
        int nStoreID = -1;
        if (WingConfig.dic.ContainsKey(itemID))
        {
            nStoreID = WingConfig.dic[itemID].UpgradeItemBuyID[index];
        }
        return nStoreID;
    }

    /// <summary>
    /// Required count: index 0 uses UpgradeItemNum, index 1 uses nOtherItemNum and any higher index
    /// needs 1. Returns 0 for an unknown row or missing role data.
    /// </summary>
    public int WingNeedItemNum(int index)
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return 0;
        }
        int itemID = 0;
        if(m_nWingID <= 0)
        {
            itemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType-1];
        }
        else
        {
            itemID = m_nWingID;
        }
        int num = 0;
        if(WingConfig.dic.ContainsKey(itemID))
        {
            if(index == 0)
            {
                num = WingConfig.dic[itemID].UpgradeItemNum;
            }
            else if (index == 1)
            {
                num = WingConfig.dic[itemID].nOtherItemNum;
            }
            else
            {
                num = 1;
            }
            
        }
        return num;
    }

    /// <summary>
    /// Owned count of the material: index 0 is counted in the feather pack and any other index in
    /// the main backpack, with the item type picked the same way as in WingNeedItem.
    /// </summary>
    public int WingNeedItemNumInPack(int index)
    {
        if(Hero.MyHero.myRoleData == null)
        {
            return 0;
        }
        int itemID = 0;
        if (m_nWingID <= 0)
        {
            itemID = m_FirstWingID[Hero.MyHero.myRoleData.RoleType - 1];
        }
        else
        {
            itemID = m_nWingID;
        }
        if(WingConfig.dic.ContainsKey(itemID))
        {
            int itemType = -1;
            if (index == 0)
            {
                itemType = WingConfig.dic[itemID].UpgradeItem;
                return m_HeroFeatherPack.CountItemNum(itemType);
            }
            else
            {
                itemType = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WingsItem, index-1);
                return Hero.MyHero.HeroBackpack.CountItemNum(itemType);
            }
        }
        return 0;
    }
    /// <summary>
    /// Sums the EffectTime of each extra item whose bit is set in m_nOtherItem; with a mask of 5
    /// (binary 101), items 0 and 2 are added. Items missing from itemconfig add nothing.
    /// </summary>
    public int OtherItemChance
    {
        get
        {
            int nOtherChance = 0;
            for (int i = 0; i < WingNeedItemCount; i++)
            {
                if(((m_nOtherItem >> i)&1) == 1)
                {
                    int itemType = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WingsItem, i);
                    if (itemconfig.dic.ContainsKey(itemType))
                    {
                        nOtherChance += (int)itemconfig.dic[itemType].EffectTime;
                    }
                }
            }
            return nOtherChance;
        }
    }


    /// <summary>
    /// Adds up every attribute of the current wing with the given index, so duplicate entries
    /// stack; 0 if none match.
    /// </summary>
    public int GetAttrData(ItemAddAttr nIndex)
    {
        int nAttrVal = 0;
        List<ExtraAttr> listExtraAttr = WingAttr();
        if (listExtraAttr != null)
        {
            foreach (ExtraAttr ex in listExtraAttr)
            {
                if (ex.m_Index == nIndex)
                {
                    nAttrVal += ex.m_Attr;
                }
            }
        }
        return nAttrVal;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Asks the server for wing UI data with operation 0; nothing is sent while the network check
    /// fails.
    /// </summary>
    public void ApplyOpenWingUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.WingOperate(0, 0, -1);
        }
    }

    /// <summary>
    /// Checks gold, then the top level, then materials, and stops at the first failure. Reading the
    /// property shows that failure's message as a side effect. Material 0 is always checked;
    /// material i above 0 only when bit i - 1 of m_nOtherItem is set.
    /// </summary>
    public bool m_bIsCanUpgrade
    {
        get
        {
            if (Hero.MyHero.Gold < WingCostGold)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughMoney");
                return false;
            }

            if (WingConfig.dic.ContainsKey(m_nWingID)
                && WingConfig.dic[m_nWingID].nNextItem == -1)
            {
                UIFontEffectManager.AddFontEffect("MAXWING");
                return false;
            }

            for(int i =0; i < WingNeedItemCount; i++)
            {
                if(i == 0)
                {
                    if (WingNeedItemNum(i) > WingNeedItemNumInPack(i))
                    {
                        InvGameItem item = WingNeedItem(i);
                        UIFontEffectManager.AddFontEffect("NotEnoughMaterial", new string[] { "[" + item.ItemColorHex + "]" + Localization.instance.Get(item.name) + "[-]" });
                        return false;
                    }
                }
                else if (i != 0 && ((m_nOtherItem >> (i - 1) & 1) == 1))
                {
                    if (WingNeedItemNum(i) > WingNeedItemNumInPack(i))
                    {
                        InvGameItem item = WingNeedItem(i);
                        UIFontEffectManager.AddFontEffect("NotEnoughMaterial", new string[] { "[" + item.ItemColorHex + "]" + Localization.instance.Get(item.name) + "[-]" });
                        return false;
                    }
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Sends operation 1 with the selected extra-item mask; at the top wing it shows MAXWING and
    /// sends nothing. Gold and material checks live in m_bIsCanUpgrade, not here.
    /// </summary>
    public void ApplyUpgradeWing()
    {
        if(WingConfig.dic.ContainsKey(m_nWingID)
            && WingConfig.dic[m_nWingID].nNextItem == -1)
        {
            UIFontEffectManager.AddFontEffect("MAXWING");
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.WingOperate(1, (byte)m_nOtherItem, -1);
        }
    }
    /// <summary>
    /// Built on first access from the role's feather list and wired to GetFeatherByUID for lookups,
    /// so role data must exist then; later reads return the same pack stored on the hero.
    /// </summary>
    public HeroBasePack m_HeroFeatherPack
    {
        get
        {
            if (Hero.MyHero.HeroFeatherPack == null)
            {
                Hero.MyHero.HeroFeatherPack = new HeroBasePack(
                    4,
                    4,
                    5,
                    Hero.MyHero.myRoleData.m_Feathers);
                Hero.MyHero.HeroFeatherPack.mGetItemByUID += GetFeatherByUID;
            }
            return Hero.MyHero.HeroFeatherPack;
        }
    }

    public List<InvGameItem> m_Feathers
    {
        get
        {
            return Hero.MyHero.myRoleData.m_Feathers;
        }
        set
        {
            Hero.MyHero.myRoleData.m_Feathers = value;
        }
    }
    public InvGameItem[] equippedFeathers
    {
        get
        {
            if (Hero.MyHero.myRoleData != null)
            {
                return Hero.MyHero.myRoleData.EquippedFeathers;
            }
            return null;
        }
    }

    /// <summary>
    /// Linear search of the role's feather list by ItemUID, skipping null entries; null when not
    /// found.
    /// </summary>
    public InvGameItem GetFeatherByUID(int uID)
    {
        foreach (InvGameItem item in Hero.MyHero.myRoleData.m_Feathers)
        {
            if (item == null)
                continue;
            if (item.ItemUID == uID)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Same search over the equipped slot array, which needs role data to be present.
    /// </summary>
    public InvGameItem GetEquipedFeatherByGUID(int uID)
    {
        int length = equippedFeathers.Length;
        foreach (InvGameItem item in equippedFeathers)
        {
            if (item == null)
                continue;
            if (item.ItemUID == uID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Allowed only when the item's equip slot index is below the current wing's socket count;
    /// otherwise it shows WingSlotNotOpen.
    /// </summary>
    public bool TestToEquipFeather(InvGameItem item)
    {
        if (!IsSlotOpen((int)item.baseItem.EQslot))
        {
            UIFontEffectManager.AddFontEffect("WingSlotNotOpen");
            return false;
        }
        return true;
    }
    /// <summary>
    /// With unequip false it requests putting the item into its slot; with true it requests
    /// emptying that slot. After the slot request it fires OnFeatherReplace and returns true even
    /// if that call refused an occupied slot.
    /// </summary>
    public bool Replace(InvGameItem item, bool unequip = true)
    {
        if (!TestToEquipFeather(item))
        {
            return false;
        }

        if (equippedFeathers == null)
        {
            UTools.__LogInfo("InvEquipment Error equippedFeathers == null");
        }

        if (!unequip)
        {
            Replace((int)item.baseItem.EQslot, item, false);
        }
        else
        {
            Replace((int)item.baseItem.EQslot, null, false);
        }

        if (OnFeatherReplace != null)
        {
            OnFeatherReplace();
        }

        return true;
    }

    /// <summary>
    /// Refuses to put an item on an occupied slot, showing EquippedFeather and returning null.
    /// Otherwise it sends operation 2 only when in net mode, connected and not dragging; a null
    /// item sends the slot to clear. The slot array is not changed here. It returns the item that
    /// was in the slot.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item, bool bDrag)
    {
        if (equippedFeathers == null)
        {
            UTools.__LogInfo("InvEquipment Error equippedSouls == null");
        }

        InvGameItem old = equippedFeathers[slot];
        if (old != null && item != null)
        {
            UIFontEffectManager.AddFontEffect("EquippedFeather");
            return null;
        }

        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected && !bDrag)
        {
            if (item == null)
            {
                NetLogic.Instance.WingOperate(2, 0, slot, 0);
            }
            else
            {
                NetLogic.Instance.WingOperate(2, 0, (int)item.baseItem.EQslot, item.ItemUID, true);
            }
        }
        return old;
    }

    /// <summary>
    /// Sets a slot locally and moves the hero's attribute callbacks. The old item's handlers are
    /// removed before the slot is overwritten; otherwise its stats would keep counting. A non -1
    /// unequipSlot overrides the item's slot, and a null item with no unequipSlot clears slot 0.
    /// </summary>
    public void Equip(InvGameItem item, int unequipSlot = -1)
    {
        int slot = 0;
        if (item != null)
        {
            slot = (int)item.baseItem.EQslot;
        }
        if (unequipSlot != -1)
        {
            slot = unequipSlot;
        }
        if (equippedFeathers[slot] != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback -= equippedFeathers[slot].GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback -= equippedFeathers[slot].GetAttrData;
        }
        equippedFeathers[slot] = item;
        if (item != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback += equippedFeathers[slot].GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback += equippedFeathers[slot].GetAttrData;
        }

        // Raises RefreshMainFrameAttr after the change.
        Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
    }
    /// <summary>
    /// Slot indexes below nSocketNum are open: with 3 sockets, 0 to 2 are open and 3 is not. Always
    /// false when the current wing has no config row.
    /// </summary>
    public bool IsSlotOpen(int index)
    {
        if (WingConfig.dic.ContainsKey(m_nWingID))
        {
            int nMax = (int)WingConfig.dic[m_nWingID].nSocketNum;
            if (index <= (nMax - 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when some wing whose nNextItem is the current ID has fewer sockets than the current
    /// wing, meaning the last upgrade opened a slot; for example 2 sockets before and 3 now. It
    /// scans the whole table on each call.
    /// </summary>
    public bool IsNeedSlotOpenTip()
    {
        if (WingConfig.dic.ContainsKey(m_nWingID))
        {
            int nMax = (int)WingConfig.dic[m_nWingID].nSocketNum;
            foreach (int nKey in WingConfig.dic.Keys)
            {
                if ((int)WingConfig.dic[nKey].nNextItem == m_nWingID)
                {
                    int slotNum = (int)WingConfig.dic[nKey].nSocketNum;
                    if (nMax > slotNum)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Localized text keyed FeatherNotOpen plus the index for a closed slot, and null for an open
    /// one.
    /// </summary>
    public string SlotOpenDesc(int index)
    {
        if (!IsSlotOpen(index))
        {
            return Localization.instance.Get("FeatherNotOpen" + index);
        }
        return null;
    }
}
