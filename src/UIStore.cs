/*
 * Drives one shop entry in a store list. Assigning SellItem builds a one-count display item, puts
 * it in the slot, and refreshes the name, level, description or equipment stats, price and
 * currency icon. Clicking the buy button either hands the entry's data ID to onBuyDelegate, or
 * resolves a store table ID and opens the buy frame. The static BuyItem performs a purchase for a
 * store ID. It checks free bag slots, then the relevant balance, and then either sends the
 * purchase to the server or, offline, adds the items to the pack and subtracts currency locally.
 * OnMax and OnInputChage keep a quantity prompt's text and total cost in step with what the hero
 * can pay.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System;
using System.Text;

public class UIStore : MonoBehaviour
{
    /// <summary>
    /// Receives the _nDataID of the entry whose buy button was clicked.
    /// </summary>
    public delegate void OnIntDelegate(int nDataID);

    public UILocalize name;
    /// <summary>
    /// Compared with NpcStore entries' NPCID in ItemBuyId, and with _pickUpSixItem keys in OnBuy,
    /// to choose how the store ID is resolved.
    /// </summary>
    public int NpcID;
    public UILabel Money;
    public UISprite icon;
    public UISprite CostType;
    public UIItemStoreSlot slot;
    public UILabel lb_attr;
    public UIEventListener btn_buy;
    public UILocalize loc_lv;
    public UILocalize loc_count;
    /// <summary>
    /// Set only through the SellItem property; it supplies this entry's price and currency for
    /// display and for the quantity prompt.
    /// </summary>
    SellItem sellItem = null;
    /// <summary>
    /// Display copy of the sold item, created with a count of one. Its uid drives the ItemBuyId
    /// lookup and its data drives UpdateShow.
    /// </summary>
    InvGameItem m_RealItem;
    public UIItemStoreSlot itemSlot;                // 物品格子
    /// <summary>
    /// When set, OnBuy calls only this and skips the store-ID lookup and the buy frame.
    /// </summary>
    public UIStore.OnIntDelegate onBuyDelegate;     // 购买回调
    /// <summary>
    /// Scales only the price shown in Money; BuyItem's checks use NpcStore's CostNum and never read
    /// it.
    /// </summary>
    public float rebate = 1.0f;                     // 价格折扣
    /// <summary>
    /// Handed unchanged to onBuyDelegate so the handler knows which entry was clicked.
    /// </summary>
    public int _nDataID = -1;                       // 自定义数据ID
   
    public SellItem SellItem
    {
        set
        {
            // Assigning the same reference again does nothing, so there is no rebuild or refresh.
            // A different object with equal data still rebuilds. itemSlot must already be
            // assigned.
            if (sellItem != value)
            {
                sellItem = value;
                m_RealItem = InvGameItem.createNewItem(sellItem.ItemID, 1);
                itemSlot.item = m_RealItem;
                UpdateShow();
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // The buy button reaches OnBuy only after Start has run.
        btn_buy.onClick += OnBuy;
    }
    private void OnBuy(GameObject go)
    {
        if (onBuyDelegate != null)
        {
            onBuyDelegate(_nDataID);
            return;
        }
        bool isAc = false;
        // If NpcID is one of _pickUpSixItem's keys, the store ID is matched by item alone
        // (AngellShopItemBuyId) rather than by NPC and item (ItemBuyId).
        if (AngellShopManager.Instance._pickUpSixItem != null)
        {
            foreach (int id in AngellShopManager.Instance._pickUpSixItem.Keys)
            {
                if (NpcID == id)
                {
                    isAc = true;
                }
            }
        }
        if (isAc)
        {
            BuyItemFrame.BuyItemID = AngellShopItemBuyId;
        }
        else
        {
            BuyItemFrame.BuyItemID = ItemBuyId;
        }
        // BuyItemID is a static set just before the frame is shown, so the buy frame can read
        // which store entry to buy.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
    }

    /// <summary>
    /// inputNum is the quantity, storeid the NpcStore key, index selects the CostNum entry that
    /// prices it, and acId is forwarded to the server request. A storeid of -1 returns at once with
    /// no message.
    /// </summary>
    public static void BuyItem(int inputNum, InvGameItem sellItem,int storeid = -1,int index = 0, int acId = -1)
    { 
        if (storeid == -1)
        {
            return;
        }
        int packNum = 0;
        // Free bag slots for the item's type; compared with packNum below.
        int remainNum = Hero.MyHero.EmptySlot((int)sellItem.baseItem.type);
        // packNum is the number of bag slots the purchase needs. Stackable items need
        // ceil(inputNum / numberOfStack): 25 units with a stack of 10 gives 2.5, rounded up to 3.
        // Non-stacking items need one slot per unit. With no itemconfig entry, packNum stays 0 and
        // the slot check passes. The else below pairs with the inner if.
        if (itemconfig.dic.ContainsKey(sellItem.baseItem.uid))
            if ((int)itemconfig.dic[sellItem.baseItem.uid].numberOfStack > 1)
            {
                float result = (float)inputNum / ((int)itemconfig.dic[sellItem.baseItem.uid].numberOfStack);
                packNum = Mathf.CeilToInt(result);
            }
            else
            {
                packNum = inputNum;
            }
         // With enough slots the balance checks run; otherwise the bag-full message shows and
         // nothing is bought.
         if (packNum <= remainNum)
         {
             //检查货币
             if (NpcStore.dic[storeid].CostType == 1)
             {
                 // Each branch compares the needed total, CostNum[index] times inputNum, with the
                 // matching balance; a price of 50 for 3 units needs 150. Types 1 to 5 are tested
                 // by literal value and the rest by CostMoneyType. A type matching no branch skips
                 // the check.
                 if (Hero.MyHero.Gold < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == 2)
             {
                 if (Hero.MyHero.Gem < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     // A gem shortage goes to the exchange manager's handler instead of a floating
                     // message.
                     ExchangeManager.MyExchangeManager.OnGemLack(); 
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == 3)
             {
                 if (Hero.MyHero.myRoleData.Energy < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == 4)
             {
                 if (Hero.MyHero.myRoleData.CourageMedal < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {                     
                     UIFontEffectManager.AddFontEffect("NotEnoughCM", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == 5)
             {
                 if (Hero.MyHero.myRoleData.InheritCrystal < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughIC", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == (int)CostMoneyType.COST_ARENAPOINT)//竞技之星判定
             {
                 if (Hero.MyHero.myRoleData.ArenaPoint < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughAP", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == (int)CostMoneyType.COST_GUILD_CONTRIBUTION)
             {
                 // Contribution is looked up for the hero's role ID through the guild manager.
                 int tempGuildContri = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);

                 if (tempGuildContri < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }
             else if (NpcStore.dic[storeid].CostType == (int)CostMoneyType.COST_GuildMerit)
             {
                 int tempGuildMerit = Hero.MyHero.RoleLoginData.GuildcCrrency;

                 if (tempGuildMerit < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughGuildMerit", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return; 
                 }
             }
             else if (NpcStore.dic[storeid].CostType == (int)CostMoneyType.COST_LOTTERY_SCORE)
             {
                 // Lottery score is the first temp value of the currently selected activity.
                 int score = ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0];
                 if (score < NpcStore.dic[storeid].CostNum[index] * inputNum)
                 {
                     UIFontEffectManager.AddFontEffect("NotEnoughLotteryScore", null, true, 3f, 0.2f, 0, 0.3f, 0);
                     return;
                 }
             }

             // Online, the request goes to the server and nothing is added or charged here. It is
             // sent only when the item has an itemconfig entry.
             if (Game.Instance.NetWorkOk())//联网处理
             {
                    if (itemconfig.dic.ContainsKey(sellItem.baseItem.uid))
                    { 
                        if ((int)sellItem.baseItem.type == (int)N_Item_Type.TIMEFASHION)
                        {
                            // An owned copy of this time-limited fashion whose end time falls
                            // after year 3000 counts as permanent, so the purchase is refused.
                            InvGameItem tempInvGameItem = FashionManager.MyFashionManager.GetFashionItem((int)sellItem.baseItem.uid);
                            if (tempInvGameItem != null)
                            {
                                //永久时装的检测
                                if (tempInvGameItem.m_EndTime != null && tempInvGameItem.m_EndTime.Value.Year > 3000)
                                {
                                    UIFontEffectManager.AddFontEffect("FashionForever", null, true, 3f, 0.2f, 0f, 0.3f, 0f);
                                    return;
                                }
                            }
                            ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
                            // The cost index travels as a byte under the info key; other item
                            // types send no table.
                            table[(int)GameReturnKey.info] = (byte)index;
                            NetLogic.Instance.CostMoneyAndOther((int)CostMoneyAndGetItemType.COST_COUNT, storeid, inputNum, table, acId);    
                        }
                        else
                        {
                            NetLogic.Instance.CostMoneyAndOther((int)CostMoneyAndGetItemType.COST_COUNT, storeid, inputNum, null, acId);    
                        }
                    
                    }
             }
             else //单机处理 
             {
                 // Offline, items are added and currency charged only while the package frame is
                 // active.
                 PackageFrame packFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME) as PackageFrame;
                 if (packFrame.bActive)
                 {
                     if (itemconfig.dic.ContainsKey(sellItem.baseItem.uid))
                     {
                         //如果物品不可叠加
                         if ((int)itemconfig.dic[sellItem.baseItem.uid].numberOfStack <= 1)
                         {
                             // Non-stacking items are added one at a time, each as its own item,
                             // with a pickup message for each one added.
                             for (int i = 0; i < inputNum; ++i)//处理将一件物品分为多个格子存储
                             {
                                 InvGameItem realItem = InvGameItem.createNewItem((int)sellItem.baseItem.uid, 1);
                                 if (InvGameItem.AddItemToPack(realItem))
                                 { 
                                    String itemName = Localization.instance.Get(realItem.baseItem.name);
                                    UIFontEffectManager.AddFontEffect("GetItem", new string[] { "[" + realItem.ItemColorHex + "]" + itemName + "[-]", realItem.m_ItemNum.ToString() }, true, 3f, 0.2f, 0f, 0.3f, 0f);
                                 }
                             }
                         }
                         else
                         {
                             InvGameItem realItem = InvGameItem.createNewItem((int)sellItem.baseItem.uid, 1);
                             // Stackable items are added as a single item whose count is the whole
                             // quantity.
                             realItem.m_ItemNum = inputNum;
                             if (InvGameItem.AddItemToPack(realItem))
                             { 
                                 String itemName = Localization.instance.Get(realItem.baseItem.name);
                                 UIFontEffectManager.AddFontEffect("GetItem", new string[] { "[" + realItem.ItemColorHex + "]" + itemName + "[-]", realItem.m_ItemNum.ToString() }, true, 3f, 0.2f, 0f, 0.3f, 0f);
                             }
                         }     
                         //计算钱和其他属性
                         if (sellItem.BuyCostType == (int)CostMoneyType.COST_GOLD)
                         {
                             // The local charge comes from the sold item's own BuyCostType and
                             // BuyCostNum. Only gold, gems, energy and courage medals are
                             // deducted.
                             Hero.MyHero.Gold -= sellItem.BuyCostNum * inputNum;
                         }
                         else if (sellItem.BuyCostType == (int)CostMoneyType.COST_GAMEMONEY)
                         {
                             Hero.MyHero.Gem -= sellItem.BuyCostNum * inputNum;
                         }
                         else if (sellItem.BuyCostType == (int)CostMoneyType.COST_ENERGY)
                         {
                             Hero.MyHero.myRoleData.Energy -= sellItem.BuyCostNum * inputNum;
                         }
                         else if (sellItem.BuyCostType == (int)CostMoneyType.COST_COURAGEMEDAL)
                         {
                             Hero.MyHero.myRoleData.CourageMedal -= sellItem.BuyCostNum * inputNum;
                         }
                     }

                 }
             }
         }
         else
         {
             UIFontEffectManager.AddFontEffect("backpackFull", null, true, 3f, 0.2f, 0, 0.3f, 0);
         }
     }
    /// <summary>
    /// Returns the last NpcStore key whose NPCID equals NpcID and whose ItemId equals the display
    /// item's uid, or -1 when none match; BuyItem returns at once for a store ID of -1.
    /// </summary>
    int ItemBuyId
    {
        get
        {
            int tempID = -1;
            foreach (int id in NpcStore.dic.Keys)
            {
                if (NpcID == NpcStore.dic[id].NPCID && (int)m_RealItem.baseItem.uid == NpcStore.dic[id].ItemId)
                {
                    tempID = id;
                }
            }
            return tempID;
        }
    }
    /// <summary>
    /// Same as ItemBuyId but matches only the sold item's ID, whatever the NPC. It also returns -1
    /// when nothing matches.
    /// </summary>
    int AngellShopItemBuyId
    {
        get
        {
            int tempID = -1;
            foreach (int id in NpcStore.dic.Keys)
            {
                if (sellItem.ItemID == NpcStore.dic[id].ItemId)
                {
                    tempID = id;
                }
            }
            return tempID;
        }
    }
    /// <summary>
    /// Fills the quantity prompt with the most units the hero's gems can pay for at ItemCost,
    /// capped at 999999, along with the matching total. For example, 1000 gems at 30 each gives 33
    /// units and a total of 990. args is not read.
    /// </summary>
    void OnMax(object[] args)
    {
        int max = Hero.MyHero.Gem / sellItem.ItemCost;
        if (max>999999)
        {
            max = 999999;
        }
        MessageBox.InputText = max.ToString();
        int totalCost = max*sellItem.ItemCost;
        MessageBox.InputChangeTextReplaceText = new string[] { totalCost.ToString() };
        MessageBox.InputChangeTextKey = "BuyCost";
    }
    /// <summary>
    /// Reads the typed quantity; unparsable text becomes 0. If that quantity costs more than the
    /// balance, the input is rewritten to the affordable count. For example, cost 30, balance 100
    /// and input 5 needs 150, so the input becomes 3 and the total 90.
    /// </summary>
    void OnInputChage(object[] args)
    {
        int cutNum;
        int.TryParse(MessageBox.InputText, out cutNum);
        int totalC = 0;
        // Only gold and gems supply a balance. For other currencies totalC stays 0, so any
        // positive quantity is cut to 0.
        if (sellItem.CostType == (int)CostMoneyType.COST_GOLD)
        {
            totalC = Hero.MyHero.Gold;
        }
        else if (sellItem.CostType == (int)CostMoneyType.COST_GAMEMONEY)
        {
            totalC = Hero.MyHero.Gem;
        }
        if (sellItem.ItemCost * cutNum > totalC)
        {
            int fix = totalC / sellItem.ItemCost;
            MessageBox.InputText = fix.ToString();
            cutNum = fix;
        }
        int _totalCost = sellItem.ItemCost * cutNum;
        MessageBox.InputChangeTextReplaceText = new string[] { _totalCost.ToString() };
        MessageBox.InputChangeTextKey = "BuyCost";
    }
    /// <summary>
    /// Reads both m_RealItem and sellItem, so it runs from the SellItem setter after both are
    /// assigned.
    /// </summary>
    void UpdateShow()
    {
        name.Key = m_RealItem.name;
        UILabel lb = name.gameObject.GetComponent<UILabel>();
        lb.color = m_RealItem.ItemColor;
        // The shopLv text gets the item's level limit as its replacement value.
        loc_lv.RepacleText = new string[] { m_RealItem.ItemLimitLevelBase.ToString() };
        loc_lv.Key = "shopLv";
        // Equipment shows its stat lines. Other items show their localized description, formatted
        // with ReplaceText when it is present.
        if (m_RealItem.IsEquipment())
        {
            lb_attr.text = GenerateBaseStr();
        }
        else
        {
            if (m_RealItem.ReplaceText!=null)
            {
                lb_attr.text = string.Format(Localization.instance.Get(m_RealItem.baseItem.description),m_RealItem.ReplaceText);
            }
            else
            {
                lb_attr.text = Localization.instance.Get(m_RealItem.baseItem.description);
            }
        }
        // Shown price is ItemCost times rebate, truncated toward zero; 99 at 0.8 shows 79.
        Money.text = ((int)(sellItem.ItemCost * rebate)).ToString();
        CostType.spriteName = GetSpriteName(sellItem.CostType);
    }

    /// <summary>
    /// Maps a CostMoneyType value to its currency sprite name. An unknown type logs an error and
    /// returns an empty string.
    /// </summary>
    static public string GetSpriteName(int type)
    {
        switch (type)
        {
            case (int)CostMoneyType.COST_GOLD: return "Gold"; ;
            case (int)CostMoneyType.COST_GAMEMONEY: return "Diamond";
            case (int)CostMoneyType.COST_ENERGY: return "yuanshengnengliang";
            case (int)CostMoneyType.COST_COURAGEMEDAL: return "rongzhejiangzhang";
            case (int)CostMoneyType.COST_INHERIT: return "shuijing";
            case (int)CostMoneyType.COST_GUILD_CONTRIBUTION: return "GuildContribution";
            case (int)CostMoneyType.COST_ARENAPOINT: return "ArenaPoint";
            case (int)CostMoneyType.COST_GuildMerit: return "guildspirit01";
            case (int)CostMoneyType.COST_LOTTERY_SCORE: return "TreeScore";
        }

        UTools.__LogError("出售类型不存在，当前类型为:" + type);

        return string.Empty;
    }

    //生成装备的基本描述
    string GenerateBaseStr()
    {
        // For each stat, the role value is stored first. A positive UI value then overwrites it
        // under the same property-name key, so the UI value wins when both are positive. Stats
        // that are zero or below in both are left out.
        InvGameItem realItem = m_RealItem;
        Dictionary<string, string> PropertyName2ValueNameTable = new Dictionary<string, string>();
            
        float fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_Attack, false);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_Attack)] = fValue.ToString();
        }
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_Attack);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_Attack)] = fValue.ToString();
        }

         //处理防御值
        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_ArmorClass, false);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_ArmorClass)] = fValue.ToString();
        }
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_ArmorClass);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_ArmorClass)] = fValue.ToString();
        }

        // 最大血量
        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_HP, false);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_HP)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_HP);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_HP)] = fValue.ToString();

        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_AllRes, false);
        string strText = string.Empty;
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_AllRes)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_AllRes);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_AllRes)] = fValue.ToString();

        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_FireRes, false);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_FireRes)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_FireRes);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_FireRes)] = fValue.ToString();

        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_WaterRes, false);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_WaterRes)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_WaterRes);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_WaterRes)] = fValue.ToString();

        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_LightRes, false);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_LightRes)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_LightRes);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_LightRes)] = fValue.ToString();

        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_PoisonRes, false);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_PoisonRes)] = fValue.ToString();
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_PoisonRes);
        if (fValue > 0)
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_PoisonRes)] = fValue.ToString();

        // 暴击
        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_CriClass, false);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_CriClass)] = fValue.ToString();
        }
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_CriClass);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_CriClass)] = fValue.ToString();
        }

        // 回避
        fValue = realItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_DodgeClass, false);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_DodgeClass)] = fValue.ToString();
        }
        fValue = realItem.GetBaseAttrDataForUI(ItemAddAttr.ItemAttr_DodgeClass);
        if (fValue > 0)
        {
            PropertyName2ValueNameTable[EquipPropertyDefine.Instance.getEquipPropertyName((int)ItemAddAttr.ItemAttr_DodgeClass)] = fValue.ToString();
        }


        // Builds one "name:value" line per entry in the dictionary's enumeration order, with a
        // newline before every entry except the first. Each key goes through Localization before
        // it is written.
        int index = 0;
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> keyValue in PropertyName2ValueNameTable)
        {
            if (0 != index)
            {
                sb.Append("\n");
            }

            sb.Append(Localization.instance.Get(keyValue.Key));
            sb.Append(":");
            sb.Append(keyValue.Value);
            index += 1;
        }

        return sb.ToString();
    }
}
