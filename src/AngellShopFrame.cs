/*
 * Drives a shop panel whose items come from AngellShopManager. OnLoad subscribes to the manager's
 * reset event and to each slot's buy event, and each reset redraws up to six slots from GetItems.
 * Clicking a slot opens a confirmation built from the item config. Confirming runs
 * CheckCostMoneyEnough and, if the balance is enough, sends the purchase through ArChangeManager;
 * the refresh button follows the same path with the manager's gem price. The remaining-time label
 * is rewritten every frame, and OnDestroy removes exactly the handlers OnLoad added, so the two
 * must stay paired.
 */
using static ExchangeManager;
using System.Collections.Generic;
using UnityEngine;

public class AngellShopFrame : IFrame
{
    private const int MAX_RANDOM_STORE_ITEM_COUNT = 6;
    public UIEventListener _btnRefresh;
    public UIEventListener btn_Close;
    public UILabel _lbTimeRemaining;
    /// <summary>
    /// Slot widgets in display order. UpdateItemShow fills them from index 0 and can reach index 5,
    /// so the array needs at least as many entries as items shown.
    /// </summary>
    public UIStore[] _lstItemSlots;

    public AngellShopFrame()
    {
    }

    public override void OnLoad()
    {
        base.OnLoad();
        AngellShopManager.Instance.onResetItems += new AngellShopManager.voidDelgate(this.UpdateItemShow);
        for (int i = 0; i < this._lstItemSlots.Length; i++)
        {
            this._lstItemSlots[i].onBuyDelegate += new UIStore.OnIntDelegate(this.OnClickBuyItem);
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Activating hides the frame's GameObject. UpdateItemShow makes it visible again when the
        // manager raises onResetItems.
        if (active)
        {
            base.gameObject.SetActive(false);
        }
    }

    protected override void Start()
    {
        base.Start();
        this.btn_Close.onClick += delegate (GameObject go) {
            CommonUIManager.Instance.HideAll(false);
        };
        this._btnRefresh.onClick += delegate (GameObject go) {
            // The price is read at click time and passed both as text and as callback data, so
            // OnApplyRefresh checks the same number the player saw.
            int nextRefreshNeedGemCount = AngellShopManager.Instance.NextRefreshNeedGemCount;
            MessageBox.Show("RefreshNow", "CostGemClearAngellCDTime", new string[] { nextRefreshNeedGemCount.ToString() }, new object[] { nextRefreshNeedGemCount }, new MessageBox.MessageBoxCallBack(this.OnApplyRefresh), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
        };
    }

    protected override void Update()
    {
        base.Update();
        this.Update_RemainTime();
    }

    /// <summary>
    /// Reads args in the order OnClickBuyItem packs them: [0] the config ID for the server request,
    /// [1] the cost type and [2] the total cost for the balance check. When the balance is short,
    /// the check shows its own warning and nothing is sent.
    /// </summary>
    private void OnApplyBuyItem(object[] args)
    {
        if (CheckCostMoneyEnough((int) args[1], (int) args[2]))
        {
            ArChangeManager.Instance.ApplyAngellShopBuyItem((int) args[0]);
        }
    }

    private void OnApplyRefresh(object[] args)
    {
        // With null args the refresh is requested without a balance check. Otherwise args[0] is
        // the gem price, and type 2 selects the Gem branch of CheckCostMoneyEnough.
        if (args != null)
        {
            int num = (int) args[0];
            if (!CheckCostMoneyEnough(2, num))
            {
                return;
            }
        }
        ArChangeManager.Instance.ApplyAngellShopRefresh();
    }

    private void OnClickBuyItem(int nConfigID)
    {
        AngellShopItemConfig itemConfig = AngellShopManager.Instance.GetItemConfig(nConfigID);
        // An unknown config ID opens no dialog.
        if (itemConfig != null)
        {
            string costTypeKey = Localization.instance.Get(GetCostTypeKey(itemConfig.nCostType));
            // The shown price is the unit cost times the bundle size: nCostCount 50 and nItemCount
            // 3 show 150. The same product goes into the callback data and into SellItem.ItemCost
            // in FillItemSlot.
            string str2 = (itemConfig.nCostCount * itemConfig.nItemCount).ToString();
            string str3 = itemConfig.nItemCount.ToString();
            // The name stays empty when the item ID has no entry in itemconfig.dic, so the tip
            // still opens with a blank name.
            string v = string.Empty;
            if (itemconfig.dic.ContainsKey(itemConfig.nItemID))
            {
                v = Localization.Localize(itemconfig.dic[itemConfig.nItemID].name);
            }
            // Format arguments for the tip, in order: total cost, localized currency name, bundle
            // count, item name.
            string[] args = new string[] { str2, costTypeKey, str3, v };
            object[] objArray2 = new object[] { nConfigID, itemConfig.nCostType, itemConfig.nCostCount * itemConfig.nItemCount };
            MessageBox.Show("Buy", "AngellShopBuyItemTip", args, objArray2, new MessageBox.MessageBoxCallBack(this.OnApplyBuyItem), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
        }
    }

    private void OnDestroy()
    {
        // Removing a newly built delegate works because removal matches on target and method, not
        // on the instance. This must mirror OnLoad, or the manager keeps calling into a destroyed
        // frame.
        AngellShopManager.Instance.onResetItems -= new AngellShopManager.voidDelgate(this.UpdateItemShow);
        for (int i = 0; i < this._lstItemSlots.Length; i++)
        {
            this._lstItemSlots[i].onBuyDelegate -= new UIStore.OnIntDelegate(this.OnClickBuyItem);
        }
    }

    private void Update_RemainTime()
    {
        // Splits seconds into hours, minutes and seconds by truncation, with 0x0e10 being 3600.
        // For 3725: 1 hour, (3725 - 3600) / 60 = 2 minutes, 125 - 120 = 5 seconds, giving
        // "01:02:05". "d2" only pads, so 100 or more hours print three digits.
        double remainTime = AngellShopManager.Instance.GetRemainTime();
        int num = (int) (remainTime / 3600.0);
        int num2 = (int) ((remainTime - (num * 0x0e10)) / 60.0);
        int num3 = (int) ((remainTime - (num * 0x0e10)) - (num2 * 60));
        if (remainTime == 0.0)
        {
            this._lbTimeRemaining.text = "00:00:00";
        }
        else
        {
            this._lbTimeRemaining.text = num.ToString("d2") + ":" + num2.ToString("d2") + ":" + num3.ToString("d2");
        }
    }

    /// <summary>
    /// Shows the shortage warning for a cost type using the same messages as CheckCostMoneyEnough,
    /// with gems routed to MyExchangeManager.OnGemLack. Types without a case do nothing.
    /// </summary>
    public static void NotEnoughMoneyFontEffect(int nCostType)
    {
        switch ((MoneyType) nCostType)
        {
            case MoneyType.MoneyType_Gold:
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null);
                return;

            case MoneyType.MoneyType_Gem:
                MyExchangeManager.OnGemLack();
                return;

            case MoneyType.MoneyType_Energy:
                UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null);
                return;

            case MoneyType.MoneyType_CourageMedal:
                UIFontEffectManager.AddFontEffect("NotEnoughCM", null);
                return;

            case MoneyType.MoneyType_InheritCrystal:
                UIFontEffectManager.AddFontEffect("NotEnoughIC", null);
                return;

            case MoneyType.MoneyType_ArenaPoint:
                UIFontEffectManager.AddFontEffect("NotEnoughAP", null);
                return;

            case MoneyType.MoneyType_GuildContribution:
                UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null);
                return;

            case MoneyType.MoneyType_GuildMerit:
                UIFontEffectManager.AddFontEffect("NotEnoughGuildMerit", null);
                return;

            case MoneyType.MoneyType_LotteryScore:
                UIFontEffectManager.AddFontEffect("NotEnoughLotteryScore", null);
                return;
        }
    }

