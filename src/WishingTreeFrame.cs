/*
 * Wishing-tree lottery screen for the selected activity. Activation stores that activity in the
 * static m_ac and looks up its ActivityConfig into temp. It then fills the event dates, score,
 * gold-draw count and the gift items for the current cost type. Three buttons send draws through
 * ApplyLottery: a single gem draw (type 0), ten gem draws (type 1) and a gold draw (type 2). Each
 * checks the cost at temp.nParam[type], and the gold draw is also limited by temp.nAdditionParam
 * against LotteryCount[2]. onRefreshUI and onRefreshUITen take draw results, update the score and
 * counts, and play obj or obj2. A ten-draw opens the bag content frame with the rewards after 4
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WishingTreeFrame : IFrame
{
    public UIEventListener btn_close;
    public UIEventListener btn_Gold;
    public UIEventListener btn_Gem;
    public UIEventListener btn_GemTen;
    public UIEventListener btn_change;
    public UIEventListener btn_help;
    public UILabel lb_date;
    public UILabel lb_time;
    public UILabel lb_count;
    public UILabel lb_score;

    public UIWishingTreeGiftItem[] items;

    /// <summary>
    /// Static, so the selected activity is shared by every use of this class.
    /// </summary>
    public static SingleActivity m_ac = null;

    public UnityEngine.GameObject obj;
    public UnityEngine.GameObject obj2;

    public static WishingTreeFrame MyWishingTreeFrame = null;
    private void Awake()
    {
        MyWishingTreeFrame = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            obj.SetActive(false);
            obj2.SetActive(false);
            m_ac = ActivityManager.MyActivityManager.m_SelectAc;
            RefreshFrame();
        }
    }

    /// <summary>
    /// Count of gift items filled by RefreshFrame.
    /// </summary>
    int i = 0;
    void Start()
    {
        btn_close.onClick += (GameObject go) =>
        {
            // Closing asks ActivityManager to request activity info again and, when a handler is
            // set, invokes onShaLou with true.
            ActivityManager.MyActivityManager.ApplyActivitiesInfo();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        };

        btn_Gold.onClick += OnBtnGold;
        btn_Gem.onClick += OnBtnGem;
        btn_help.onClick += (GameObject go) =>
            {
                if (ActivityManager.MyActivityManager.m_SelectAc != null)
                {
                    // The rule frame opens with OnCallBack, which fills in the selected activity's
                    // description.
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, OnCallBack);

                }

            }; 
        btn_change.onClick += OnBtnChange;
        btn_GemTen.onClick += OnBtnGemTen;
        // UpdateTime runs every second here. It writes the countdown string to lb_time,
        // and hides it once the event has ended.
        InvokeRepeating("UpdateTime", 0, 1f);
    }
    
    void OnCallBack()
    {
        ActivityRuleFrame mFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame;
        if (mFrame != null)
        {
            mFrame.mKey = ActivityManager.MyActivityManager.m_SelectAc.GetDesc();
            mFrame.SetFrame();
        }
    }

    void OnBtnChange(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WISHING_SCORE_STORE_FRAME);
    }

    void OnBtnGem(GameObject go)
    {
        // LotteryType indexes temp.nParam for the price, and costType 0 is the gem cost.
        LotteryType = 0;
        costType = 0;
        if (Hero.MyHero.Gem < temp.nParam[LotteryType])
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false);
            return;
        }
        ApplyLottery(LotteryType);
    }

    void OnBtnGold(GameObject go)
    {
        LotteryType = 2;
        costType = 1;
        // Gold draws are allowed only while the used count is below the limit: with a limit of 5
        // and 5 used, "NotEnoughLotteryTime" is shown instead.
        if (m_ac.LotteryCount[2] < temp.nAdditionParam)
        {
            if (Hero.MyHero.Gold < temp.nParam[LotteryType])
            {
                UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false);
                return;
            }
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotEnoughLotteryTime", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false);
            return;
        }
        ApplyLottery(LotteryType);
    }

    void OnBtnGemTen(GameObject go)
    {
        if (m_ac == null)
            return;

        if (temp == null)
            return;
        LotteryType = 1;
        costType = 0;
        if (Hero.MyHero.Gem < temp.nParam[LotteryType])
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false);
            return;
        }
        ApplyLottery(LotteryType);
    }

    /// <summary>
    /// Maps months 1 to 12 to three-letter English names; any other value gives "N/A".
    /// </summary>
    string ShowMonthShort(int monthArab)
    {
        string monthEnglish;

        switch (monthArab)
        {
            case 1:
                monthEnglish = "Jan";
                break;
            case 2:
                monthEnglish = "Feb";
                break;
            case 3:
                monthEnglish = "Mar";
                break;
            case 4:
                monthEnglish = "Apr";
                break;
            case 5:
                monthEnglish = "May";
                break;
            case 6:
                monthEnglish = "Jun";
                break;
            case 7:
                monthEnglish = "Jul";
                break;
            case 8:
                monthEnglish = "Aug";
                break;
            case 9:
                monthEnglish = "Sep";
                break;
            case 10:
                monthEnglish = "Oct";
                break;
            case 11:
                monthEnglish = "Nov";
                break;
            case 12:
                monthEnglish = "Dec";
                break;
            default:
                monthEnglish = "N/A";
                break;
        }
        return monthEnglish;
    }

    void RefreshFrame()
    {
        if (m_ac == null)
            return;
        // On a miss TryGetValue sets temp to null, and the frame keeps its previous text.
        if (!ActivityConfig.dic.TryGetValue(m_ac.m_nID, out temp))
            return;
        // Begin and end times are parsed from their string form.
        System.DateTime begin = System.DateTime.Parse(m_ac.m_BeginTime.ToString());
        System.DateTime end = System.DateTime.Parse(m_ac.m_EndTime.ToString());

        // English gets a fixed "EVENT TIME:" line with short month names and days; other languages
        // use the localized "WishingTreeDate" format with numeric month and day.
        if ("English" == Localization.instance.currentLanguage)
            lb_date.text = "EVENT TIME:" + ShowMonthShort(begin.Month) + "-" + begin.Day.ToString() + " UNTIL " + ShowMonthShort(end.Month) + "-" + end.Day.ToString();
        else
            lb_date.text = string.Format(Localization.Localize("WishingTreeDate"), begin.Month.ToString(), begin.Day.ToString(), end.Month.ToString(), end.Day.ToString());
        // The score is the first temporary value, or "0" when the array is empty.
        if (m_ac.m_TempValue.Length > 0)
            lb_score.text = string.Format(Localization.Localize("WishingScore"), m_ac.m_TempValue[0].ToString());
        else
            lb_score.text = string.Format(Localization.Localize("WishingScore"), "0");

        lb_count.text = string.Format(Localization.Localize("WishingLotteryTime"), m_ac.LotteryCount[2].ToString(), temp.nAdditionParam.ToString());
        // The gold button is dimmed once the used count reaches the limit.
        if (temp.nAdditionParam <= m_ac.LotteryCount[2])
        {
            Gray = true;
        }
        else
        {
            Gray = false;
        }
        // LotteryType starts at -1, so the first refresh picks gold while draws remain and gems
        // otherwise; later refreshes keep the last choice.
        if (LotteryType == -1)
        {
            if (m_ac.LotteryCount[2] < temp.nAdditionParam)
            {
                costType = 1;
                LotteryType = 2;
            }
            else
            {
                costType = 0;
                LotteryType = 0;
            }
        }

        i = 0;
        // Gift items take the LuckyTree entries whose CostType matches costType, in dictionary
        // order, so items must have room for all of them.
        foreach (LuckyTree l in LuckyTree.dic.Values)
        {
            if (l.CostType == costType)
            {
                items[i].m_LuckTree = l;
                i++;
            }
        }
    }

    public void onRefreshUI(byte nType, int count, int score)
    {
        if (m_ac.m_TempValue.Length > 0)
            m_ac.m_TempValue[0] = score;
        lb_score.text = string.Format(Localization.Localize("WishingScore"), score.ToString());
        // Only a gold draw (type 2) updates the count. Reaching the limit dims the button and
        // returns before obj is replayed.
        if (nType == 2)
        {
            m_ac.LotteryCount[2] = count;
            lb_count.text = string.Format(Localization.Localize("WishingLotteryTime"), m_ac.LotteryCount[2].ToString(), temp.nAdditionParam.ToString());
            if (temp.nAdditionParam <= count)
            {
                Gray = true;
                return;
            }
            else
            {
                Gray = false;
            }
        }
        NGUITools.ResetGameObject(obj);
    }

    public void onRefreshUITen(int score, int[] nItems)
    {
        if (m_ac.m_TempValue.Length > 0)
            m_ac.m_TempValue[0] = score;

        // After a ten-draw the default draw is chosen again: gold while draws remain, gems
        // otherwise.
        if (m_ac.LotteryCount[2] < temp.nAdditionParam)
        {
            LotteryType = 2;
            costType = 1;
        }
        else
        {
            LotteryType = 0;
            costType = 0;
        }
        lb_score.text = string.Format(Localization.Localize("WishingScore"), score.ToString());
        list.Clear();
        // The reward list is rebuilt from the returned ids, and ids missing from LuckyTree are
        // skipped.
        for (int i = 0; i < nItems.Length; ++i)
        {
            if (LuckyTree.dic.ContainsKey(nItems[i]))
            {
                list.Add(InvGameItem.createNewItem(LuckyTree.dic[nItems[i]].ItemID, LuckyTree.dic[nItems[i]].ItemNum));
            }
        }
        NGUITools.ResetGameObject(obj2);
        StartCoroutine(UpdateTenResult());
    }

    IEnumerator UpdateTenResult()
    {
        // Waits 4 seconds after starting obj2 before opening the bag content frame.
        yield return new WaitForSeconds(4.0f);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag);
    }

    void OnShowBag()
    {
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        frame.Set(list, null, 1);
    }

    void UpdateTime()
    {
        if (m_ac == null)
            return;
        DateTime n = System.DateTime.Parse(m_ac.m_EndTime.ToString());
        if (n > LocalTimeAdjustment.Localtimeadjustment.Now)
        {
            TimeSpan times = n - LocalTimeAdjustment.Localtimeadjustment.Now;
            // Days are folded into the hours, so 1 day, 3 hours, 5 minutes and 9 seconds shows
            // "27:05:09".
            int hour = times.Hours + times.Days * 24;
            int minute = times.Minutes;
            int second = times.Seconds;
            string time = hour < 10 ? ("0" + hour) : hour.ToString();
            time += ":" + (minute < 10 ? ("0" + minute) : minute.ToString());
            time += ":" + (second < 10 ? ("0" + second) : second.ToString());
            lb_time.text = time;
        }
        else
        {
            // Once the end time has passed, the countdown label is hidden.
            lb_time.gameObject.SetActive(false);
        }
    }

    public void ApplyLottery(int nType)
    {
        // The request is sent only when the network check passes; otherwise nothing happens.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.WishingTreeActive(nType, m_ac.m_nID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }

    bool Gray
    {
        set
        {
            // Dimming sets alpha to 0.15 on every widget under the gold button, and clearing it
            // restores 1.
            var v = btn_Gold.gameObject.GetComponentsInChildren<UIWidget>(); 
            foreach (var k in v)
            {
            
                Color col;
                col = k.color;
                col.a = value ? 0.15f : 1f;
                k.color = col;
            }
        }
    }
    /// <summary>
    /// -1 means no draw type has been chosen yet; RefreshFrame fills it on the first refresh.
    /// </summary>
    public int LotteryType = -1;
    public int costType = -1;
    List<InvGameItem> list = new List<InvGameItem>();
    /// <summary>
    /// Configuration of the current activity, loaded by RefreshFrame and read for prices and the
    /// gold-draw limit.
    /// </summary>
    private ActivityConfig temp;
}
