using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// One item the hero holds: an entry of the item table (baseItem) with what this one piece carries
/// on top of it (count, upgrade level, extra attributes, sockets, soul stone, pet skill, seal).
/// ItemUID tells pieces apart; 0 is never given, the bags use it for an empty slot.
/// </summary>
[Serializable]
public class InvGameItem
{
    static int s_nItemUID = 0;

    public ItemBase baseItem;
    public int ItemUID;
    public int m_ItemNum = 1;
    public int m_nItemUpgradeLevel;

    // 核心属性, 随机属性, 洗练出来还没保留的属性
    public List<ExtraAttr> m_ExAttr = new List<ExtraAttr>();
    public List<ExtraAttr> m_RandomAttr = new List<ExtraAttr>();
    public List<ExtraAttr> m_TempExAttr = new List<ExtraAttr>();
    // 洗练的属性: up to three skills the item raises by one (SkillFocusConfig ids, 0 for none)
    public int[] m_AddAttr = new int[3];

    // 嵌孔: equipment (type 1) has as many sockets as its Socket column. mSocketState holds each
    // socket's gem id: 0 open and empty, -1 not opened yet (the server reports the opened ones).
    public InvGameItem[] mSocket;
    public int[] mSocketState;

    public SealAttr mSealAttr;
    public SoulStone mSoulStone;
    public SinglePetSkill mPetSkill;
    public GemAttr mGemAttr;

    // 时装
    public bool m_bActive;
    public bool m_bUnexpired;
    public bool m_bEquipped;
    public bool m_bOthers;
    public DateTime? m_EndTime;

    public bool isSameAttr;

    public InvGameItem()
    {
    }

    public InvGameItem(int uid, ItemBase item)
    {
        ItemUID = uid;
        baseItem = item;
        Init();
    }

    /// <summary>
    /// A new unique id for an item made here.
    /// </summary>
    public static int GetItemUID()
    {
        return ++s_nItemUID;
    }

    /// <summary>
    /// nNum pieces of table item nID at upgrade level nLevel, with a new unique id; null when the
    /// item table has no such id.
    /// </summary>
    public static InvGameItem createNewItem(int nID, int nNum = 1, int nLevel = 0)
    {
        InvGameItem item = NetCreateNewItem(nID, GetItemUID(), nLevel);
        if (item != null)
        {
            item.m_ItemNum = nNum;
        }
        return item;
    }

    /// <summary>
    /// Table item nID under the unique id the server gave it.
    /// </summary>
    public static InvGameItem NetCreateNewItem(int nID, int nUID, int nLevel)
    {
        ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(nID);
        if (item == null)
        {
            UTools.__LogWarning("Can't resolve the item ID of " + nID);
            return null;
        }
        InvGameItem ret = new InvGameItem(nUID, item);
        ret.m_nItemUpgradeLevel = nLevel;
        return ret;
    }

    /// <summary>
    /// Into the pack its type belongs to (the same packs as Hero.EmptySlot); false when it is full.
    /// </summary>
    public static bool AddItemToPack(InvGameItem item)
    {
        if (item == null)
        {
            return false;
        }
        switch ((int)item.baseItem.type)
        {
            case (int)ItemType.ItemType_SoulStone:
                return Hero.MyHero.HeroSoulPack.AddItem(item);
            case (int)ItemType.ItemType_Seal:
                return RefreshManager.MyRefreshManager.m_HeroSealPack.AddItem(item);
            case (int)ItemType.ItemType_ConsumablesCanCombile:
            case (int)ItemType.ItemType_Feather:
                return WingManager.MyWingManager.m_HeroFeatherPack.AddItem(item);
            case (int)ItemType.ItemType_PetSkillBook:
                return PetManager.MyPetManager.m_HeroPetSkillPack.AddItem(item);
            default:
                return Hero.MyHero.HeroBackpack.AddItem(item);
        }
    }