    /// <summary>
    /// Hides every slot, so slots past the current item count stay hidden after a reset that brings
    /// fewer items.
    /// </summary>
    private void ResetItemSlotState()
    {
        for (int i = 0; i < this._lstItemSlots.Length; i++)
        {
            this.ShowItemSlot(this._lstItemSlots[i], false);
        }
    }

    /// <summary>
    /// Maps a cost type to the localization key of its currency name, which OnClickBuyItem shows in
    /// the buy tip. Unlisted types return an empty string.
    /// </summary>
    public static string GetCostTypeKey(int nType)
    {
        switch ((MoneyType) nType)
        {
            case MoneyType.MoneyType_Gold:
                return "bonusGold";

            case MoneyType.MoneyType_Gem:
                return "bonusDiamond";

            case MoneyType.MoneyType_Energy:
                return "bonusEnergy";

            case MoneyType.MoneyType_CourageMedal:
                return "bonusMedal";

            case MoneyType.MoneyType_InheritCrystal:
                return "bonusCrystal";

            case MoneyType.MoneyType_Spirit:
                return "bonusReiki";

            case MoneyType.MoneyType_boxsplinter:
                return "bonusSoul";

            case MoneyType.MoneyType_gamepoint:
                return "bonusPhysical";

            case MoneyType.MoneyType_peerage:
                return "bonusPrestige";
        }
        return string.Empty;
    }

