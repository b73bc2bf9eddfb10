/*
 * Handles equipment attribute refreshing, seal rerolling and slot opening, and equipment
 * disenchanting, through a lazily created singleton that subscribes to game events when it is
 * built. Init wraps four item lists in HeroBasePack views: disenchant candidates, refresh
 * candidates, items queued for disenchanting, and the hero's seal items. Each view gets a
 * lookup-by-UID delegate. Cost methods read coefficients from SceneDefine and check the hero's
 * energy, gold, gems and materials. When connected in net mode, actions send
 * NetLogic.CostMoneyAndOther requests and call onShaLou(true); offline they change hero data
 * directly. Server results come back through OnGameEventHander, which updates EquipToRefresh and
 * fires the UI delegates.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class RefreshManager
{
    /// <summary>
    /// Single instance, created on the first read of MyRefreshManager or on a call to
    /// CreateInstance.
    /// </summary>
    private static RefreshManager mInstance;
    /// <summary>
    /// Backing field for EquipToRefresh; assign through the property so old temp attributes are
    /// cleared and the activation request is sent.
    /// </summary>
    private InvGameItem RefreshEquip;
    /// <summary>
    /// Per-slot open flags read by SealSlotOpened and m_nOpenedSealSlot; this class never allocates
    /// it.
    /// </summary>
    public bool[] SealSlot;
    public InvGameItem sealToRefresh;
    public HeroBasePack m_HeroDisenchantPack;
    public HeroBasePack m_HeroDisenchantTempPack;
    public HeroBasePack m_HeroRefreshPack;
    public HeroBasePack m_HeroSealPack;


    /// <summary>
    /// Fixed seal cost and slot-gem constants; the cost methods below read their values from
    /// SceneDefine coefficients instead.
    /// </summary>
    public const int m_nSealEnergyFirstNum = 20;
    public const int m_nSealMoneyFirstNum = 800;
    public const int m_nSealEnergyNum = 2;
    public const int m_nSealMoneyNum = 300;

    public const int m_nSealOpenSlotNeedGem = 20;
    /// <summary>
    /// Picks the branch in GetSealNeed and is sent as a byte with each networked seal refresh.
    /// </summary>
    public RefreshSealType m_RefreshSealType;
    /// <summary>
    /// Its integer value times two selects the config coefficient pair used in the second
    /// GetRefreshCost overload and in RefreshEquipment's material check.
    /// </summary>
    public RefreshEQType m_RefreshEQType;

    /// <summary>
    /// These three lists are handed to the HeroBasePack instances in Init, so the packs and the UID
    /// lookups read the same list objects.
    /// </summary>
    private List<InvGameItem> mItemsCanDisenchant;
    private List<InvGameItem> mItemsCanRefresh;
    private List<InvGameItem> mItemToDisenchant;

    //自动炼化
    public bool m_bIsAutoRefresh = false;
    /// <summary>
    /// Auto-refresh state saved by RefreshSeal: the slot bit mask and slot reused by
    /// OnRefreshSealBack; -1 means nothing is saved.
    /// </summary>
    private int nAutoIndex = -1;
    private int nAutoSlot = -1;


    //洗练桌锁开启
    public byte RefreshButtonOpen;

    /// <summary>
    /// Init runs before the event subscription, so every pack exists by the time OnGameEventHander
    /// can fire.
    /// </summary>
    public RefreshManager()
    {
        Init();
        // The handler stays subscribed for the instance's lifetime; no code here ever removes it.
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    /// <summary>
    /// MyRefreshManager
    /// </summary>
    public static RefreshManager MyRefreshManager
    {
        get
        {
            // Reading this property creates the instance on first use, so merely reading it
            // subscribes to game events and touches Hero.MyHero.
            CreateInstance();
            return mInstance;
        }
    }

    /// <summary>
    /// CreateInstance
    /// </summary>
    public static void CreateInstance()
    {
        //如果没有实例化过，实例一个
        if (mInstance == null)
        {
            mInstance = new RefreshManager();
        }
    }

    /// <summary>
    /// Needs Hero.MyHero.myRoleData to be set, because the seal pack wraps its SealItems list
    /// directly.
    /// </summary>
    public void Init()
    {
        //初始化洗练装备
        EquipToRefresh = null;
        //初始化洗练符文
        SealToRefresh = null;
        mItemsCanDisenchant = new List<InvGameItem>();
        mItemsCanRefresh = new List<InvGameItem>();
        // The three numbers passed to HeroBasePack are layout parameters whose meaning is defined
        // in HeroBasePack; only MAXSLOT is read here.
        m_HeroDisenchantPack = new HeroBasePack(4,4,6, mItemsCanDisenchant);
        m_HeroDisenchantPack.mGetItemByUID += GetDisenchantItemByUID;

        m_HeroRefreshPack = new HeroBasePack(4,4,5, mItemsCanRefresh);
        m_HeroRefreshPack.mGetItemByUID += GetRefreshItemByUID;

        // ItemsToDisenchant's getter creates mItemToDisenchant if it is missing, so the temp pack
        // always gets a real list that DisenchantItem and TotalPowerAfterDisenchant then read.
        m_HeroDisenchantTempPack = new HeroBasePack(2, 4, 1, ItemsToDisenchant);
        m_HeroDisenchantTempPack.mGetItemByUID += GetReadyToDisenchantItemByUID;

        m_HeroSealPack = new HeroBasePack(4, 4, 2, Hero.MyHero.myRoleData.SealItems);
        m_HeroSealPack.mGetItemByUID += GetSealItemByUID;
    }

    /// <summary>
    /// Reads the unlock level for seal slot nindex from the Seal_OpenLv coefficient row.
    /// </summary>
    public int SealOpenLV(int nindex)
    {
        return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Seal_OpenLv, nindex);
    }

    public bool SealSlotOpened(int index)
    {
        // Indexes past the array's length count as closed rather than throwing.
        if (index < SealSlot.Length)
        {
            return SealSlot[index];
        }
        return false;
    }

    /// <summary>
    /// Counts the true entries of SealSlot; a null array gives 0. For example, {true, false, true}
    /// gives 2.
    /// </summary>
    public int m_nOpenedSealSlot
    {
        get
        {
            int nNum = 0;
            if (SealSlot != null)
            {
                for (int i = 0; i < SealSlot.Length; ++i)
                {
                    if (SealSlot[i])
                    {
                        nNum++;
                    }
                }
            }
            return nNum;
        }
    }


    #region============装备属性洗练界面
    public InvGameItem EquipToRefresh
    {
        get
        {
            return RefreshEquip;
        }
        set
        {
            // Switching to a different piece of equipment discards the pending, unsaved refresh
            // attributes of the old one. Reassigning the same item keeps them.
            if (RefreshEquip != null && RefreshEquip != value)
            {
                if (RefreshEquip.m_TempExAttr.Count > 0)
                {
                    RefreshEquip.m_TempExAttr.Clear();
                }
            }
            RefreshEquip = value;
            if (value != null)
            {
                // Every non-null assignment, including a repeat of the same item, sends an
                // activation request for that item's UID and calls onShaLou(true). Setting null
                // sends nothing.
                NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_ACTIVATE, value.ItemUID);

                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou((bool)true);
                }

            }
           
        }
    }

    /// <summary>
    /// SealToRefresh
    /// </summary>
    public InvGameItem SealToRefresh
    {
        get
        {
            return sealToRefresh;
        }
        set
        {
            sealToRefresh = value;
        }
    }

    /// <summary>
    /// GetUnlockLevel
    /// </summary>
    public int GetUnlockLevel(int nIndex)
    {
        return SealOpenLV(nIndex);
    }
    /// <summary>
    /// GetUnlockSealSlotNum
    /// </summary>
    public int GetUnlockSealSlotNum()
    {
        return m_nOpenedSealSlot;
    }
    #endregion


    #region "dismantle frame"
    /// <summary>
    /// Each of these list properties creates an empty list on first read if the field is null. A
    /// setter can replace a list that a pack built in Init still holds.
    /// </summary>
    public List<InvGameItem> ItemsCanDisenchant
    {
        get
        {
            if (mItemsCanDisenchant == null)
            {
                mItemsCanDisenchant = new List<InvGameItem>();
            }
            return mItemsCanDisenchant;
        }
        set
        {
            mItemsCanDisenchant = value;
        }
    }

    public List<InvGameItem> ItemsCanRefresh
    {
        get
        {
            if (mItemsCanRefresh == null)
            {
                mItemsCanRefresh = new List<InvGameItem>();
            }
            return mItemsCanRefresh;
        }
        set
        {
            mItemsCanRefresh = value;
        }
    }

    public List<InvGameItem> ItemsToDisenchant
    {
        get
        {
            if (mItemToDisenchant == null)
            {
                mItemToDisenchant = new List<InvGameItem>();
            }
            return mItemToDisenchant;
        }
        set
        {
            mItemToDisenchant = value;
        }
    }

    /// <summary>
    /// Linear search by ItemUID that skips null entries and returns null when nothing matches. It
    /// is registered as the disenchant pack's lookup delegate.
    /// </summary>
    public InvGameItem GetDisenchantItemByUID(int uID)
    {
        foreach (InvGameItem item in mItemsCanDisenchant)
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

    public InvGameItem GetReadyToDisenchantItemByUID(int uID)
    {
        foreach (InvGameItem item in mItemToDisenchant)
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

    public InvGameItem GetRefreshItemByUID(int uID)
    {
        foreach (InvGameItem item in mItemsCanRefresh)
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

    public InvGameItem GetSealItemByUID(int uID)
    {
        if (Hero.MyHero.myRoleData == null)
            return null;
        // Caches SealItems.Count in i before looping. It returns null rather than throwing when
        // role data is missing.
        for (int i = Hero.MyHero.myRoleData.SealItems.Count, j = 0; j < i; ++j)
        {
            InvGameItem item = Hero.MyHero.myRoleData.SealItems[j];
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
    /// Searches the hero's equipped seals array. equippedSeals returns null when role data is
    /// missing, and this loop does not guard against that.
    /// </summary>
    public InvGameItem GetEquipedSealItemByGUID(int uID)
    {
        foreach (InvGameItem item in equippedSeals)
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
    /// Exposes the role data's EquippedSeals array itself, so Replace writes straight into hero
    /// state through it.
    /// </summary>
    public InvGameItem[] equippedSeals
    {
        get
        {
            if (Hero.MyHero.myRoleData != null)
            {
                return Hero.MyHero.myRoleData.EquippedSeals;
            }
            return null;
        }
    }

    /// <summary>
    /// Writes go through SetAttrWithTips rather than the field, so energy changes made here go
    /// through the hero's attribute setter.
    /// </summary>
    public int m_Energy
    {
        get { return Hero.MyHero.myRoleData.Energy; }
        set { Hero.MyHero.SetAttrWithTips(Hero.E_ATTR_DATA.ENERGY, value); }
    }

    //分解刷新背包
    public void UpdateDisEnchantItems()
    {

        // Rebuilds the disenchant candidate pack from scratch on each call. It keeps equipment of
        // quality below 4 only.
        if (Hero.MyHero.myRoleData == null)
            return;
        m_HeroDisenchantPack.ClearBag();
        for (int i = 0; i < Hero.MyHero.myRoleData.BackpackItems.Count; i++)
        {
            if (Hero.MyHero.myRoleData.BackpackItems[i].baseItem.type == (int)ItemType.Equipment && (int)Hero.MyHero.myRoleData.BackpackItems[i].baseItem.quality < 4)
            {
                // bHasITems stays true only when mSocket is null or all its entries are null, so
                // equipment with anything socketed is never offered for disenchanting.
                bool bHasITems = true;
               if( Hero.MyHero.myRoleData.BackpackItems[i].mSocket!=null)
                {
                    foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems[i].mSocket)
                    {
                        if (item != null)
                        {
                            bHasITems = false;
                            break;
                        }
                    }
                }
                if (bHasITems)
                {
                    m_HeroDisenchantPack.AddItem(Hero.MyHero.myRoleData.BackpackItems[i]);
                }
            }
        }
    }

    //刷新装备背包
    public void UpdateRefreshItems()
    {
        // Rebuilds the refresh pack from every equipment item in the backpack, with no quality
        // filter. It does not check myRoleData for null.
        m_HeroRefreshPack.ClearBag();
        for (int i = 0; i < Hero.MyHero.myRoleData.BackpackItems.Count; i++)
        {
            if (Hero.MyHero.myRoleData.BackpackItems[i].baseItem.type == (int)ItemType.Equipment)
            {
                m_HeroRefreshPack.AddItem(Hero.MyHero.myRoleData.BackpackItems[i]);
            }
        }
    }

    /// <summary>
    ///装备刷新消耗
    /// </summary>
    public void GetRefreshCost(InvGameItem item, ref int Energy, ref int Money)
    {
        // Rounds the item level down to a multiple of ten with a floor of 10. For example, level
        // 35 becomes 3.5, then 3, then 30; level 5 becomes 0.5, then 1.5, then 1, then 10. Blue at
        // level 35 gives energy 9 and money 450. Qualities not in the switch give 0 for both.
        int intQuality = (int)item.baseItem.quality;
        float intLevel = (int)item.baseItem.itemLevel / 10f;
        if (intLevel < 1)
            intLevel++;
        intLevel = ((int)intLevel)*10;
        float Num = 0;
        float Num1 = 0;
        switch ((Quality)intQuality)
        {
            case Quality.Green:
                Num = intLevel * 0.2f;
                Num1 = intLevel * 10;
                break;
            case Quality.Blue:
                Num = intLevel * 0.3f;
                Num1 = intLevel * 15;
                break;
            case Quality.Violet:
                Num = intLevel * 0.4f;
                Num1 = intLevel * 20;
                break;
            case Quality.Orange:
                Num = intLevel * 0.8f;
                Num1 = intLevel * 40;
                break;
        }
		Energy = (int)Num;
        Money = (int)Num1;
    }

    /// <summary>
    /// Looks up costs by coefficient pairs at m_RefreshEQType*2 and *2+1. For example, type value 1
    /// reads money from index 2, gems from index 3, the material item id from Freshequip_Item index
    /// 2, and the material count from index 3. item is a newly created display item of that id.
    /// </summary>
    public void GetRefreshCost(out InvGameItem item, ref int itemnum, ref int Money, ref int Gem)
    {
       
        Money = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Freshequip_Cost, (int)m_RefreshEQType * 2);
        Gem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Freshequip_Cost, (int)m_RefreshEQType * 2 + 1);
        int nItemid = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Freshequip_Item, (int)m_RefreshEQType * 2);
        item = InvGameItem.createNewItem(nItemid, 1);
        itemnum = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Freshequip_Item, (int)m_RefreshEQType * 2 + 1);
    }
    #endregion

    #region "Refresh  frame"
    //精炼石刷新
    public void GetRefreshCost(InvGameItem item, out InvGameItem item1, out InvGameItem item2, ref int itemnum1, ref int itemnum2, ref int Money, ref int Energy)
    {
        item1 = null;
        item2 = null;
        // Scans every RefreshStone row whose level range and quality match the item. A later
        // matching row overwrites an earlier one. If no row matches, item1 and item2 stay null and
        // the ref values keep what the caller passed in. itemnum1 and itemnum2 are the counts the
        // hero owns, not the counts required.
        foreach (int n in RefreshStone.dic.Keys)
        {
            if (item.realLimitLevel >= RefreshStone.dic[n].minLevel && item.realLimitLevel <= RefreshStone.dic[n].maxLevel && item.ItemQuality == RefreshStone.dic[n].Quality)
            {
                item1 = InvGameItem.createNewItem(RefreshStone.dic[n].ItemId1, 1);
                item2 = InvGameItem.createNewItem(RefreshStone.dic[n].ItemId2, 1);
                Money = RefreshStone.dic[n].CostMoney;
                Energy = RefreshStone.dic[n].CostEnergy;
                itemnum1 = Hero.MyHero.HeroBackpack.CountItemNum(RefreshStone.dic[n].ItemId1);
                itemnum2 = Hero.MyHero.HeroBackpack.CountItemNum(RefreshStone.dic[n].ItemId2);
            }
        }
        return;
    }
    #endregion


    #region "disenchant logic"

    /// <summary>
    /// 分解装备获得经验
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int PowerAfterDisenchant(InvGameItem item)
    {
        // A null item yields 0, so callers may sum over lists containing null.
        if (item == null)
        {
            return 0;
        }
        // The same rounding as GetRefreshCost applies, so every level below 10 counts as 10.
        int intQuality = (int)item.baseItem.quality;
        float intLevel = (int)item.baseItem.itemLevel / 10f;
        if (intLevel < 1)
            intLevel++;
        intLevel = ((int)intLevel) * 10;
        float Num = 0;
        // Items with seal attributes are priced by their limit level rather than by quality. For
        // example, limit level 40 gives (40-25)/5 = 3 under integer division, and that coefficient
        // is used as is.
        if (item.mSealAttr != null)//符文
        {
            int n = (item.ItemLimitLevel - 25) / 5;
            Num = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Disenchant_Seal, n);
        }
        else
        {
            // For other items, the rounded level is multiplied by the Disenchant_Item coefficient
            // for the quality, at indexes 0 to 3 for Green to Orange. Other qualities give 0.
            switch ((Quality)intQuality)//精炼石分解
            {
                case Quality.Green:
                    Num = intLevel * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Disenchant_Item, 0);
                    break;
                case Quality.Blue:
                    Num = intLevel * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Disenchant_Item, 1);
                    break;
                case Quality.Violet:
                    Num = intLevel * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Disenchant_Item, 2);
                    break;
                case Quality.Orange:
                    Num = intLevel * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Disenchant_Item, 3);
                    break;
            }

        }
        return (int)Num;
    }

    /// <summary>
    /// Same rounding as above, but with fixed multipliers. For example, Violet at level 25 rounds
    /// to 20, giving 2000 with a seal attr and 18 without.
    /// </summary>
    public int PowerAfterDisenchantEX(int quality, int Level, SealAttr attr = null)
    {
        int intQuality = quality;
        float intLevel = Level / 10f;
        if (intLevel < 1)
            intLevel++;
        intLevel = ((int)intLevel) * 10;
        float Num = 0;
        if (attr != null)//符文
        {
            switch ((Quality)intQuality)
            {
                case Quality.Green:
                case Quality.Blue:
                    Num = intLevel * 30f;
                    break;
                case Quality.Violet:
                case Quality.Orange:
                    Num = intLevel * 100f;
                    break;
            }
        }
        else
        {
            switch ((Quality)intQuality)//精炼石分解
            {
                case Quality.Green:
                    Num = intLevel * 0.3f;
                    break;
                case Quality.Blue:
                    Num = intLevel * 0.6f;
                    break;
                case Quality.Violet:
                    Num = intLevel * 0.9f;
                    break;
                case Quality.Orange:
                    Num = intLevel * 1.8f;
                    break;
            }
            
        }
        return (int)Num;
    }
    
    /// <summary>
    /// 分解总共获得的整理
    /// </summary>
    /// <returns></returns>
    public int TotalPowerAfterDisenchant()
    {
        // Sums PowerAfterDisenchant over the queued items, skipping nulls.
        int nAllPower = 0;
        foreach (InvGameItem item in mItemToDisenchant)
        {
            if (item != null)
            {
                nAllPower += PowerAfterDisenchant(item);
            }
        }
        return nAllPower;
    }

    /// <summary>
    /// Collects every occupied slot of the temp pack, deletes each item locally, and then sends one
    /// disenchant request. The request's table maps byte keys 0, 1, 2 and onward to UIDs in slot
    /// order. Returns false, and sends nothing, when the pack is empty.
    /// </summary>
    public bool DisenchantItem()
    {
        // This is the Photon Hashtable from the ExitGames using directive, which is the table type
        // CostMoneyAndOther takes here.
        Hashtable hashTable = new Hashtable();
        int index = 0;
        for (int i = 0; i < m_HeroDisenchantTempPack.MAXSLOT; ++i)
        {
            InvGameItem item = m_HeroDisenchantTempPack.GetItemByIndex(i);
            if (item != null)
            {
                hashTable[(byte)index] = item.ItemUID;
                Hero.MyHero.DeleteItem(item);

                ++index;
            }
        }

        if (hashTable.Count > 0)
        {
            NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_DISENCHANT, 0, -1, hashTable);
            return true;
        }
        return false;
    }

    public void DisenchantItem(InvGameItem item, bool bNeedAdd = true)
    {
        if (item == null)
            return;
        // Online, the server decides the reward and the item is removed locally right after the
        // request. Offline, the energy is computed here and added before deletion, unless bNeedAdd
        // is false.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            Hashtable hashTable = new Hashtable();
            hashTable.Add((byte)0, item.ItemUID);
            NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_DISENCHANT, 0, -1, hashTable);
            Hero.MyHero.DeleteItem(item);
        }
        else
        {
            if (bNeedAdd)
            {
                int itemEnergy = PowerAfterDisenchant(item);
                m_Energy += itemEnergy;
            }
            Hero.MyHero.DeleteItem(item);
        }
    }

    #endregion

    /// <summary>
    /// Remaining free equipment refreshes: the VIP level's Refresh allowance minus the uses
    /// recorded for VIPLIMIT_Refresh. It can go negative if more uses are recorded than allowed.
    /// </summary>
    public int FreeRefreshEQTime
    {
        get
        {
            int totaltimes = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].Refresh;
            return totaltimes - Hero.MyHero.myRoleData.m_VIPActionTimes[(int)VIPLIMIT.VIPLIMIT_Refresh];
        }
    }
    /// <summary>
    /// RefreshEquipment
    /// </summary>
    /// <param name="item"></param>
    public void RefreshEquipment(InvGameItem item)
    {
        // Every check below happens before the request is sent. Each failed check shows a
        // font-effect message and stops without spending anything.
        if (Game.Instance.NetWorkOk())
        {
            if (item == null)
            {
                UIFontEffectManager.AddFontEffect("RefreshEQNull", null);
                return;
            }
            // Going through the setter means choosing a new item sends its activation request
            // first.
            if (EquipToRefresh != item)
            {
                EquipToRefresh = item;
            }
            if (EquipToRefresh != null)
            {
                // Normal refresh types are refused when every existing extra attribute already
                // reports AttrMax. An item with no extra attributes is allowed.
                if (m_RefreshEQType != RefreshEQType.RefreshEQType_PureStone)
                {
                    bool canrefresh = false;
                    if (EquipToRefresh.m_ExAttr.Count > 0)
                    {
                        foreach (var attr in EquipToRefresh.m_ExAttr)
                        {
                            if (attr.AttrMax == false)
                            {
                                canrefresh = true;
                                break;
                            }
                        }
                        if (!canrefresh)
                        {
                            UIFontEffectManager.AddFontEffect("RefreshMax", null);
                            return;
                        }
                    }
                    else
                    {
                        canrefresh = true;
                    }
                }
                else
                {
                    //精炼石
                    if (EquipToRefresh.m_ExAttr.Count < 3)
                    {
                        return;
                    }
                }
                InvGameItem refreshitem = null;
                int itemnum = 0;
                int CostMoney = 0;
                int CostGem = 0;
                GetRefreshCost(out refreshitem, ref itemnum, ref CostMoney, ref CostGem);
                //体力鍵
                if (CostMoney > Hero.MyHero.Energy)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null);
                    return;
                }
                if (CostGem > Hero.MyHero.Gem)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
                    return;
                }
                // Recomputes the same material id that GetRefreshCost used and compares the owned
                // count against the required itemnum.
                int id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Freshequip_Item, (int)m_RefreshEQType * 2);
                int count = Hero.MyHero.ItemNumInPack(id);
                if (itemnum > count)
                {
                    string[] strr = new string[1];
                    // The material name is wrapped in [hex]...[-] colour markup, then passed as
                    // the message argument.
                    strr[0] = "[" + refreshitem.ItemColorHex + "]" + Localization.instance.Get(refreshitem.name) + "[-]";
                    UIFontEffectManager.AddFontEffect("NotEnoughMaterial", strr);
                    return;
                }
                if (Game.Instance.NetWorkOk())
                {
                    // The server request carries the equipment UID and the refresh type. The new
                    // attributes arrive later through game events.
                    NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_REFRESH, EquipToRefresh.ItemUID, (int)m_RefreshEQType);
                }
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou((bool)true);
                }
            }
        }
    }

    //装备属性洗脸保存功能
    public void KeepEquipmentTempAttr(InvGameItem item)
    {
        // Saving requires pending temp attributes on the selected equipment. The server's reply is
        // applied in OnGameEventHander under RefreshEQ_KeepTempAttr, which calls KeepTempExAttr.
        if (EquipToRefresh != item)
        {
            EquipToRefresh = item;
        }
        if (EquipToRefresh != null)
        {
            if (EquipToRefresh.m_TempExAttr.Count <= 0)
            {
                UIFontEffectManager.AddFontEffect("SaveAttrErr", null);
                return;
            }
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.SaveEquipExtraAttr(EquipToRefresh.ItemUID);
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou((bool)true);
                }
            }
        }
    }

    /// <summary>符文替换
    /// Replace
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="item"></param>
    public InvGameItem Replace(int slot, InvGameItem item, bool bDrag = false)
    {
        if (equippedSeals == null)
        {
            UTools.__LogInfo("InvEquipment Error equippedSouls == null");
        }
        // slot is 1-based, so slot 1 maps to equippedSeals[0].
        InvGameItem returnItem = equippedSeals[slot - 1];

        //换符文
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected && !bDrag)
        {
            if (item == null)
            {
                NetLogic.Instance.EquipSealItem(slot - 1, -1,false);
            }
            else
            {
                NetLogic.Instance.EquipSealItem(slot - 1, item.ItemUID);
            }
            return null;
            
        }

        // The old seal's attribute callbacks are removed before the slot is overwritten, and the
        // new seal's are added after. This keeps exactly the equipped seals contributing to the
        // hero's attributes.
        if (equippedSeals[slot - 1] != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback -= equippedSeals[slot - 1].GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback -= equippedSeals[slot - 1].GetAttrData;
        }
        equippedSeals[slot - 1] = item;
        if (item != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback += equippedSeals[slot - 1].GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback += equippedSeals[slot - 1].GetAttrData;
        }
        // Raises a main-frame attribute refresh event and OnFuwenReplace, then returns the seal
        // that was replaced, which may be null.
        Game.Instance.AddNewEvent(global::GameETypes.RefreshMainFrameAttr, null);
        if (OnFuwenReplace != null)
        {
            OnFuwenReplace();
        }
        return returnItem;
    }

    public void AutoInput()
    {
        // Moves candidates below quality 3 from the disenchant pack into the temp pack by slot
        // index. It stops when the temp list reaches the temp pack's MAXSLOT, when the candidate
        // list is empty, or once index exceeds the candidate pack's MAXSLOT.
        int unlockNum = m_HeroDisenchantTempPack.MAXSLOT;
        int index = 0;
        while (mItemToDisenchant.Count < unlockNum && mItemsCanDisenchant.Count > 0)
        {
            InvGameItem temp = m_HeroDisenchantPack.GetItemByIndex(index);
            if (temp != null && (int)temp.baseItem.quality < 3 && temp.baseItem.type == (int)ItemType.Equipment)
            {
                m_HeroDisenchantTempPack.AddItem(temp);
                m_HeroDisenchantPack.DestroyItemByUID(temp.ItemUID);
            }
            index++;
            if (index > m_HeroDisenchantPack.MAXSLOT)
            {
                break;
            }
        }
    }

    /// <summary>
    /// GetSealNeed
    /// </summary>
    /// <param name="nNum"></param>
    public void GetSealNeed(int nNum, ref int nGem, ref int nMoney, ref int nEnergy, int nIndex =2)
    {
        // Cost grows linearly with nNum + 1, using the coefficient at nIndex - 2, so item quality
        // 2 reads index 0. For example, with nNum 1 and an energy coefficient of 3, the energy
        // cost is 6. Normal type costs energy and money only; any other type costs gems only.
        if (m_RefreshSealType == RefreshSealType.RefreshSealType_Normal)
        {
            nEnergy = (nNum + 1) * (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SealRefresh_CostEnergy, nIndex - 2);
            nMoney = (nNum + 1) * (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SealRefresh_CostMoney, nIndex - 2);
            nGem = 0;
        }
        else
        {
            nEnergy = 0;
            nMoney = 0;
            nGem =(nNum + 1) * (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SealRefresh_CostGem, nIndex - 2);
        }
    }

    /// <summary>
    /// GetOpenSealSlotNeedGem
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int GetOpenSealSlotNeedGem(InvGameItem item)
    {
        // The price depends on how many slots are already open: with 2 open it reads coefficient
        // index 1.
        return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SealOpenSlotCost, item.mSealAttr.m_OpenedSlot - 1);
    }


    public void OpenSealSlot(InvGameItem item, int nIndex)
    {
        // The gem check runs before the mode check, so offline opening also needs enough gems,
        // though it does not deduct them.
        if (Hero.MyHero.Gem < GetOpenSealSlotNeedGem(item))
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
            return;
        }
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou((bool)true);
            }
            NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_OPENSEALSLOT, nIndex, item.ItemUID);
            return;
        }
        item.mSealAttr.OpenSealSlot(nIndex);
    }

    #region "refresh frame"

    public void CheckRefreshSeal(InvGameItem item, int nIndex, int slot = 0, bool auto = false)
    {
        bool refresh = false;
        // nIndex is a bit mask over open seal slots, where bit i selects slot i. For example,
        // 0b101 selects slots 0 and 2.
        for (int i = 0; i < item.mSealAttr.m_OpenedSlot; ++i)
        {
            if ((nIndex >> i & 1) == 1)
            {
                if (i < item.m_ExAttr.Count)
                {
                    // A selected attribute counts as valuable above a per-quality threshold: more
                    // than 22 at item quality 2, more than 44 at 3, and more than 90 at 4.
                    // Rerolling one asks for confirmation first.
                    if ((item.ItemQuality == 2 && item.m_ExAttr[i].m_nQuality > 22) || (item.ItemQuality == 3 && item.m_ExAttr[i].m_nQuality > 44) || (item.ItemQuality == 4 && item.m_ExAttr[i].m_nQuality > 90))
                    {
                        refresh = true;
                    }
                }
            }
        }
        if (refresh)
        {
            object[] args = new object[] { item, nIndex, slot, auto };
            // The arguments are boxed into an object array so RefreshOK can replay the same call
            // once the player confirms.
            MessageBox.Show("tip", "RefreshCheck", null, args, RefreshOK, null);
        }
        else
        {
            RefreshSeal(item, nIndex, slot = 0, auto);
        }
    }

    public void RefreshOK(object[] args)
    {
        RefreshSeal((InvGameItem)(args[0]), (int)(args[1]), (int)(args[2]), (bool)(args[3]));
    }

    /// <summary>
    /// RefreshSeal
    /// </summary>
    /// <param name="item"></param>
    /// <param name="nIndex"></param>
    public bool RefreshSeal(InvGameItem item, int nIndex,int slot = 0, bool auto = false)
    {
        int nNeedEnergy = 0;
        int nNeedMoney = 0;
        int nNeedGem = 0;
        if (auto)
        {
            m_bIsAutoRefresh = true;
            nAutoIndex = nIndex;
            nAutoSlot = slot;
        }
        // Counts open slots whose bit is clear, which are the slots being kept. For example, with
        // 3 open slots and mask 0b101, one slot is kept, so the multiplier is 2. If no open slot
        // is selected, nothing is refreshed and false is returned.
        for (int i = 0; i < item.mSealAttr.m_OpenedSlot; ++i)
        {
            if ((nIndex >> i & 1) == 0)
            {
                nNeedGem++;
            }
        }
        if (item.mSealAttr.m_OpenedSlot == nNeedGem)
        {
            return false;
        }
        // nNeedGem is passed first by value as the kept-slot count, then reused as the gem output,
        // so the count is read before being overwritten.
        GetSealNeed(nNeedGem, ref nNeedGem, ref nNeedMoney, ref nNeedEnergy, item.ItemQuality);

        // Costs are checked only once the player has used up the VIP level's free seal refreshes;
        // before that, the refresh is free.
        int totaltimes = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].RefreshSeal;
        if (Hero.MyHero.myRoleData.m_VIPActionTimes[(int)VIPLIMIT.VIPLIMIT_RefreshSeal] >= totaltimes)
        {
            //体力鍵
            if (m_Energy < nNeedEnergy)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null);
                return false;
            }
            //金币鍵
            if (Hero.MyHero.myRoleData.Gold < nNeedMoney)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null);
                return false;
            }
            if (Hero.MyHero.Gem < nNeedGem)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
                return false;
            }
        }
        // Online, the request carries the mask and refresh type, and true is returned before any
        // local change. The new values come back as a RefreshSeal_OnAttrBack event.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            Hashtable ht = new Hashtable();
            ht.Add((byte)0, (byte)m_RefreshSealType);
            NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_REFRESHSEAL, item.ItemUID, nIndex, ht);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou((bool)true);
            }
            return true;
        }
        // Offline, each selected slot is rerolled locally. Then either a free use is recorded or
        // the energy, gems and gold are deducted.
        for (int i = 0; i < item.mSealAttr.m_OpenedSlot; ++i)
        {
            if ((nIndex >> i & 1) == 1)
            {
                RefreshSealSlot(item, i);
            }
        }
        if (Hero.MyHero.myRoleData.m_VIPActionTimes[(int)VIPLIMIT.VIPLIMIT_RefreshSeal] < totaltimes)
        {
            Hero.MyHero.myRoleData.m_VIPActionTimes[(int)VIPLIMIT.VIPLIMIT_RefreshSeal]++;
        }
        else
        {
            m_Energy -= nNeedEnergy;
            Hero.MyHero.Gem -= nNeedGem;
            Hero.MyHero.myRoleData.Gold -= nNeedMoney;
        }
        return true;
    }


    public bool m_bIsCanAutoRefresh
    {
        get
        {
            // Auto refresh requires VIP level 5 or higher.
            return Hero.MyHero.myRoleData.mVIPLevel >= 5;
        }
    }

    public bool IsCanAutoRefresh(InvGameItem item)
    {
        bool t = true;
        if (item != null)
        {
            // Both conditions must hold: item quality above 2 and enough VIP level.
            return (((int)(item.baseItem.quality) > 2) && (m_bIsCanAutoRefresh == t));
        }
        return false;
    }

    public bool NeedRefresh(InvGameItem item)
    {
        // Returns false, and clears the saved auto state, once any selected slot reaches the
        // valuable threshold used in CheckRefreshSeal. This makes auto refresh stop on a good
        // result.
        if (m_bIsAutoRefresh == false)
        {
            return false;
        }
        if (nAutoIndex < 0 || nAutoSlot < 0)
        {
            return false;
        }
        for (int i = 0; i < item.mSealAttr.m_OpenedSlot; ++i)
        {
            if ((nAutoIndex >> i & 1) == 1)
            {
                if ((item.ItemQuality == 2 && item.m_ExAttr[i].m_nQuality > 22) || (item.ItemQuality == 3 && item.m_ExAttr[i].m_nQuality > 44) || (item.ItemQuality == 4 && item.m_ExAttr[i].m_nQuality > 90))
                {
                    m_bIsAutoRefresh = false;
                    nAutoIndex = -1;
                    nAutoSlot = -1;
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Continues an auto-refresh chain by reissuing RefreshSeal with the saved mask and slot. A
    /// failed call, such as one lacking resources, turns auto mode off.
    /// </summary>
    public void OnRefreshSealBack(InvGameItem item)
    {
        if (item != null)
        {
            if (NeedRefresh(item))
            {
                if (m_bIsAutoRefresh == true)
                {
                    if (!RefreshSeal(item, nAutoIndex, nAutoSlot, true))
                    {
                        StopAutoRefresh();
                    }
                    UTools.__LogInfo("refresh back");
                }
            }

        }
    }

    /// <summary>
    /// Clears only the flag. The saved mask and slot remain until NeedRefresh resets them.
    /// </summary>
    public void StopAutoRefresh()
    {
        m_bIsAutoRefresh = false;
    }

    public bool RefreshSealSlot(InvGameItem item, int nIndex)
    {
        // Only seal slots 0 to 2 are accepted.
        if (nIndex < 0 || nIndex > 2)
        {
            return false;
        }
        if (item.mSealAttr != null)
        {
            bool bIsSame = true;
            // Rerolls slot nIndex with createSealAttr and scans the other extra attributes. It
            // loops again whenever another entry has the same m_Index as the one at nIndex, so the
            // attribute types of one seal do not repeat.
            while (bIsSame)
            {
                item.mSealAttr.m_nMax[nIndex] = item.createSealAttr(nIndex);
                for (int i = 0; i < item.m_ExAttr.Count; i++)
                {
                    if (i == nIndex)
                    {
                        bIsSame = false;
                    }
                    else
                    {
                        if (item.m_ExAttr[i].m_Index == item.m_ExAttr[nIndex].m_Index)
                        {
                            bIsSame = true;           
                            break;
                        }
                        else
                        {
                            bIsSame = false;       
                        }

                    }
                }
            }
            // Hero attributes are recomputed once after the reroll, not on each attempt.
            Hero.MyHero.UpdateAttrData();
            return false;
        }
        return false;
    }
    #endregion
    #region "Refresh pure"

    /// <summary>
    /// Pure-stone limits come from the PureStone coefficient row: index 1 is the maximum level and
    /// index 0 is the maximum experience.
    /// </summary>
    public int m_nPureMaxLevel
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PureStone, 1);
        }
    }
    public int m_nPureMaxExp
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PureStone, 0);
        }
    }
    public int m_nPureLevel=0;
    public int m_nPureExp=0;
    /// <summary>
    /// Pure refresh is offered only while m_nPureLevel is at least 1.
    /// </summary>
    public bool PureRefreshEnable
    {
        get
        {
            return m_nPureLevel > 0;
        }
    }

    public void PureRefresh(InvGameItem item)
    {
        // The checks run in order: a pure level of at least 1, an item, at least one extra
        // attribute, and not all attributes at maximum. The request then reuses the refresh cost
        // id with 1 as its third argument.
        if (m_nPureLevel < 1)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughPureNum", null);
            return;
        }
        if (item == null)
        {
            UIFontEffectManager.AddFontEffect("RefreshEQNull", null);
            return;
        }
        if (item != null)
        {
            if (item.m_ExAttr.Count <= 0)
            {
                UIFontEffectManager.AddFontEffect("EQExAttrNull", null);
                return;
            }
            if (item.AllAttrMax)
            {
                UIFontEffectManager.AddFontEffect("EQExAttrMAX", null);
                return;
            }
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther((int)COST_ID.COSTID_REFRESH, item.ItemUID, 1);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou((bool)true);
            }
        }
    }
    #endregion

    /// <summary>
    /// UI callbacks fired by Replace and OnGameEventHander. Each is null-checked before it is
    /// invoked.
    /// </summary>
    public delegate void VoidDelegate();
    public VoidDelegate OnFuwenReplace;
    public VoidDelegate OnGetItemTempAttr;
    public VoidDelegate OnKeepItemTempAttr;
    public RefreshManager.VoidDelegate OnRefreshPure;
    public delegate void IntDelegate(int index, int value);
    public RefreshManager.IntDelegate OnPureRefresh;
    public RefreshManager.VoidDelegate OnRefreshAttrResult;
    public RefreshManager.VoidDelegate OnUpdateRefreshButton;

    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            // Seal reroll results are passed on to the hero's controller rather than applied here.
            case GameETypes.RefreshSeal_OnAttrBack:
                Hero.MyHero.m_Controller.OnRefreshSeal((InvGameItem)(args.args[0]));
                break;

            // The save only applies if equipment is still selected when the server replies.
            case GameETypes.RefreshEQ_KeepTempAttr:
                if (EquipToRefresh != null)
                {
                    EquipToRefresh.KeepTempExAttr();
                    if (OnKeepItemTempAttr != null)
                    {
                        OnKeepItemTempAttr();
                    }
                }
                break;
            case GameETypes.RefreshEQ_PureRefresh://精炼石刷新
                if (EquipToRefresh != null)
                {
                    int index = (int)(args.args[0]);
                    int temAttrValue = (int)(args.args[1]);
                    int quality = (int)(args.args[2]);
                    // The change is taken before the value is overwritten. For example, an old
                    // value of 40 and a new value of 55 give a change of 15 for OnPureRefresh.
                    int change = temAttrValue - EquipToRefresh.m_ExAttr[index].m_Attr;
                    EquipToRefresh.m_ExAttr[index].m_nQuality = quality;
                    EquipToRefresh.m_ExAttr[index].m_Attr = temAttrValue;
					// The entry is replaced by a new ExtraAttr that copies only index, item level,
					// quality and value. Any other fields of the old entry are not carried over.
					ExtraAttr temp = new ExtraAttr();
					temp.m_Index = EquipToRefresh.m_ExAttr[index].m_Index;
					temp.m_nItemLv = EquipToRefresh.m_ExAttr[index].m_nItemLv;
					temp.m_nQuality = EquipToRefresh.m_ExAttr[index].m_nQuality;
					temp.m_Attr = EquipToRefresh.m_ExAttr[index].m_Attr;					
					EquipToRefresh.m_ExAttr[index] = temp;
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        // onShaLou(false) here is the call that follows the onShaLou(true) made
                        // when the refresh request was sent.
                        GlobalTools.Instance.onShaLou((bool)false);
                    }
                    if (OnPureRefresh != null)
                    {
                        OnPureRefresh(index, change);
                    }
                }
                break;
            case GameETypes.RefreshEQ_RefreshPureExp://精炼刷新
                if (OnRefreshPure != null)
                {
                    OnRefreshPure();
                }
                break;
        }
    }


    /// <summary>
    /// Lists other backpack items at the same upgrade level with quality 3 or higher whose
    /// TypeString is ring, necklace or medal. The item passed in is excluded by UID.
    /// </summary>
    public List<InvGameItem> jewelryList(InvGameItem temp)
    {
        List<InvGameItem> list = new List<InvGameItem>();

        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.m_nItemUpgradeLevel == temp.m_nItemUpgradeLevel && (int)item.ItemQuality >= 3 && item.ItemUID != temp.ItemUID)
            {
                if ( item.baseItem.TypeString == "ring" || item.baseItem.TypeString == "necklace" || item.baseItem.TypeString == "medal")
                {
                    list.Add(item);
                }
            }
        }

        return list;
    }
}