    // What the item's type brings with it, read from the tables.
    void Init()
    {
        int nID = baseItem.uid;
        itemconfig cfg;
        itemconfig.dic.TryGetValue(nID, out cfg);
        switch ((int)baseItem.type)
        {
            case (int)ItemType.ItemType_Equipment:
                int nSocket = cfg != null ? (int)cfg.Socket : 0;
                mSocket = new InvGameItem[nSocket];
                mSocketState = new int[nSocket];
                for (int i = 0; i < nSocket; i++)
                {
                    mSocketState[i] = -1;
                }
                break;
            case (int)ItemType.ItemType_Seal:
                mSealAttr = new SealAttr();
                break;
            case (int)ItemType.ItemType_SoulStone:
                SoulStoneAttr soul;
                if (SoulStoneAttr.dic.TryGetValue(nID, out soul))
                {
                    mSoulStone = new SoulStone();
                    mSoulStone.m_SoulAttr = soul;
                }
                break;
            case (int)ItemType.ItemType_PetSkillBook:
                PetSkill skill;
                if (PetSkill.dic.TryGetValue(nID, out skill))
                {
                    mPetSkill = new SinglePetSkill();
                    mPetSkill.m_SkillConfig = skill;
                }
                break;
            case (int)ItemType.ItemType_SocketGem:
                InlaidStones stone;
                if (InlaidStones.dic.TryGetValue(nID, out stone))
                {
                    mGemAttr = new GemAttr();
                    mGemAttr.m_Index = (ItemAddAttr)(int)stone.AttrType;
                    mGemAttr.m_Attr = stone.BaseNum;
                }
                break;
        }
    }

    #region 显示
    public string name
    {
        get { return baseItem.name; }
    }

    public int ItemQuality
    {
        get { return baseItem.quality; }
    }

    /// <summary>
    /// Text colour of a quality: 0 white, 1 green, 2 blue, 3 purple, 4 orange, 5 yellow, 6 red (the
    /// order of ITEM_QUALITY and of UIItemSlot's quality masks).
    /// </summary>
    public static string GetItemColorHex(int nQuality)
    {
        switch (nQuality)
        {
            case 1: return "00ff00";
            case 2: return "027b99";
            case 3: return "890b88";
            case 4: return "fe9b00";
            case 5: return "ffeb04";
            case 6: return "ff0000";
            default: return "f2e7a4";
        }
    }

    public static Color GetItemColorByQuality(int nQuality)
    {
        return NGUIMath.HexToColor(Convert.ToUInt32(GetItemColorHex(nQuality) + "ff", 16));
    }

    public static Color GetItemColor(itemconfig cfg)
    {
        return GetItemColorByQuality(cfg.quality);
    }

    public string ItemColorHex
    {
        get { return GetItemColorHex(ItemQuality); }
    }

    public Color ItemColor
    {
        get { return GetItemColorByQuality(ItemQuality); }
    }

    /// <summary>
    /// Localization key of the currency the item sells for (the SellType column, a MoneyType), for
    /// the sale message.
    /// </summary>
    public string ItemSellType
    {
        get
        {
            itemconfig cfg;
            int nType = itemconfig.dic.TryGetValue(baseItem.uid, out cfg) ? (int)cfg.SellType : 0;
            return ((MoneyType)nType).ToString();
        }
    }

    /// <summary>
    /// The values the description text ({0}, {1}…) is filled with: the action's parameters for a
    /// usable item, the skill's numbers at its level for a pet skill; null when it has none.
    /// </summary>
    public string[] ReplaceText
    {
        get { return GetReplaceText(0); }
    }

    public string[] ReplaceTextNext
    {
        get { return GetReplaceText(1); }
    }

    string[] GetReplaceText(int nAddLevel)
    {
        if (mPetSkill != null && mPetSkill.m_SkillConfig != null)
        {
            int nLevel = mPetSkill.m_nLevel - 1 + nAddLevel;
            PetSkill cfg = mPetSkill.m_SkillConfig;
            List<string> list = new List<string>();
            if (cfg.nDescNum != null && nLevel < cfg.nDescNum.Length)
            {
                list.Add(cfg.nDescNum[nLevel].ToString());
            }
            if (cfg.nDescNum1 != null && nLevel < cfg.nDescNum1.Length)
            {
                list.Add(cfg.nDescNum1[nLevel].ToString());
            }
            return list.Count > 0 ? list.ToArray() : null;
        }
        ActionBase action = GameConfig.Instance.ActionDB.FindActionByID(baseItem.actionID);
        if (action == null)
        {
            return null;
        }
        return new string[] { action.param1, action.param2, action.param3 };
    }
    #endregion

    #region 类型
    public bool IsEquipment()
    {
        return (int)baseItem.type == (int)ItemType.ItemType_Equipment;
    }

    public bool IsFuwen
    {
        get { return (int)baseItem.type == (int)ItemType.ItemType_Seal; }
    }

