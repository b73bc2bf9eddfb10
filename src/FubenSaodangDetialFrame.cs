/*
 * Drives a Unity/NGUI panel that starts, watches and stops repeated automatic clears of a
 * single-player copy handled by CopyManager. Start subscribes to three CopyManager events, and
 * OnDestroy removes them. Each onFinishCleanout rebuilds the loot list with one extra row for the
 * run in progress. onFinishAllCleanout rebuilds the list without that row and sets m_ClearStatus,
 * which the next Update uses to return m_Status to NOTHING. m_Status decides which rows and timer
 * labels the refresh methods show. Repostion and checkFrameNum let Update keep the loot list
 * scrolled to its end for a few frames after each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Frame shown for copy types SINGLE_MAN and SINGLE_HERO. For any other
/// UINewFuBenFrame.copyStatus.m_nCopyType, activation lays nothing out and Begin never starts a
/// run.
/// </summary>
public class FubenSaodangDetialFrame : IFrame
{
    /// <summary>
    /// SAODANG is set when Begin hands a run to CopyManager. NOTHING is set by Stop, or by Update
    /// after a whole batch finishes.
    /// </summary>
    public enum STATUS
    {
        SAODANG,
        NOTHING,
    }

    public UILocalize loc_Des;

    public UIEventListener btn_Saodang;
    public UIEventListener btn_CancelSaodang;
    public UIEventListener btn_ImmStop;

    public UIDynamicListDragPannel detialDyPannel;
    public UIDynamicListDragPannel fubenDyPannel;

    /// <summary>
    /// Index 0 requests selling and index 1 requests disenchanting, so Begin needs at least two
    /// entries. They are locked while runs come in and unlocked on activation or batch end.
    /// </summary>
    public UICheckbox[] checks;
    /// <summary>
    /// Index 0 means the maximum count capped at 10, index 1 one run, index 2 three runs. Begin
    /// uses the last checked box.
    /// </summary>
    public UICheckbox[] numChecks;


    public GameObject numChoicRoot;

    public UILocalize numLeft;

    public GameObject NormalGo;
    public GameObject HeroGo;

    public UILocalize loc_Title;
    public UILocalize loc_LV;
    public UILocalize loc_physics;
    public UILocalize loc_HeroInfor;
    public UISlider sl_Exp;
    public UILabel lb_Exp;

    private int m_copyId = 0;

    public UILabel lb_Time;
    public UILabel lb_Time_Hero;

    /// <summary>
    /// Holds the labels for the three numChecks choices, so it needs at least three entries.
    /// </summary>
    public UILocalize[] loc_normalChoices;

    private STATUS m_Status = STATUS.NOTHING;

    public STATUS Status
    {
        get { return m_Status; }
    }

    /// <summary>
    /// While true, Update keeps scrolling detialDyPannel to its end. It is set after each list
    /// rebuild and on activation.
    /// </summary>
    [HideInInspector]
    [NonSerialized]
    public bool Repostion = true;

    /// <summary>
    /// Number of extra frames Update keeps scrolling to the end once no run is active. UpdateLoot
    /// resets it to 5.
    /// </summary>
    private int checkFrameNum = 5;

    /// <summary>
    /// Set from the CopyManager callback and cleared by the next Update. The status reset and
    /// refresh therefore happen in the frame loop, not inside the event.
    /// </summary>
    private bool m_ClearStatus = false;

    /// <summary>
    /// The three handlers added here must match the removals in OnDestroy. Otherwise CopyManager
    /// keeps calling into a destroyed frame.
    /// </summary>
    protected override void Start()
    {
        CopyManager.MyCopyManager.onFinishCleanout += UpdateLoot;
        CopyManager.MyCopyManager.onFinishAllCleanout += onFinishAllCleanOut;
        CopyManager.MyCopyManager.onUseGP += UpdatePoint;

        btn_Saodang.onClick += OnSaoDang;

        // Cancel ends the batch through Stop, which also restores the idle buttons.
        btn_CancelSaodang.onClick += (GameObject go) => {
            Stop();
        };

        // Only asks CopyManager to finish quickly. Buttons and list change later, through the
        // manager's events.
        btn_ImmStop.onClick += (GameObject go) => {
            CopyManager.MyCopyManager.ApplyQuickCleanout();
        };

        base.Start();
    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.onFinishCleanout -= UpdateLoot;
        CopyManager.MyCopyManager.onFinishAllCleanout -= onFinishAllCleanOut;
        CopyManager.MyCopyManager.onUseGP -= UpdatePoint;
    }

    /// <summary>
    /// Passed as a callback to ShowUI. Once the copy frame is shown, it restores that frame's type
    /// from FubenFrame.m_fubenType.
    /// </summary>
    void OnShowReturn()
    {
        FuBenFrameNew show = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        show.SetType(FubenFrame.m_fubenType);
    }

    public void Return()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnShowReturn, false);
    }


    /// <summary>
    /// Handler for the end of a whole batch. It unlocks the options and restores the idle buttons.
    /// m_Status is not changed here; the flag makes Update do that.
    /// </summary>
    void onFinishAllCleanOut()
    {
        foreach (var box in checks)
        {
            box.CheckEanble = true;
        }

        btn_Saodang.gameObject.SetActive(true);
        btn_ImmStop.gameObject.SetActive(false);
        btn_CancelSaodang.gameObject.SetActive(false);

        m_ClearStatus = true;

        // Unlike UpdateLoot, this builds exactly one row per gain, so the in-progress row
        // disappears.
        UpdateFinishLoot();
    }

    /// <summary>
    /// If both option boxes are checked, disenchant wins because it is tested second. If neither is
    /// checked, type stays TYPE_NOTHING.
    /// </summary>
    void Begin()
    {
        HandleType type = HandleType.TYPE_NOTHING;

        if (checks[0].isChecked)
            type = HandleType.TYPE_SELL;

        if (checks[1].isChecked)
            type = HandleType.TYPE_DISENCHANT;

        int time = 0;

        // Only the two single types pick a count. Any other type leaves time at 0, so Begin takes
        // the not-enough-points branch.
        switch ((FubenFrameType)UINewFuBenFrame.copyStatus.m_nCopyType)
        {
            case FubenFrameType.SINGLE_MAN:
            case FubenFrameType.SINGLE_HERO:	
                // The loop does not break, so the highest checked index decides. If no box is
                // checked, time stays 0.
                for(int i = 0; i < numChecks.Length; i++)
                {
                    if (numChecks[i].isChecked)
                    {
                        switch (i)
                        {
                            case 0:
                                int maxNum = CopyManager.MyCopyManager.GetMaxCleanoutNum(CopyManager.m_CopyCanCleanout[0]);

                                // Caps the maximum choice at 10 runs. For example, maxNum 14 gives
                                // 10 and maxNum 6 gives 6.
                                time = maxNum > 10 ? 10 : maxNum;
                                break;
                            case 1:
                                time = 1;
                                break;
                            case 2:
                                time = 3;
                                break;
                        }
                    }
                }
                break;
            default:
                break;
        }

        // Only point type 2 is checked, at 5 points per run. For example, three runs need 15 and
        // ten runs need 50.
        int gp = Hero.MyHero.AttrData.GetHeroGamePoint(2);
        // time > 0 stops a zero-run request from starting. That case falls through to the message
        // and the purchase prompt.
        if (gp >= 1 * 5 * time && time > 0)
        {
            m_Status = STATUS.SAODANG;
            CopyManager.MyCopyManager.StartCleanout(time, type);
        }
        else
        {
            // Event arguments are the text key, null and true. After the message, the purchase
            // flow for points is opened.
            object[] args = new object[] { "NotEnoughGP", null, true };

            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
            VIPManager.MyVIPManager.ApplyBuyGamePoint();
            return;
        }

        // Reached only after a successful start, since the else branch returns.
        m_Status = STATUS.SAODANG;
    }

    /// <summary>
    /// args[0] and args[1] must be boxed ints, or the unboxing casts throw. args[0] is the amount
    /// to buy and args[1] is compared against the hero's gems as the cost.
    /// </summary>
    void OnBuyCopyTime(object[] args)
    {
        if ((int)args[1] > Hero.MyHero.Gem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3, 0.2f, 0, 0.3f, 0, false, false);
            return;
        }

        // With no network, nothing is sent and no feedback is given.
        if (Game.Instance.NetWorkOk())
        {
            int nNum = (int)args[0];

            NetLogic.Instance.CostMoneyAndOther(41, nNum, -1, null);

            // The callback is invoked with true only after the request has been sent, and only if
            // one is registered.
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    /// <summary>
    /// Sets the status before telling CopyManager to stop, then shows the idle buttons. The option
    /// boxes stay locked until OnActive or onFinishAllCleanOut unlocks them.
    /// </summary>
    void Stop()
    {
        m_Status = STATUS.NOTHING;
        CopyManager.MyCopyManager.StopCleanout();

        btn_Saodang.gameObject.SetActive(true);
        btn_ImmStop.gameObject.SetActive(false);
        btn_CancelSaodang.gameObject.SetActive(false);
    }

    void OnSaoDang(GameObject go)
    {
        Begin();
    }

    /// <summary>
    /// Stops any active run before hiding every frame.
    /// </summary>
    void Close(GameObject go)
    {
        Stop();

        CommonUIManager.Instance.HideAll();
    }

    /// <summary>
    /// Handler for onUseGP. It refreshes the three choice labels and the point total. It reads
    /// m_CopyCanCleanout[0] without a count check, so the list must be non-empty.
    /// </summary>
    void UpdatePoint()
    {
        byte count = 0;
        int maxNum = CopyManager.MyCopyManager.GetMaxCleanoutNum(CopyManager.m_CopyCanCleanout[0]);
        int needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        // Each choice label gets two values, the run count and its point cost from
        // GetNeedGamePoint.
        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangMaxNumChoice";

        count = 1;
        maxNum = 1;
        needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangNumChoice";

        count = 2;
        maxNum = 3;
        needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangNumChoice";

        // Both point types are added and shown against the sum of both maxima. For example, 30 +
        // 20 of 60 + 60 shows "50/120".
        var gp = Hero.MyHero.AttrData.GetHeroGamePoint(1)
               + Hero.MyHero.AttrData.GetHeroGamePoint(2);

        loc_physics.RepacleText = new string[1] { gp.ToString() + "/" + (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02).ToString() };
        loc_physics.Key = "GamePoint";
    }

    /// <summary>
    /// Refreshes the header (experience, level, points), the rows that depend on status, the
    /// remaining count and the choice labels.
    /// </summary>
    void UpdateSingleNormalInfor()
    {
        float value = 1.0f;

        // Guards the division. When GetUpLevelExp is 0 or less the bar shows full. For example,
        // 300 of 1200 gives 0.25.
        if (Hero.MyHero.GetUpLevelExp() > 0)
        {
            value = (float)Hero.MyHero.Exp / (float)Hero.MyHero.GetUpLevelExp(); 
        }

        // Widgets are written only when their value changed.
        if (sl_Exp.sliderValue != value)
            sl_Exp.sliderValue = value;

        String str = Hero.MyHero.Exp.ToString() + "/" + Hero.MyHero.GetUpLevelExp().ToString();

        if (str != lb_Exp.text)
            lb_Exp.text = str;


        loc_LV.RepacleText = new string[1] { Hero.MyHero.Level.ToString() };
        loc_LV.Key = "HeroLV";

        var gp = Hero.MyHero.AttrData.GetHeroGamePoint(1)
                + Hero.MyHero.AttrData.GetHeroGamePoint(2);

        loc_physics.RepacleText = new string[1] { gp.ToString() + "/" + (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02).ToString() };
        loc_physics.Key = "GamePoint";


        // The choice row is visible only while idle, and the remaining-count and timer labels only
        // while a run is active. The activeSelf tests avoid toggling objects that are already in
        // the right state.
        if(numChoicRoot.activeSelf && m_Status == STATUS.SAODANG)
        {
            numChoicRoot.SetActive(false);
        }
        if (!numChoicRoot.activeSelf && m_Status == STATUS.NOTHING)
        {
            numChoicRoot.SetActive(true);
        }

        if (!numLeft.gameObject.activeSelf && m_Status == STATUS.SAODANG)
        {
            numLeft.gameObject.SetActive(true);
            lb_Time.gameObject.SetActive(true);
        }
        if (numLeft.gameObject.activeSelf && m_Status == STATUS.NOTHING)
        {
            numLeft.gameObject.SetActive(false);
            lb_Time.gameObject.SetActive(false);
        }

        numLeft.RepacleText = new string[1] { CopyManager.MyCopyManager.m_nCleanoutTime.ToString() };
        numLeft.Key = "SaoDangNumLeft";

        // With no copy listed, the choice labels keep their previous text.
        if (CopyManager.m_CopyCanCleanout.Count == 0)
            return;

        byte count = 0;
        int maxNum = CopyManager.MyCopyManager.GetMaxCleanoutNum(CopyManager.m_CopyCanCleanout[0]);
        int needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangMaxNumChoice";

        count = 1;
        maxNum = 1;
        needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangNumChoice";

        count = 2;
        maxNum = 3;
        needGP = CopyManager.MyCopyManager.GetNeedGamePoint(CopyManager.m_CopyCanCleanout[0], maxNum);

        loc_normalChoices[count].RepacleText = new string[2] { maxNum.ToString(), needGP.ToString() };
        loc_normalChoices[count].Key = "SaodangNumChoice";
    }

    /// <summary>
    /// Refreshes the same header as the normal view, then fills fubenDyPannel with one row per
    /// listed copy showing its name key and "Lv n".
    /// </summary>
    void UpdateSingleHeroInfor()
    {
        float value = 1.0f;

        if (Hero.MyHero.GetUpLevelExp() > 0)
        {
            value = (float)Hero.MyHero.Exp / (float)Hero.MyHero.GetUpLevelExp(); 
        }

        if (sl_Exp.sliderValue != value)
            sl_Exp.sliderValue = value;

        String str = Hero.MyHero.Exp.ToString() + "/" + Hero.MyHero.GetUpLevelExp().ToString();

        if (str != lb_Exp.text)
            lb_Exp.text = str;


        loc_LV.RepacleText = new string[1] { Hero.MyHero.Level.ToString() };
        loc_LV.Key = "HeroLV";

        var gp = Hero.MyHero.AttrData.GetHeroGamePoint(1)
                + Hero.MyHero.AttrData.GetHeroGamePoint(2);

        loc_physics.RepacleText = new string[1] { gp.ToString() + "/" + (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02).ToString() };
        loc_physics.Key = "GamePoint";


        if (numChoicRoot.activeSelf && m_Status == STATUS.SAODANG)
        {
            numChoicRoot.SetActive(false);
        }
        if (!numChoicRoot.activeSelf && m_Status == STATUS.NOTHING)
        {
            numChoicRoot.SetActive(true);
        }

        if (!lb_Time_Hero.gameObject.activeSelf && m_Status == STATUS.SAODANG)
        {
            lb_Time_Hero.gameObject.SetActive(true);
        }
        if (lb_Time_Hero.gameObject.activeSelf && m_Status == STATUS.NOTHING)
        {
            lb_Time_Hero.gameObject.SetActive(false);
        }

        int count = CopyManager.m_CopyCanCleanout.Count;

        // Create(count) must leave at least count children in Childs, since the loop indexes them
        // directly.
        fubenDyPannel.Create(count);

        List<GameObject> list = fubenDyPannel.Childs;

        for (int i = 0; i < count; i++)
        {
            GameObject go = list[i];
            UIKeyValue value1 = go.GetComponent<UIKeyValue>();

            int id = CopyManager.m_CopyCanCleanout[i];

            value1.key.Key = CopyManager.MyCopyManager.GetCopyName(id);
            value1.value.text = "Lv " + CopyManager.MyCopyManager.GetCopyLevel(id);

            // Each row's table is laid out before the root table, then ResetPosition scrolls back
            // to the start.
            go.GetComponent<UITable>().Reposition();
        }

        fubenDyPannel.root.gameObject.GetComponent<UITable>().Reposition();

        fubenDyPannel.ResetPosition();
    }

    /// <summary>
    /// Both single types use the normal refresh. Other types refresh nothing.
    /// </summary>
    void UpdateSingleInfor()
    {
        switch ((FubenFrameType)UINewFuBenFrame.copyStatus.m_nCopyType)
        {
            case FubenFrameType.SINGLE_MAN:
            case FubenFrameType.SINGLE_HERO:	
                UpdateSingleNormalInfor();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resets to the idle normal layout, then fills it. The title is set only when at least one
    /// copy is listed.
    /// </summary>
    void ActiveSingleNormal()
    {
        NormalGo.SetActive(true);
        HeroGo.SetActive(false);
        numChoicRoot.SetActive(true);
        numLeft.gameObject.SetActive(false);
        lb_Time.gameObject.SetActive(false);
        lb_Time_Hero.gameObject.SetActive(false);

        btn_Saodang.gameObject.SetActive(true);
        btn_ImmStop.gameObject.SetActive(false);
        btn_CancelSaodang.gameObject.SetActive(false);

        UpdateSingleInfor();

        if (CopyManager.m_CopyCanCleanout.Count > 0)
        {
            int id = CopyManager.m_CopyCanCleanout[0];
            loc_Title.Key = CopyManager.MyCopyManager.GetCopyTitleName(id);
        }
    }

    /// <summary>
    /// Idle layout for the hero view, with the choice row hidden. It indexes m_CopyCanCleanout[0]
    /// unguarded, so the list must be non-empty.
    /// </summary>
    void ActiveSingleHero()
    {
        NormalGo.SetActive(false);
        HeroGo.SetActive(true);
        numChoicRoot.SetActive(false);
        numLeft.gameObject.SetActive(false);
        lb_Time.gameObject.SetActive(false);
        lb_Time_Hero.gameObject.SetActive(false);

        btn_Saodang.gameObject.SetActive(true);
        btn_ImmStop.gameObject.SetActive(false);
        btn_CancelSaodang.gameObject.SetActive(false);

        UpdateSingleHeroInfor();

        int id = CopyManager.m_CopyCanCleanout[0];
        loc_Title.Key = CopyManager.MyCopyManager.GetCopyTitleName(id);
    }

    /// <summary>
    /// On show, this unlocks the options, shows the description and empties the loot list with
    /// Create(0). Hiding does nothing beyond the base class.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            foreach (var box in checks)
            {
                box.CheckEanble = true;
            }

            loc_Des.gameObject.SetActive(true);

            detialDyPannel.Create(0);

            switch ((FubenFrameType)UINewFuBenFrame.copyStatus.m_nCopyType)
            {
                case FubenFrameType.SINGLE_MAN:
                case FubenFrameType.SINGLE_HERO:
                    ActiveSingleNormal();
                    break;
                default:
                    break;
            }

            Repostion = true;
        }
    }




    /// <summary>
    /// Builds one row per gain, numbered from 1, for a finished batch.
    /// </summary>
    void UpdateFinishLoot()
    {
        UpdateSingleInfor();

        List<CleanoutGain> list = CopyManager.MyCopyManager.GetLoot();

        detialDyPannel.Create(list.Count);

        List<GameObject> childs = detialDyPannel.Childs;

        for (int i = 0; i < list.Count; i++)
        {
            CleanoutGain cg = list[i];

            UIFubenSaodangDetial panel1 = childs[i].GetComponent<UIFubenSaodangDetial>();

            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();

            List<loot> normalLoot = cg.NormalLoot;
            List<loot> saleLoot = cg.SaleLoot;
            List<loot> disenLoot = cg.DisenchantLoot;

            int num = 0;

            // Each item is formatted as "[color]name  +num[-]" using NGUI color markup, with two
            // spaces between items. For example, two items give "[c1]A  +2[-]  [c2]B  +1[-]".
            foreach (var l in normalLoot)
            {
                if (num != 0)
                {
                    builder.Append("  ");
                }

                builder.Append("[");
                builder.Append(l.GetLootColor());
                builder.Append("]");
                builder.Append(l.GetLootName());
                builder.Append("  +");
                builder.Append(l.m_nNum.ToString());
                builder.Append("[-]");

                num++;
            }

            num = 0;

            foreach (var l in disenLoot)
            {
                if (num != 0)
                {
                    builder1.Append("  ");
                }

                builder1.Append("[");
                builder1.Append(l.GetLootColor());
                builder1.Append("]");
                builder1.Append(l.GetLootName());
                builder1.Append("  +");
                builder1.Append(l.m_nNum.ToString());
                builder1.Append("[-]");

                num++;
            }

            num = 0;
            foreach (var l in saleLoot)
            {
                if (num != 0)
                {
                    builder2.Append("  ");
                }

                builder2.Append("[");
                builder2.Append(l.GetLootColor());
                builder2.Append("]");
                builder2.Append(l.GetLootName());
                builder2.Append("  +");
                builder2.Append(l.m_nNum.ToString());
                builder2.Append("[-]");

                num++;
            }

            // SetContent takes the disenchant text before the sale text, then the normal-loot
            // text. Swapping the builders puts text in the wrong fields.
            panel1.SetContent(i + 1, cg.m_nExp, cg.m_nMoney, builder1.ToString(), builder2.ToString(), builder.ToString(), cg.m_nSp, cg.m_nGem);
        }

        Repostion = true;
    }


    /// <summary>
    /// Handler for each finished run. It locks the options, shows the stop and cancel buttons,
    /// hides the description and rebuilds the list.
    /// </summary>
    void UpdateLoot()
    {
        foreach (var box in checks)
        {
            box.CheckEanble = false;
        }

        if (btn_Saodang.gameObject.activeSelf)
            btn_Saodang.gameObject.SetActive(false);

        if (!btn_ImmStop.gameObject.activeSelf)
            btn_ImmStop.gameObject.SetActive(true);

        if (!btn_CancelSaodang.gameObject.activeSelf)
            btn_CancelSaodang.gameObject.SetActive(true);

        loc_Des.gameObject.SetActive(false);

        UpdateSingleInfor();

        List<CleanoutGain> list = CopyManager.MyCopyManager.GetLoot();

        // The extra row after the finished gains stands for the run still in progress.
        detialDyPannel.Create(list.Count + 1);

        List<GameObject> childs = detialDyPannel.Childs;

        int i = 0;

        for (; i < list.Count; i++)
        {
            CleanoutGain cg = list[i];

            UIFubenSaodangDetial panel1 = childs[i].GetComponent<UIFubenSaodangDetial>();

            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();

            List<loot> normalLoot = cg.NormalLoot;
            List<loot> saleLoot = cg.SaleLoot;
            List<loot> disenLoot = cg.DisenchantLoot;

            int num = 0;

            foreach (var l in normalLoot)
            {
                if (num != 0)
                {
                    builder.Append("  ");
                }

                builder.Append("[");
                builder.Append(l.GetLootColor());
                builder.Append("]");
                builder.Append(l.GetLootName());
                builder.Append("  +");
                builder.Append(l.m_nNum.ToString());
                builder.Append("[-]");

                num++;
            }

            num = 0;

            foreach (var l in disenLoot)
            {
                if (num != 0)
                {
                    builder1.Append("  ");
                }

                builder1.Append("[");
                builder1.Append(l.GetLootColor());
                builder1.Append("]");
                builder1.Append(l.GetLootName());
                builder1.Append("  +");
                builder1.Append(l.m_nNum.ToString());
                builder1.Append("[-]");

                num++;
            }

            num = 0;
            foreach (var l in saleLoot)
            {
                if (num != 0)
                {
                    builder2.Append("  ");
                }

                builder2.Append("[");
                builder2.Append(l.GetLootColor());
                builder2.Append("]");
                builder2.Append(l.GetLootName());
                builder2.Append("  +");
                builder2.Append(l.m_nNum.ToString());
                builder2.Append("[-]");

                num++;
            }

            panel1.SetContent(i + 1, cg.m_nExp, cg.m_nMoney, builder1.ToString(), builder2.ToString(), builder.ToString(), cg.m_nSp, cg.m_nGem);
        }

        // btn_Saodang was hidden above, so this branch always runs. It gives the trailing row its
        // 1-based number; for example, after 2 gains that row gets IsFighting 3.
        if (!btn_Saodang.gameObject.activeSelf)
        {
            UIFubenSaodangDetial panel11 = childs[i].GetComponent<UIFubenSaodangDetial>();

            panel11.IsFighting = i + 1;
        }

        // Lets Update keep scrolling for up to 5 frames after status returns to NOTHING.
        checkFrameNum = 5;

        Repostion = true;
    }

    public void SetSaodang(int copyId)
    {
        m_copyId = copyId;
    }

    protected override void Update()
    {
        base.Update();

        // Handles batch completion in the frame loop. Setting NOTHING before the refresh makes the
        // choice row reappear and hides the timer labels.
        if (m_ClearStatus)
        {
            m_ClearStatus = false;

            m_Status = STATUS.NOTHING;

            UpdateSingleInfor();
        }

        // cleanoutcd is shown as minutes and seconds. For example, 125 shows "02:05".
        if (lb_Time.gameObject.activeSelf)
            lb_Time.text = string.Format("{0:D2}:{1:D2}", (CopyManager.MyCopyManager.cleanoutcd / 60), (CopyManager.MyCopyManager.cleanoutcd % 60));

        if (lb_Time_Hero.gameObject.activeSelf)
            lb_Time_Hero.text = string.Format("{0:D2}:{1:D2}", (CopyManager.MyCopyManager.cleanoutcd / 60), (CopyManager.MyCopyManager.cleanoutcd % 60));

        // While a run is active, the list snaps to its end every frame unless the user is pressing
        // it. When idle, it snaps for at most checkFrameNum more frames. A press or a used-up
        // counter clears Repostion until the next rebuild sets it again.
        if (Repostion)
        {
            if (m_Status == STATUS.SAODANG && !detialDyPannel.mPressed)
            {
                detialDyPannel.SetToEnd();
            }
            else if (checkFrameNum > 0 && !detialDyPannel.mPressed)
            {
                detialDyPannel.SetToEnd();

                checkFrameNum--;
            }
            else
            {
                Repostion = false;
            }
        }
    }
}
