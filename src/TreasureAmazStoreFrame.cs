/*
 * Runs a six-slot store for one NPC at a time. AngellShopManager.OnRefreshItems calls
 * UpdateItemShow with an NPC ID. That method fills one slot per config ID picked for the NPC and
 * disables items already in the bought set. A slot's buy event opens a confirmation box, and on
 * confirm OnApplyBuyItem checks the balance with CheckCostMoneyEnough before asking
 * ArChangeManager to buy.
 */
using UnityEngine;

public class TreasureAmazStoreFrame : IFrame
{
    public UIEventListener btn_Close;

    public UIStore[] _lstItemSlots;
    private const int MAX_RANDOM_STORE_ITEM_COUNT = 6;

    /// <summary>
    /// NPC whose items were last shown. It is static, so every instance shares it.
    /// </summary>
    public static int currentNpcId;

    static UIEventListener.VoidDelegate vm;

    /// <summary>
    /// Each subscription made here is removed again in OnDestroy.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

        AngellShopManager.Instance.OnRefreshItems += UpdateItemShow;

        for (int i = 0; i < _lstItemSlots.Length; i++)
        {
            _lstItemSlots[i].onBuyDelegate += OnClickBuyItem;
        }
    }

    protected override void Start()
    {
        base.Start();

        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
        }
    }
    
    /// <summary>
    /// Fills slots in the order of the NPC's config IDs, starting at index 0, and makes each filled
    /// slot visible. Slots beyond the NPC's item count keep their earlier state.
    /// </summary>
    public void UpdateItemShow(int npcId)
    {
        currentNpcId = npcId;

        var temp = AngellShopManager.Instance._pickUpSixItem;
        foreach (var key in temp.Keys)
        {
            if (npcId == key)
            {
                var temp2 = temp[key];
                int index = 0;
                foreach (var confId in temp2.Keys)
                {
                    bool bEnable = true;
                    var go = _lstItemSlots[index];
                    // A null bought set counts as nothing bought, so the slot stays enabled.
                    if (ArChangeManager.Instance.boughtItemIdSet != null
                        && ArChangeManager.Instance.boughtItemIdSet.Contains(confId))
                    {
                        bEnable = false;
                    }
                    ShowItemSlot(go, true);
                    FillItemSlot(go, confId, bEnable, npcId);
                    index++;
                }
            }
        }
            
        
        
    }

    /// <summary>
    /// A config ID with no config leaves the slot untouched. The price is the unit cost times the
    /// item count, so a cost of 20 for 5 items gives 100.
    /// </summary>
    void FillItemSlot(UIStore itemSlot, int nConfigID, bool bEnable, int npcId)
    {
        AngellShopItemConfig config = AngellShopManager.Instance.GetItemConfig(nConfigID);
        if (config == null)
        {
            return;
        }

        itemSlot.slot.gameObject.SetActive(true);
        
        SellItem item = new SellItem();
        item.CostType = config.nCostType;
        item.ItemCost = config.nCostCount * config.nItemCount;
        item.ItemID = config.nItemID;

        itemSlot.SellItem = item;
        itemSlot._nDataID = config.nID;
        
        itemSlot.NpcID = npcId;

        UILabel lb = itemSlot.loc_count.GetComponent<UILabel>();
        if (lb != null)
        {
            lb.text = config.nItemCount.ToString();
        }

        EnableItemSlot(itemSlot, bEnable);
    }

    /// <summary>
    /// Does nothing if the slot has no UISetWidgetEnableStatusCom.
    /// </summary>
    void EnableItemSlot(UIStore itemSlot, bool bEnable)
    {
        UISetWidgetEnableStatusCom com = itemSlot.GetComponent<UISetWidgetEnableStatusCom>();
        if (com != null)
        {
            com.EnableItem(bEnable);
        }
    }

    void ShowItemSlot(UIStore itemSlot, bool bShow)
    {
        itemSlot.gameObject.SetActive(bShow);
    }

    void OnDestroy()
    {
        AngellShopManager.Instance.OnRefreshItems -= UpdateItemShow;

        for (int i = 0; i < _lstItemSlots.Length; i++)
        {
            _lstItemSlots[i].onBuyDelegate -= OnClickBuyItem;
        }
    }

    /// <summary>
    /// Builds the confirmation text from the total cost, currency name, count and item name. The
    /// args array holds the config ID, cost type and total cost in that order, and OnApplyBuyItem
    /// reads them by index.
    /// </summary>
    void OnClickBuyItem(int nConfigID)
    {
        // 购买物品
        AngellShopItemConfig buyItemConfig = AngellShopManager.Instance.GetItemConfig(nConfigID);
        if (buyItemConfig == null)
        {
            return;
        }
        
        // 用哪种方式购买
        string costTypeStr = Localization.instance.Get(GetCostTypeKey(buyItemConfig.nCostType));

        
        string costCount = (buyItemConfig.nCostCount * buyItemConfig.nItemCount).ToString();
        string pieceCount = buyItemConfig.nItemCount.ToString();
        string itemName = string.Empty;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt itemId = buyItemConfig.nItemID;
        if (itemconfig.dic.ContainsKey(itemId))
        {
            itemName = Localization.Localize(itemconfig.dic[itemId].name);
        }
        string[] strArr = new string[] { costCount, costTypeStr, pieceCount, itemName };

        MessageBox.Show("Buy", "AngellShopBuyItemTip", strArr, new object[] { nConfigID, buyItemConfig.nCostType, buyItemConfig.nCostCount * buyItemConfig.nItemCount },
            OnApplyBuyItem, null, true);
    }

    void OnApplyBuyItem(object[] args)
    {
        if (CheckCostMoneyEnough((int)args[1], (int)args[2]))
        {
            ArChangeManager.Instance.ApplyTreasureAmazShopBuyItem((int)args[0]);
        }
    }

    /// <summary>
    /// Compares the balance of the given currency with the total cost and shows a notice when it is
    /// short; a gem shortfall calls ExchangeManager.OnGemLack instead. A balance equal to the cost
    /// is enough, and any currency type without a branch passes.
    /// </summary>
    public static bool CheckCostMoneyEnough(int nCostType, int nCostTotal)
    {

        if (nCostType == (int)MoneyType.MoneyType_Gold)
        {
            if (Hero.MyHero.Gold < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_Gem)
        {
            if (Hero.MyHero.Gem < nCostTotal)
            {
                ExchangeManager.MyExchangeManager.OnGemLack();
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_Energy)
        {
            if (Hero.MyHero.myRoleData.Energy < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_CourageMedal)
        {
            if (Hero.MyHero.myRoleData.CourageMedal < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughCM", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_InheritCrystal)
        {
            if (Hero.MyHero.myRoleData.InheritCrystal < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughIC", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_AP)
        {
            if (Hero.MyHero.myRoleData.ArenaPoint < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughAP", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_Gvalue)
        {
            int nResCount = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
            if (nResCount < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if (nCostType == (int)MoneyType.MoneyType_GuildCurrency)
        {
            int nResCount = Hero.MyHero.RoleLoginData.GuildcCrrency;
            if (nResCount < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGuildMerit", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }
        }
        else if(nCostType == (int)MoneyType.MoneyType_DrawCouponActId)
        {
            // The lottery score is the first temp value of the selected activity.
            int nResCount = ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0];
            if(nResCount < nCostTotal)
            {
                
                UIFontEffectManager.AddFontEffect("NotEnoughLotteryScore", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// Maps a currency type to its localization key; types without a case return string.Empty.
    /// </summary>
    public static string GetCostTypeKey(int nType)
    {
        MoneyType type = (MoneyType)nType;

        switch (type)
        {
            case MoneyType.MoneyType_Gold: return "bonusGold";
            case MoneyType.MoneyType_Gem: return "bonusDiamond";
            case MoneyType.MoneyType_Energy: return "bonusEnergy";
            case MoneyType.MoneyType_CourageMedal: return "bonusMedal";
            case MoneyType.MoneyType_InheritCrystal: return "bonusCrystal";
            case MoneyType.MoneyType_Spirit: return "bonusReiki";
            case MoneyType.MoneyType_boxsplinter: return "bonusSoul";
            case MoneyType.MoneyType_gamepoint: return "bonusPhysical";
            case MoneyType.MoneyType_peerage: return "bonusPrestige";
        }

        return string.Empty;
    }
}