    /// <summary>
    /// Only items with an action (or a kind the hero uses up) can be used.
    /// </summary>
    public bool IsUseable()
    {
        return baseItem.actionID > 0 || baseItem.Consumable == (int)ItemBase.ItemType.CONSUMABLE_YES;
    }

    /// <summary>
    /// The strengthen table (jewelry strengthening) has a row for the item.
    /// </summary>
    public bool CanStrength()
    {
        return itemStrengthen.dic.ContainsKey(baseItem.uid);
    }

    public bool PetSkillMax
    {
        get { return mPetSkill == null || mPetSkill.m_nMaxExp == -1; }
    }

    /// <summary>
    /// A wing's upgrade level (WingConfig), 0 for other items.
    /// </summary>
    public int WingLv
    {
        get
        {
            WingConfig cfg;
            return WingConfig.dic.TryGetValue(baseItem.uid, out cfg) ? (int)cfg.nUpgradeLevel : 0;
        }
    }

    /// <summary>
    /// Currency (CostMoneyType) and price the store table sells the item for; 0 when no store
    /// sells it.
    /// </summary>
    public int BuyCostType
    {
        get
        {
            NpcStore store = FindStore();
            return store != null ? store.CostType : 0;
        }
    }

    public int BuyCostNum
    {
        get
        {
            NpcStore store = FindStore();
            return (store != null && store.CostNum != null && store.CostNum.Length > 0) ? store.CostNum[0] : 0;
        }
    }

    NpcStore FindStore()
    {
        return FindStore(baseItem.uid);
    }

    static NpcStore FindStore(int nItemID)
    {
        foreach (NpcStore store in NpcStore.dic.Values)
        {
            if (store.ItemId == nItemID)
            {
                return store;
            }
        }
        return null;
    }

    /// <summary>
    /// The store row (NpcStore id, as BuyItemFrame.BuyItemID) that sells the item, 0 for none.
    /// </summary>
    public int BuyItemId
    {
        get
        {
            NpcStore store = FindStore();
            return store != null ? store.id : 0;
        }
    }

    public SingleSet GetSetBelongto
    {
        get
        {
            foreach (SingleSet set in FashionManager.MyFashionManager.m_CurrentSet)
            {
                foreach (InvGameItem item in set.Equipments)
                {
                    if (item != null && (int)item.baseItem.uid == (int)baseItem.uid)
                    {
                        return set;
                    }
                }
            }
            return null;
        }
    }
    #endregion

    #region 等级限制
    /// <summary>
    /// The table's level, lowered by the NeedLvReduce attributes, at least 1 (as Hero.TestToEquip).
    /// </summary>
    public int ItemLimitLevel
    {
        get
        {
            int nLevel = ItemLimitLevelBase;
            foreach (ExtraAttr attr in m_ExAttr)
            {
                if (attr.m_Index == ItemAddAttr.ItemAttr_NeedLvReduce)
                {
                    nLevel -= attr.m_Attr;
                }
            }
            return nLevel < 1 ? 1 : nLevel;
        }
    }

    public int ItemLimitLevelBase
    {
        get { return baseItem.limitlevel; }
    }

    public int realLimitLevel
    {
        get { return ItemLimitLevelBase; }
    }

