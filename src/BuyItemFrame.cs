/*
 * Purchase dialog for one store entry, chosen by setting the static BuyItemID, which also creates
 * a one-unit BuyItem for display. OnLoad caches checkbox positions and wires the buttons. OnActive
 * resets the quantity to 1 and the price tier m_Index to 0, and adjusts the layout for unlock
 * keys. A quantity in ip_Num goes through RefreshNum, which lowers it to what the player can
 * afford, then RefreshCost, which clamps it to 1..MaxBuyNum and shows the total. CheckBtn then
 * greys the minus and plus buttons.
 */
using System;
using UnityEngine;

public class BuyItemFrame : IFrame
{
    public static InvGameItem BuyItem;

    public UIBagContentSlot slot;

    public UIInput ip_Num;

    public UIEventListener[] btn_Nums;

    public UILabel lb_TotalNum;

    public UIEventListener btn_OK;

    public UIEventListener btn_Cancel;

    public UIEventListener btn_Close;

    public UIEventListener btn_Max;

    public UnityEngine.GameObject[] go_Hides;

    public UnityEngine.GameObject go_CBRoot;

    public UICheckbox[] cb_DaysToBuy;

    public UISprite sp_Cost;

    /// <summary>
    /// Index into the entry's CostNum array, that is, the price tier picked by the checkboxes.
    /// </summary>
    public int m_Index;

    public static int mBuyItemID = 0;
    /// <summary>
    /// Must be set before the frame is shown, because OnActive reads BuyItem. The setter indexes
    /// NpcStore.dic, which throws for an ID not in the dictionary.
    /// </summary>
    public static int BuyItemID
    {
        get { return mBuyItemID; }
        set
        {
            mBuyItemID = value;
            BuyItem = InvGameItem.createNewItem(NpcStore.dic[value].ItemId, 1, 0);
        }
    }