    private void UpdateItemShow()
    {
        if (!base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(true);
        }
        this.ResetItemSlotState();
        // Slots follow the dictionary's enumeration order, not key order. A value of 0 shows the
        // item disabled. For {101:1, 102:0}, slot 0 is enabled, slot 1 is shown but disabled and
        // the rest stay hidden. Entries past the sixth are ignored.
        Dictionary<int, int> items = AngellShopManager.Instance.GetItems();
        int num = 0;
        foreach (KeyValuePair<int, int> pair in items)
        {
            if (num >= 6)
            {
                break;
            }
            UIStore itemSlot = this._lstItemSlots[num];
            this.ShowItemSlot(itemSlot, true);
            this.FillItemSlot(itemSlot, pair.Key, (pair.Value != 0) ? true : false);
            num++;
        }
    }

    private void ShowItemSlot(UIStore itemSlot, bool bShow)
    {
        itemSlot.gameObject.SetActive(bShow);
    }

    private void EnableItemSlot(UIStore itemSlot, bool bEnable)
    {
        // A slot without UISetWidgetEnableStatusCom keeps whatever enabled state it had.
        UISetWidgetEnableStatusCom component = itemSlot.GetComponent<UISetWidgetEnableStatusCom>();
        if (component != null)
        {
            component.EnableItem(bEnable);
        }
    }

    private void FillItemSlot(UIStore itemSlot, int nConfigID, bool bEnable)
    {
        AngellShopItemConfig itemConfig = AngellShopManager.Instance.GetItemConfig(nConfigID);
        // A config ID unknown to the manager leaves the slot visible, since UpdateItemShow already
        // showed it, but zeroed and disabled.
        if (itemConfig == null)
        {
            this.ErrorSlotFill(itemSlot);
        }
        else
        {
            itemSlot.slot.gameObject.SetActive(true);
            SellItem item = new SellItem
            {
                CostType = itemConfig.nCostType,
                ItemCost = itemConfig.nCostCount * itemConfig.nItemCount,
                ItemID = itemConfig.nItemID
            };
            itemSlot.SellItem = item;
            itemSlot._nDataID = itemConfig.nID;
            UILabel component = itemSlot.loc_count.GetComponent<UILabel>();
            if (component != null)
            {
                component.text = itemConfig.nItemCount.ToString();
            }
            this.EnableItemSlot(itemSlot, bEnable);
        }
    }

    private void ErrorSlotFill(UIStore itemSlot)
    {
        this.EnableItemSlot(itemSlot, false);
        UILabel component = itemSlot.loc_count.GetComponent<UILabel>();
        if (component != null)
        {
            component.text = "0";
        }
        itemSlot.slot.gameObject.SetActive(false);
        itemSlot.Money.text = "0";
    }

    /// <summary>
    /// Compares the player's balance for one cost type with a total. When it is short, the method
    /// shows the matching warning and returns false. Codes 1–5 check Gold, Gem, Energy,
    /// CourageMedal and InheritCrystal; 16 checks ArenaPoint, 15 guild contribution from
    /// GuildManager, 17 GuildcCrrency and 18 the selected activity's first temp value. Any other
    /// code returns true unchecked. An equal balance passes: 100 against 100 returns true.
    /// </summary>
    public static bool CheckCostMoneyEnough(int nCostType, int nCostTotal)
    {
        if (nCostType == 1)
        {
            if (Hero.MyHero.Gold < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null);
                return false;
            }
        }
        else if (nCostType == 2)
        {
            if (Hero.MyHero.Gem < nCostTotal)
            {
                MyExchangeManager.OnGemLack();
                return false;
            }
        }
        else if (nCostType == 3)
        {
            if (Hero.MyHero.myRoleData.Energy < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null);
                return false;
            }
        }
        else if (nCostType == 4)
        {
            if (Hero.MyHero.myRoleData.CourageMedal < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughCM", null);
                return false;
            }
        }
        else if (nCostType == 5)
        {
            if (Hero.MyHero.myRoleData.InheritCrystal < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughIC", null);
                return false;
            }
        }
        else if (nCostType == 0x10)
        {
            if (Hero.MyHero.myRoleData.ArenaPoint < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughAP", null);
                return false;
            }
        }
        else if (nCostType == 15)
        {
            int guildContribution = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
            if (guildContribution < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null);
                return false;
            }
        }
        else if (nCostType == 0x11)
        {
            int guildcCrrency = Hero.MyHero.RoleLoginData.GuildcCrrency;
            if (guildcCrrency < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGuildMerit", null);
                return false;
            }
        }
        else if (nCostType == 0x12)
        {
            // Needs ActivityManager to have a selected activity whose m_TempValue holds an element
            // 0.
            int num4 = ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0];
            if (num4 < nCostTotal)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughLotteryScore", null);
                return false;
            }
        }
        return true;
    }
}