    /// <summary>
    /// The one role type that may use it (limitrole bit n-1 for role n), 0 for every role.
    /// </summary>
    public int ItemLimitRole
    {
        get
        {
            int nMask = baseItem.limitrole;
            for (int i = 1; i <= 31; i++)
            {
                if (nMask == 1 << (i - 1))
                {
                    return i;
                }
            }
            return 0;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// The item table's value of an attribute at an upgrade level: each value column holds one
    /// value a level, the last one serves every level above.
    /// </summary>
    int GetTableAttr(ItemAddAttr nIndex, int nLevel)
    {
        itemconfig cfg;
        if (!itemconfig.dic.TryGetValue(baseItem.uid, out cfg))
        {
            return 0;
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] values = null;
        switch (nIndex)
        {
            case ItemAddAttr.ItemAttr_Attack: values = cfg.atkValue; break;
            case ItemAddAttr.ItemAttr_ArmorClass: values = cfg.defValue; break;
            case ItemAddAttr.ItemAttr_CriClass: values = cfg.critical; break;
            case ItemAddAttr.ItemAttr_DodgeClass: values = cfg.dodge; break;
            case ItemAddAttr.ItemAttr_HP: values = cfg.HpValue; break;
            case ItemAddAttr.ItemAttr_ExtraMp: values = cfg.MpValue; break;
            case ItemAddAttr.ItemAttr_AllRes: values = cfg.AllRes; break;
            case ItemAddAttr.ItemAttr_FireRes: values = cfg.FireRes; break;
            case ItemAddAttr.ItemAttr_WaterRes: values = cfg.ColdRes; break;
            case ItemAddAttr.ItemAttr_LightRes: values = cfg.LightRes; break;
            case ItemAddAttr.ItemAttr_PoisonRes: values = cfg.PoisonRes; break;
        }
        if (values == null || values.Length == 0)
        {
            return 0;
        }
        if (nLevel >= values.Length)
        {
            nLevel = values.Length - 1;
        }
        return values[nLevel < 0 ? 0 : nLevel];
    }

    /// <summary>
    /// Base value the item adds to the hero (HeroAttrData.onBaseAttrCallback). A fashion piece
    /// (FashionManager hooks every piece of the sets) adds only once the hero has it (m_bActive).
    /// </summary>
    public int GetBaseAttrData(ItemAddAttr nIndex)
    {
        if (IsUnownedFashion())
        {
            return 0;
        }
        return GetTableAttr(nIndex, m_nItemUpgradeLevel);
    }

    bool IsUnownedFashion()
    {
        return (int)baseItem.type == (int)ItemType.ItemType_Fashion && !m_bActive;
    }

    public int GetBaseAttrDataForRole(ItemAddAttr nIndex, bool bNext)
    {
        return GetTableAttr(nIndex, m_nItemUpgradeLevel + (bNext ? 1 : 0));
    }

    /// <summary>
    /// The base value without the extra attributes, for the strengthen view's next level.
    /// </summary>
    public int GetBaseAttrDataForRoleEX(ItemAddAttr nIndex)
    {
        return GetBaseAttrDataForRole(nIndex, false);
    }

    public int GetBaseAttrDataForUI(ItemAddAttr nIndex)
    {
        return GetAttrData(nIndex);
    }

    public List<ExtraAttr> GetBaseAttrDataForRoleEXList()
    {
        List<ExtraAttr> list = new List<ExtraAttr>();
        foreach (ExtraAttr attr in m_ExAttr)
        {
            list.Add(attr);
        }
        return list;
    }

    /// <summary>
    /// The table attributes (not zero) at this level, or the next one.
    /// </summary>
    public List<ExtraAttr> GetBaseAttrDataForRoleList(bool bNext = false)
    {
        List<ExtraAttr> list = new List<ExtraAttr>();
        for (int i = 0; i < (int)ItemAddAttr.ItemAttr_MaxNum; i++)
        {
            int nValue = GetBaseAttrDataForRole((ItemAddAttr)i, bNext);
            if (nValue != 0)
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)i;
                attr.PureAttr = nValue;
                list.Add(attr);
            }
        }
        return list;
    }

    /// <summary>
    /// What the item adds on top of its base (HeroAttrData.onAttrCallback): core and random
    /// attributes, the gems in its sockets (or the gem itself), a soul stone's value at its
    /// level and a pet skill's buff at its level.
    /// </summary>
    public int GetAttrData(ItemAddAttr nIndex)
    {
        int nValue = 0;
        if (IsUnownedFashion())
        {
            return nValue;
        }
        foreach (ExtraAttr attr in m_ExAttr)
        {
            if (attr.m_Index == nIndex)
            {
                nValue += attr.m_Attr;
            }
        }
        foreach (ExtraAttr attr in m_RandomAttr)
        {
            if (attr.m_Index == nIndex)
            {
                nValue += attr.m_Attr;
            }
        }
        if (mSocket != null)
        {
            foreach (InvGameItem gem in mSocket)
            {
                if (gem != null && gem.mGemAttr != null && gem.mGemAttr.m_Index == nIndex)
                {
                    nValue += gem.mGemAttr.m_Attr;
                }
            }
        }
        if (mGemAttr != null && mGemAttr.m_Index == nIndex)
        {
            nValue += mGemAttr.m_Attr;
        }
        if (mSoulStone != null && mSoulStone.m_SoulAttr != null && mSoulStone.m_nLevel > 0
            && mSoulStone.m_SoulAttr.AttrType == (int)nIndex)
        {
            nValue += mSoulStone.m_AddNum;
        }
        if (mPetSkill != null && mPetSkill.m_SkillConfig != null && (int)mPetSkill.m_SkillConfig.nAttrType == (int)nIndex
            && mPetSkill.m_SkillConfig.nBuffID != null && mPetSkill.m_nLevel - 1 < mPetSkill.m_SkillConfig.nBuffID.Length)
        {
            nValue += (int)mPetSkill.m_SkillConfig.nBuffID[mPetSkill.m_nLevel - 1];
        }
        return nValue;
    }