    /// <summary>
    /// The original positions of checkboxes 1 and 2, so the normal layout can be restored after the
    /// key layout moves checkbox 2.
    /// </summary>
    private Vector3[] pos;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (bActive == true)
        {
            // 钥匙
            if (BuyItem.baseItem.type == (int)ItemType.ItemType_CheckPoint_Unlock)
            {

                // For unlock keys: hide the second checkbox, move the third into its place shifted
                // 50 units right, hide go_Hides, and show the checkbox root with the first box
                // checked.
                cb_DaysToBuy[1].gameObject.SetActive(false);
                cb_DaysToBuy[2].transform.localPosition = pos[0] + new Vector3(50, 0, 0);
                for (int i = 0; i < go_Hides.Length; i++)
                {
                    if (null != go_Hides[i])
                    {
                        go_Hides[i].SetActive(false);
                    }
                }
                if (null != go_CBRoot)
                {
                    go_CBRoot.SetActive(true);
                    if (null != cb_DaysToBuy[0])
                    {
                        cb_DaysToBuy[0].isChecked = true;
                    }
                }
            }
            else
            {
                // For other items: restore both checkbox positions, show go_Hides, and hide the
                // checkbox root.
                cb_DaysToBuy[1].gameObject.SetActive(true);
                cb_DaysToBuy[1].transform.localPosition = pos[0];
                cb_DaysToBuy[2].transform.localPosition = pos[1];
                for (int i = 0; i < go_Hides.Length; i++)
                {
                    if (null != go_Hides[i])
                    {
                        go_Hides[i].SetActive(true);
                    }
                }
                if (null != go_CBRoot)
                {
                    go_CBRoot.SetActive(false);
                }
            }
            // Reset before Refresh, so the first total is one unit at tier 0.
            m_Index = 0;
            ip_Num.text = "1";
            Refresh();
            // Items that stack only to 1 get no Max button.
            if (BuyItem.baseItem.numberOfStack == 1)
            {
                btn_Max.gameObject.SetActive(false);
            }
            else
            {
                btn_Max.gameObject.SetActive(true);
            }
        }
    }

    void Refresh()
    {
        slot.contentItem = BuyItem;
        RefreshCost();
    }

    void OnSubmit()
    {
        RefreshNum();
        RefreshCost();
    }

    void RefreshNum() 
    {
        int num = 0;
        try
        {
            // If the text is not a number, the catch writes "1" and the else branch below parses
            // it, so "abc" becomes 1.
            num = Convert.ToInt32(ip_Num.text);
        }
        catch (Exception ex) 
        {
            ip_Num.text = "1";
        }

        if (ip_Num.text == string.Empty || ip_Num.text == null)
        {
            ip_Num.text = "1";
        }
        else
        {
            num = Convert.ToInt32(ip_Num.text);
        }
        if (num <= 0)
        {
            num = 1;
            ip_Num.text = "1";
        }

        // For each currency, when num times the tier price exceeds the balance, num becomes the
        // floor of balance divided by price and a warning shows. For example, gold 250 at price
        // 100 with num 5 gives 500 > 250, so num becomes 2. The result can be 0, which RefreshCost
        // then raises to 1.
        if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_gold)
        {
            if (Hero.MyHero.Gold < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num) 
            {
                num = (int)((float)Hero.MyHero.Gold / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_gem)
        {
            if (Hero.MyHero.Gem < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)Hero.MyHero.Gem / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_Energy)
        {

            if (Hero.MyHero.myRoleData.Energy < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)Hero.MyHero.Energy / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughEnergy", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_CourageMedal)
        {
            if (Hero.MyHero.myRoleData.CourageMedal < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)Hero.MyHero.CourageMedal / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughCM", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_InheritCrystal)
        {
            if (Hero.MyHero.myRoleData.InheritCrystal < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)Hero.MyHero.InheritCrystal / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughIC", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_ArenaPoint)
        {

            if (Hero.MyHero.myRoleData.ArenaPoint < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)Hero.MyHero.ArenaPoint / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughAP", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_GuildContribution)
        {
            int GuildContribu = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
            if ( GuildContribu < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)GuildContribu / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
        else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_GuildorCrrency)
        {
            int guildMerit = Hero.MyHero.RoleLoginData.GuildcCrrency;
            if (guildMerit < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
            {
                num = (int)((float)guildMerit / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
                UIFontEffectManager.AddFontEffect("NotEnoughGuildMerit", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
        }
		else if (NpcStore.dic[mBuyItemID].CostType == (int)GameMoney.type_LotteryTicket)
		{
			// The lottery balance is read from the selected activity, so m_SelectAc must be set
			// for this currency.
			int ticket = ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0];
			if (ticket < NpcStore.dic[mBuyItemID].CostNum[m_Index] * num)
			{
				num = (int)((float) ticket/ (float)NpcStore.dic[mBuyItemID].CostNum[m_Index]);
				UIFontEffectManager.AddFontEffect ("NotEnoughLotteryScore", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
			}
		}
        // Writes the result back, because RefreshCost reads the quantity from the text and not
        // from num.
        ip_Num.text = num.ToString();
    }

    void RefreshCost()
    {
        // Without an item nothing is computed, and CheckBtn is skipped too.
        if (BuyItem == null)
        {
            return;
        }
        try
        {
            int money = NpcStore.dic[mBuyItemID].CostType;
            sp_Cost.spriteName = UIStore.GetSpriteName(money);

            // Clamps the quantity to 1..MaxBuyNum. For example, MaxBuyNum 10 and text "15" give
            // 10, and the total is 10 times the tier price.
            int num = Convert.ToInt32(ip_Num.text);
            if (num <= 0)
            {
                num = 1;
                ip_Num.text = "1";
            }

            if (num > NpcStore.dic[mBuyItemID].MaxBuyNum)
            {
                num = NpcStore.dic[mBuyItemID].MaxBuyNum;
                ip_Num.text = num.ToString();
            }
            int costnum = NpcStore.dic[mBuyItemID].CostNum[m_Index] * num;
            lb_TotalNum.text = costnum.ToString();
        }
        catch (Exception ex)
        {
            // On a parse failure such as empty text, the warning shows only when the checkbox root
            // is hidden (non-key items). The quantity resets to 1 and the one-unit price is shown.
            if (!this.go_CBRoot.activeSelf)
            {
                UIFontEffectManager.AddFontEffect("EnterNum", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            }
            ip_Num.text = "1";
            int money = NpcStore.dic[mBuyItemID].CostType;
            sp_Cost.spriteName = UIStore.GetSpriteName(money);

            int costnum = NpcStore.dic[mBuyItemID].CostNum[m_Index];
            lb_TotalNum.text = costnum.ToString();
        }
        // Runs after both paths, when the text holds a valid number.
        CheckBtn();
    }

    void CheckBtn() 
    {
        int num = Convert.ToInt32(ip_Num.text);
        // Minus greys at 1 or less, and plus greys at MaxBuyNum or more.
        NGUITools.GrayGameObject(btn_Nums[0].gameObject, num <= 1);
        NGUITools.GrayGameObject(btn_Nums[1].gameObject, num >= NpcStore.dic[mBuyItemID].MaxBuyNum);
    }

    public override void OnLoad()
    {
        // Captured here, before any OnActive moves checkbox 2.
        pos = new Vector3[]{
        cb_DaysToBuy[1].transform.localPosition, 
        cb_DaysToBuy[2].transform.localPosition
        };

        btn_Close.onClick += (go) =>
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_Cancel.onClick += (go) =>
        {
            // Only Cancel clears the pending guild store ID, where -1 means none; the close button
            // leaves it as it is.
            if (GuildStoreManage.Instance.BuyGuildStoreItemID != -1)
            {
                GuildStoreManage.Instance.BuyGuildStoreItemID = -1;
            }
            CommonUIManager.Instance.HideTop();
        };

        btn_OK.onClick += (go) =>
        {
            // The selected activity's ID is sent when one exists with a nonzero ID, and -1
            // otherwise.
            if (ActivityManager.MyActivityManager.m_SelectAc != null && ActivityManager.MyActivityManager.m_SelectAc.m_nID != 0)
		    {
			    UIStore.BuyItem(Convert.ToInt32(ip_Num.text),BuyItem , BuyItemID , m_Index , ActivityManager.MyActivityManager.m_SelectAc.m_nID);
		    }
		    else
		    {
			    UIStore.BuyItem(Convert.ToInt32(ip_Num.text),BuyItem , BuyItemID , m_Index , -1);
		    }
            CommonUIManager.Instance.HideTop();
        };

        btn_Nums[0].onClick += (go) =>
        {
            int num = Convert.ToInt32(ip_Num.text);
            // Decrements only above 1, then revalidates against the balance and the buy limit.
            if (num > 1)
            {
                this.ip_Num.text = (--num).ToString();
            }
            RefreshNum();
            RefreshCost();
        };

        btn_Nums[1].onClick += (go) =>
        {
            int num = Convert.ToInt32(ip_Num.text);
            // Increments without a bound, because RefreshNum and RefreshCost then cap the value to
            // the balance and to MaxBuyNum.
            this.ip_Num.text = (++num).ToString();
            RefreshNum();
            RefreshCost();
        };

        btn_Max.onClick += (go) =>
        {
            // If the balance covers MaxBuyNum at the tier price, the quantity is MaxBuyNum;
            // otherwise it is the floor of balance over price. For example, balance 350, price 100
            // and max 10 need 1000, so the quantity is 3.
            int num = SimpleStoreManager.MySimpleStoreManager.GetMoneyByType(NpcStore.dic[mBuyItemID].CostType);
            if (num >= NpcStore.dic[mBuyItemID].CostNum[m_Index] * NpcStore.dic[mBuyItemID].MaxBuyNum)
            {
                ip_Num.text = NpcStore.dic[mBuyItemID].MaxBuyNum.ToString();
            }
            else
            {
                ip_Num.text = ((int)((float)num / (float)NpcStore.dic[mBuyItemID].CostNum[m_Index])).ToString();
            }
            RefreshNum();
            RefreshCost();
        };

        // Routes text changes in the input to OnSubmit on this object, so typed quantities pass
        // the same checks as the buttons.
        this.ip_Num.eventReceiver = this.gameObject;
        this.ip_Num.InputChangeFunctionName = "OnSubmit";

    }

    void OnCheckBoxChange()
    {
        // The first checked box decides the tier. Only RefreshCost runs, so the quantity is not
        // rechecked against the balance at the new price.
        if (this.cb_DaysToBuy[0].isChecked)
        {
            m_Index = 0;
            RefreshCost();
        }
        else if (this.cb_DaysToBuy[1].isChecked)
        {
            m_Index = 1;
            RefreshCost();
        }
        else if (this.cb_DaysToBuy[2].isChecked)
        {
            m_Index = 2;
            RefreshCost();
        }
    }
}
