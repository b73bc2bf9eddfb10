/*
 * Drives the mine-looting screen from MineManager data. Activation requests all data, calls
 * onShaLou(true) and hides the frame; the page refresh event later calls onShaLou(false) and shows
 * the frame again if it is still active. The buy, detect, obtain and refresh buttons each send a
 * MineManager request, and the first two ask for confirmation first. Every frame the held mine's
 * remaining time is redrawn, and a separate hourly timer counts down the looting hours.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 杀楼界面
/// </summary>
public class LootMineFrame : IFrame
{
    public UILocalize title;
    public UILocalize toLootNum;
    public UILabel lb_Status;
    public UILabel gold;
    public UIEventListener btn_Buy;
    public UIEventListener btn_Obtain;
    public UILabel lb_time;
    public UIEventListener btn_Detect;
    public UIEventListener btn_Refresh;
    public UIMineSlot[] MineSlots;
    public UILabel _lefthour;
    /// <summary>
    /// Last rob count written to toLootNum; starting at -1 makes the first UpdateMyInfor write the
    /// label unless the count is itself -1.
    /// </summary>
    private int toCanLootNum = -1;
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            MineManager.MyMineManager.ApplyAll();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
            // The frame stays hidden until OnRefreshPage activates it again.
            gameObject.SetActive(false);
        }
    }

    void OnBuy(GameObject go)
    {
        // Checks run in order: no purchases left shows a floating notice, too few gems hand off to
        // OnGemLack, and only then does the confirmation box appear.
        if (MineManager.MyMineManager.GetCanBuyRobTime() <= 0)
        {
            object[] args ={ "NotEnoughBuyRobTime",null,true};

            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
            return;
        }

        if (MineManager.MyMineManager.GetRobNeedGem() > Hero.MyHero.Gem)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
            return;
        }

        MessageBox.Show("tip", "BuyLootMineNumTip",
           new string[] { MineManager.MyMineManager.GetRobNeedGem().ToString() },
            null, OnOKBuy, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
           MessageBox.MESSAGE_TYPE.TIP, 6);
    }

    void OnObtain(GameObject go)
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
        MineManager.MyMineManager.ApplyGetLeftAward();
    }

    void OnOKBuy(object[] param)
    {
        MineManager.MyMineManager.ApplyBuyRobTime();
    }

    protected override void Update()
    {
        base.Update();
        UpdateCDTime();
    }

    private void UpdateCDTime()
    {
        if (MineManager.MyMineManager.MyMine == null)
        {
            lb_time.text = "0:0:0";
            return;
        }

        TimeSpan ts = MineManager.MyMineManager.MyMine.LeftTime();
        // Zero or negative spans leave the label as it was last drawn.
        if (ts.TotalMinutes > 0)
        {
            if (ts.Days > 0)
            {
                // Days fold into hours without zero padding: 1 day 3 h 5 m 7 s becomes "27:5:7".
                lb_time.text = (ts.Days * 24 + ts.Hours) + ":" + ts.Minutes + ":" + ts.Seconds;
            }
            else
            {
                // Under a day the span's text, such as "03:05:07", is parsed as a time of day and
                // formatted back as "03:05:07".
                DateTime d = System.Convert.ToDateTime(ts.ToString());
                lb_time.text = d.ToString("HH:mm:ss");
            }
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Buy.onClick += OnBuy;
        MineManager.MyMineManager.onRefreshMyState += UpdateMyInfor;
        MineManager.MyMineManager.onRefreshPage += OnRefreshPage;
        // Assigned with = rather than +=, so this frame replaces any other handler; OnDestroy sets
        // it back to null.
        MineManager.MyMineManager.onRefreshLeftTime = OnRefreshLeftTime;
        btn_Detect.onClick += OnDetect;
        btn_Obtain.onClick += OnObtain;

        btn_Refresh.onClick += delegate(GameObject go)
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
            MineManager.MyMineManager.ApplyRefreshPage();
        };
    }

    //ui弹出时处理_lefthout文字方法

    private void OnRefreshLeftTime()
    {
        // Each call replaces any running CountTime with a new one, so the hours count down once
        // per hour.
        CancelInvoke("CountTime");
        // The zero delay writes the label at once instead of an hour later.
        InvokeRepeating("CountTime", 0f, 3600f);
    }
    //计时方法
    private void CountTime()
    {
        // This also consumes the shared totalseconds: 7300 shows 2 and leaves 3700, the next hour
        // shows 1 and leaves 100, and after that 0 is shown; at 3600 or less nothing is
        // subtracted.
        if (MineManager.MyMineManager.totalseconds <= 3600)
        {
            string seconds = string.Format(Localization.instance.Get("LootLeftTime"), "0");
            _lefthour.text = seconds;

        }
        else
        {
            int h = MineManager.MyMineManager.totalseconds / 3600;
            string minutes = string.Format(Localization.instance.Get("LootLeftTime"), h);
            _lefthour.text = minutes;
            MineManager.MyMineManager.totalseconds -= 3600;
        }
    }

    void OnDestroy()
    {
        MineManager.MyMineManager.onRefreshMyState -= UpdateMyInfor;
        MineManager.MyMineManager.onRefreshPage -= OnRefreshPage;
        // Cleared with = null to match the direct assignment in OnLoad.
        MineManager.MyMineManager.onRefreshLeftTime = null;
    }

    void OnDetect(GameObject go)
    {
        MessageBox.Show("tip", "DeteactMineTip",
            new string[] { 5.ToString() },
            null, OnOkDetect, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
            MessageBox.MESSAGE_TYPE.TIP, 6);
    }

    void OnOkDetect(object[] param)
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
        MineManager.MyMineManager.ApplyObserv();
    }

    void OnRefreshPage()
    {
        // onShaLou(false) is called even when the frame is inactive, before the bActive check.
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        if (!bActive)
        {
            return;
        }
        gameObject.SetActive(true);

        for (int i = 0; i < MineSlots.Length; i++)
        {
            // Each slot's own slot field selects its entry in m_MineArea, so slots need not map to
            // areas in array order.
            MineSlots[i].Mine = MineManager.MyMineManager.m_MineArea[MineSlots[i].slot];
        }
    }

    void UpdateMyInfor()
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        title.RepacleText = new string[] { MineManager.MyMineManager.minLv.ToString(), MineManager.MyMineManager.maxLv.ToString() };
        title.Key = "LootMineTitle";

        if (toCanLootNum != MineManager.MyMineManager.GetCanRobTime())
        {
            toCanLootNum = MineManager.MyMineManager.GetCanRobTime();
            toLootNum.RepacleText = new string[] { toCanLootNum.ToString() };
            toLootNum.Key = "MineLootNum";
        }

        if (MineManager.MyMineManager.MyMine == null)
        {
            lb_Status.text = Localization.instance.Get("UnCapture");
        }
        else
        {
            lb_Status.text = Localization.instance.Get("Captured");
            // Mine types other than these three add no suffix after "Captured".
            switch (MineManager.MyMineManager.MyMine.type)
            {
                case MineType.Mine_Low:
                    lb_Status.text += "  " + Localization.instance.Get("SmallMine");
                    break;

                case MineType.Mine_Medium:
                    lb_Status.text += "  " + Localization.instance.Get("NormalMine");
                    break;

                case MineType.Mine_High:
                    lb_Status.text += "  " + Localization.instance.Get("SuperMine");
                    break;
            }
        }

        // SetActive is called only when the button's visibility differs from m_bCanGet.
        if (btn_Obtain.gameObject.activeSelf != MineManager.MyMineManager.m_bCanGet)
        {
            btn_Obtain.gameObject.SetActive(MineManager.MyMineManager.m_bCanGet);
        }

        gold.text = MineManager.MyMineManager.m_nMyGold.ToString();
    }
}
