/*
 * Displays the login gift chest by filling slots from ExchangeManager's chest items and revealing
 * them as award events arrive. Activation redraws the opened slots and the login-day and gamble
 * counters. Each single award refreshes the counters and reveals one slot, which is marked double
 * when the manager says so. When the all-awards event fires, the remaining empty slots are filled
 * after m_allItemTime seconds. Event handlers added in OnLoad are removed in OnDestroy.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 登陆赠送奖品页面
/// </summary>
public class LoginGiftFrame : IFrame
{
    public float m_allItemTime = 2.0f;        //全显示领取时间
    private float dispalyAllGapTime = 0.3f;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll();
        };

        ExchangeManager.MyExchangeManager.onGotAwardItem += onGotAwardItem;
        ExchangeManager.MyExchangeManager.onGotAllAwardItem += onGotAllAwardItem;
    }

    //全显示功能
    void onGotAllAwardItem()
    {
        // Invoke calls the method by name after m_allItemTime seconds.
        Invoke("DisplayAll",m_allItemTime);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            RefreshItems();
            RefreshNum();
        }
    }

    private void onGotAwardItem(int index)
    {
        RefreshNum();
        slots[index].ShowSlot();

        if (ExchangeManager.MyExchangeManager.IsDouleItem)
        {
            slots[index].ShowDouble();
        }
    }
    private void DisplayAll()
    {
        // Slots that already hold an item keep it; only empty slots get their chest item, marked
        // as not got.
        for (int i = 0; i < ExchangeManager.MyExchangeManager.ItemInChest.Length; i++)
        {
            if (slots[i].ObItem == null)
            {
                slots[i].mIndex = i;
                slots[i].ObItem = ExchangeManager.MyExchangeManager.ItemInChest[i];
                slots[i].Got = false;
            }      
        }
    }
    void OnDestroy()
    {
        ExchangeManager.MyExchangeManager.onGotAwardItem -= onGotAwardItem;
        ExchangeManager.MyExchangeManager.onGotAllAwardItem -= onGotAllAwardItem;
    }

    private void RefreshItems()
    {
        StopCoroutine("DisplayAll");
        // slots must have at least as many entries as ItemInChest, because each chest index
        // addresses a slot directly.
        for (int i = 0; i < ExchangeManager.MyExchangeManager.ItemInChest.Length; i++)
        {
            slots[i].mIndex = i;
            if (ExchangeManager.MyExchangeManager.Opened(i))
            {
                slots[i].ObItem = ExchangeManager.MyExchangeManager.ItemInChest[i];
                slots[i].Got = ExchangeManager.MyExchangeManager.TodayGot(i);
            }
            else
            {
                slots[i].ObItem = null;
            }
        }
    }

    private void RefreshNum()
    {
        // Picks the day sprite: 1 day gives index 0, 3 days give 2, and anything above 3 stays at
        // 2; 0 days give -1, which enables no sprite.
        int index = ExchangeManager.MyExchangeManager.m_nLoginContinueDays > 3 ? 2 : ExchangeManager.MyExchangeManager.m_nLoginContinueDays - 1;
        for (int i = 0; i < sp_Days.Length; i++)
        {
            sp_Days[i].enabled = index == i;
        }

        lb_Left.text = ExchangeManager.MyExchangeManager.m_nLoginGambleLeftTime.ToString();
    }

    public UILoginGiftSlot[] slots;
    public UILabel lb_Left;
    public UILocalize[] loc_DayNum;
    public UIEventListener btn_Close;
    public UISprite[] sp_Days;
}