    /// <summary>
    /// Difference of each base attribute to the item worn in the same slot (a positive value is
    /// better), in the order of the tooltip's compare rows: HP, ArmorClass, Attack (its Damage).
    /// </summary>
    public int[] CompareEquip()
    {
        ItemAddAttr[] attrs = { ItemAddAttr.ItemAttr_HP, ItemAddAttr.ItemAttr_ArmorClass, ItemAddAttr.ItemAttr_Attack };
        int[] values = new int[attrs.Length];
        InvGameItem worn = null;
        int nSlot = baseItem.EQslot;
        if (nSlot > 0 && nSlot <= Hero.MyHero.myRoleData.Equipments.Length)
        {
            worn = Hero.MyHero.myRoleData.Equipments[nSlot - 1];
        }
        for (int i = 0; i < attrs.Length; i++)
        {
            values[i] = GetBaseAttrData(attrs[i]) - (worn != null ? worn.GetBaseAttrData(attrs[i]) : 0);
        }
        return values;
    }

    /// <summary>
    /// Every core attribute is at the top of its seal range.
    /// </summary>
    public bool AllAttrMax
    {
        get
        {
            if (mSealAttr == null)
            {
                return false;
            }
            for (int i = 0; i < m_ExAttr.Count && i < SealAttr.m_nMAXSLOT; i++)
            {
                if (m_ExAttr[i].m_Attr < mSealAttr.m_nMax[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The refined attributes replace the core ones.
    /// </summary>
    public void KeepTempExAttr()
    {
        if (m_TempExAttr.Count <= 0)
        {
            return;
        }
        m_ExAttr.Clear();
        m_ExAttr.AddRange(m_TempExAttr);
        m_TempExAttr.Clear();
    }

    /// <summary>
    /// A new top of the seal range of slot nIndex, drawn from the SealValue levels of its attribute
    /// up to the one the quality reaches (25, 50, 100 levels for blue, purple, orange).
    /// </summary>
    public int createSealAttr(int nIndex)
    {
        if (nIndex >= m_ExAttr.Count)
        {
            return -1;
        }
        string szName = EquipPropertyDefine.Instance.getEquipPropertyName((int)m_ExAttr[nIndex].m_Index);
        ValueItem value;
        if (!GameConfig.Instance.ItemExAttr.m_StringKeySealValue.TryGetValue(szName, out value) || value.m_Level == null)
        {
            return -1;
        }
        int nTop = ItemQuality >= 4 ? 100 : (ItemQuality == 3 ? 50 : 25);
        if (nTop > value.m_Level.Length)
        {
            nTop = value.m_Level.Length;
        }
        return value.m_Level[UnityEngine.Random.Range(0, nTop)];
    }

    /// <summary>
    /// The hero's soul strengthening level of this item's equipment slot: the percent its base
    /// attributes rise by (the tooltips show it as "(n%)").
    /// </summary>
    public int GetSoulUpdate()
    {
        return GetSoulUpdate(Hero.MyHero.myRoleData.mSoulUpdate);
    }

    int GetSoulUpdate(int[] soulUpdate)
    {
        if (soulUpdate == null)
        {
            return 0;
        }
        for (int i = 0; i < soulUpdate.Length; i++)
        {
            if (Hero.MyHero.myRoleData.GetSlotbySoulSlot((SoulSlot)i) == baseItem.slot && baseItem.slot != ItemBase.Slot.None)
            {
                return soulUpdate[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// The base value raised by the soul strengthening of the slot (soulUpdate by SoulSlot, in
    /// percent).
    /// </summary>
    public int GetBaseAttrData(ItemAddAttr nIndex, int[] soulUpdate, int[] soulUpdateStar)
    {
        return GetBaseAttrData(nIndex) * (100 + GetSoulUpdate(soulUpdate)) / 100;
    }
    #endregion

    #region 嵌孔
    /// <summary>
    /// Gems shown in a reward: the sockets filled from mSocketState.
    /// </summary>
    public void ItemSocketGenerate_ForShow()
    {
        if (mSocket == null || mSocketState == null)
        {
            return;
        }
        for (int i = 0; i < mSocket.Length; i++)
        {
            if (mSocketState[i] > 0 && mSocket[i] == null)
            {
                mSocket[i] = createNewItem(mSocketState[i], 1, 0);
            }
        }
    }

    /// <summary>
    /// The item that opens a socket: the id of the socket table's first row.
    /// </summary>
    static int SocketItemBaseID
    {
        get
        {
            foreach (SocketConfig cfg in SocketConfig.dic.Values)
            {
                if (cfg.ID > 0)
                {
                    return cfg.ID;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The store row that sells the socket item (for BuyItemFrame.BuyItemID).
    /// </summary>
    public int SocketItemID
    {
        get
        {
            NpcStore store = FindStore(SocketItemBaseID);
            return store != null ? store.id : 0;
        }
    }

    public ItemBase SocketItem
    {
        get { return GameConfig.Instance.ItemDatabase.FindItemByID(SocketItemBaseID); }
    }

    public int SocketItemNeedNum
    {
        get { return m_CurSocketNum + 1; }
    }

    public int SocketItemInPack
    {
        get { return Hero.MyHero.ItemNumInPack(SocketItemBaseID); }
    }

    /// <summary>
    /// The sockets opened so far.
    /// </summary>
    public int m_CurSocketNum
    {
        get
        {
            int nNum = 0;
            for (int i = 0; mSocketState != null && i < mSocketState.Length; i++)
            {
                if (mSocketState[i] >= 0)
                {
                    nNum++;
                }
            }
            return nNum;
        }
    }

    public int m_SocketNum
    {
        get { return mSocket != null ? mSocket.Length : 0; }
    }

    /// <summary>
    /// Opens the next socket: online the server is asked (the cost operation for adding a socket)
    /// and its item update opens it; offline it opens here and uses up the opening items.
    /// </summary>
    public void ApplyAddSocket()
    {
        if (mSocket == null || m_CurSocketNum >= mSocket.Length)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(NET_COST_OPERATE.CostOperate_AddSocket, ItemUID);
            return;
        }
        int nNeed = SocketItemNeedNum;
        foreach (InvGameItem item in Hero.MyHero.HeroBackpack.FindGPItemById(new int[] { SocketItemBaseID }) ?? new List<InvGameItem>())
        {
            int nTake = Math.Min(nNeed, item.m_ItemNum);
            Hero.MyHero.HeroBackpack.RemoveStackItemByItem(item, nTake);
            nNeed -= nTake;
            if (nNeed <= 0)
            {
                break;
            }
        }
        mSocketState[m_CurSocketNum] = 0;
    }
    #endregion

    #region 网络
    /// <summary>
    /// The item as another client rebuilds it with LoadFromNetItem: 0 table id, 1 count, 2 upgrade
    /// level, 3 core attributes as (index, value, quality) triples.
    /// </summary>
    public Hashtable GenerateNetItem()
    {
        Hashtable ht = new Hashtable();
        ht[(byte)0] = (int)baseItem.uid;
        ht[(byte)1] = m_ItemNum;
        ht[(byte)2] = m_nItemUpgradeLevel;
        Hashtable attrs = new Hashtable();
        byte n = 1;
        foreach (ExtraAttr attr in m_ExAttr)
        {
            attrs[n++] = (int)attr.m_Index;
            attrs[n++] = attr.m_Attr;
            attrs[n++] = attr.m_nQuality;
        }
        ht[(byte)3] = attrs;
        return ht;
    }

    public void LoadFromNetItem(Hashtable ht)
    {
        baseItem = GameConfig.Instance.ItemDatabase.FindItemByID((int)ht[(byte)0]);
        if (baseItem == null)
        {
            return;
        }
        Init();
        m_ItemNum = (int)ht[(byte)1];
        m_nItemUpgradeLevel = (int)ht[(byte)2];
        m_ExAttr.Clear();
        Hashtable attrs = (Hashtable)ht[(byte)3];
        for (byte n = 1; attrs != null && n + 2 <= attrs.Count; )
        {
            ExtraAttr attr = new ExtraAttr();
            attr.m_Index = (ItemAddAttr)(int)attrs[n++];
            attr.m_Attr = (int)attrs[n++];
            attr.m_nQuality = (int)attrs[n++];
            m_ExAttr.Add(attr);
        }
    }
    #endregion
}
