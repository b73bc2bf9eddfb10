/*
 * Shows one mine slot and its action button. Assigning Mine stores the mine and runs UpdateInfor,
 * which sets the sidekick marker and the owner name (green for the hero's guild). It also sets the
 * sprites for the mine's money type and the button text, sprite and visibility for the mine state.
 * ShowProtectedTimeLeft turns on the protection countdown object go_FP for digging mines and other
 * players' mines, and while go_FP is active Update rewrites the remaining time each frame.
 * Clicking the button picks the request from the mine state: occupy, collect the award or recover.
 */
using UnityEngine;
using System;

public class UIMineSlot : MonoBehaviour
{
    #region 挖矿
    public int slot = 0;
    public UIEventListener btn;
    public UILocalize loc_btn;
    public UISprite sp_btn;

    public GameObject go_Obatian;
    public UILabel lb_Obtain;

    public GameObject go_FP;

    public GameObject go_Sidekick;

    public UILabel lb_Fp;

    public UILabel lb_Name;

    private SingleMine m_Mine;
    public GameObject go_Name;
    public GameObject go_Gold;

    public UISprite sp_Mine;
    public UISprite sp_MoneyType;


    public SingleMine Mine
    {
        set
        {
            m_Mine = value;
            UpdateInfor();
        }
    }

    void Start()
    {
        btn.onClick += OnBtn;
    }

    void Update()
    {
        // Runs only while go_FP is active; when time runs out it turns go_FP off, which stops
        // these updates until UpdateInfor shows it again.
        if (m_Mine != null && go_FP.activeSelf)
        {

            TimeSpan _time = m_Mine.ProtectdTimeLeft();

            if (_time.TotalSeconds > 0)
            {
                go_FP.SetActive(true);

                if (_time.Days > 0)
                {
                    // A day or more prints total hours without padding, e.g. 1 day 3 h 5 min 9 s
                    // gives "27:5:9".
                    lb_Fp.text = (_time.Days * 24 + _time.Hours) + ":" + _time.Minutes + ":" + _time.Seconds;
                }
                else
                {
                    // Under a day, the TimeSpan text, e.g. "03:05:09", is parsed as a time of day
                    // and printed as HH:mm:ss.
                    lb_Fp.text = System.Convert.ToDateTime(m_Mine.ProtectdTimeLeft().ToString()).ToString("HH:mm:ss");
                }
            }
            else
            {
                go_FP.SetActive(false);
                lb_Fp.text = "00:00:00";
            }
        }
    }

    private void OnBtn(GameObject go)
    {
        if (m_Mine == null) { return; }

        switch (m_Mine.m_State)
        {
            case MineState.Mine_Other:
                // A protected mine cannot be taken: a floating "StillInProtectedTime" message is
                // shown and no request is sent.
                if (m_Mine.leftProtectedTimeInSeconds > 0)
                {
                    object[] p1 = new object[] { "StillInProtectedTime", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
                    return;
                }

                m_Mine.ApplyOccupy();

                break;

            case MineState.Mine_Mine_Digging:
                m_Mine.ApplyGetAward();
                break;
            case MineState.Mine_Mine_Over:
                m_Mine.ApplyRecoverMine();
                break;
            // Any other state, including Mine_None, requests to occupy.
            default:
                m_Mine.ApplyOccupy();
                break;
        }
    }

    private void OnClickCallBack()
    {
        // Passes the current mine to the mine description frame fetched from CommonUIManager.
        MineDesFrame mdf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MINE_DES_FRAME) as MineDesFrame;

        mdf.Mine = m_Mine;
    }

    /// <summary>
    /// NGUI's UICamera sends OnClick to the clicked object; if the hero already holds a mine other
    /// than this slot, a three-second "MineHavedTip" message is shown.
    /// </summary>
    private void OnClick()
    {
        if (null != MineManager.MyMineManager.MyMine)
        {
            if (slot != MineManager.MyMineManager.MyMine.nID)
            {
                UIFontEffectManager.AddFontEffect("MineHavedTip", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0);

                return;

            }
        }
    }

    /// <summary>
    /// Hides the button when the hero holds a different mine and shows it when the hero holds none.
    /// When the held mine is this slot, the button stays as the caller set it.
    /// </summary>
    private void ActiveOrDeActiveBtn()
    {
        if (null != MineManager.MyMineManager.MyMine)
        {
            if (slot != MineManager.MyMineManager.MyMine.nID)
            {
                btn.gameObject.SetActive(false);
            }
        }
        else
        {
            btn.gameObject.SetActive(true);
        }
    }

    private void ShowProtectedTimeLeft()
    {
        // Making go_FP active lets Update start refreshing; the branch below turns it off again
        // when no protection time is left.
        if (!go_FP.activeSelf) go_FP.SetActive(true);

        TimeSpan _time = m_Mine.ProtectdTimeLeft();

        if (_time.TotalSeconds > 0)
        {
            go_FP.SetActive(true);

            if (_time.Days > 0)
            {
                lb_Fp.text = (_time.Days * 24 + _time.Hours) + ":" + _time.Minutes + ":" + _time.Seconds;
            }
            else
            {
                lb_Fp.text = System.Convert.ToDateTime(m_Mine.ProtectdTimeLeft().ToString()).ToString("HH:mm:ss");
            }
        }
        else
        {
            go_FP.SetActive(false);
            lb_Fp.text = "00:00:00";
        }
    }

    private void RefreshMineKind()
    {
        // Only gem, spirit and gold are mapped; other money types keep the previous sprites.
        switch (m_Mine.moneyType)
        {
            case MoneyType.MoneyType_Gem:

                sp_Mine.spriteName = "mine_02";
                sp_MoneyType.spriteName = "Diamond";

                break;
            case MoneyType.MoneyType_Spirit:

                sp_Mine.spriteName = "mine_01";
                sp_MoneyType.spriteName = "lingqizhi";

                break;
            case MoneyType.MoneyType_Gold:

                sp_Mine.spriteName = "mine_04";
                sp_MoneyType.spriteName = "Gold";

                break;
        }
    }

    private void UpdateInfor()
    {
        // An id of -1 or below means there is no sidekick.
        if (m_Mine.m_SidekickID > -1)
        {
            go_Sidekick.SetActive(true);
        }
        else
        {
            go_Sidekick.SetActive(false);
        }

        if (!string.IsNullOrEmpty(m_Mine.PlayerName))
        {
            lb_Name.text = m_Mine.PlayerName;

            // -1 means no guild, so a guildless owner is never shown green, even when the hero's
            // id is also -1.
            if (m_Mine.m_nGuildID != -1 && Hero.MyHero.RoleLoginData.guildID == m_Mine.m_nGuildID)
            {
                lb_Name.color = Color.green;
            }
            else
            {
                lb_Name.color = Color.white;
            }

            if (!go_Name.activeSelf) go_Name.SetActive(true);
        }
        else
        {
            if (go_Name.activeSelf) go_Name.SetActive(false);
        }

        RefreshMineKind();

        switch (m_Mine.m_State)
        {
            case MineState.Mine_None:
                {
                    if (!btn.gameObject.activeSelf) btn.gameObject.SetActive(true);

                    loc_btn.Key = "CaptureIng";
                    sp_btn.spriteName = "P2boxbutton12";

                    lb_Obtain.text = m_Mine.rewardMoney.ToString();


                    if (go_Gold.activeSelf) go_Gold.SetActive(false);

                    ActiveOrDeActiveBtn();
                    // An unowned mine shows no countdown.
                    if (go_FP.activeSelf) go_FP.SetActive(false);
                }
                break;
            case MineState.Mine_Mine_Digging:
                {
                    if (!btn.gameObject.activeSelf) btn.gameObject.SetActive(true);

                    loc_btn.Key = "Digging";
                    sp_btn.spriteName = "button08";
                    lb_Obtain.text = m_Mine.rewardMoney.ToString();

                    if (!go_Gold.activeSelf) go_Gold.SetActive(true);

                    ActiveOrDeActiveBtn();

                    ShowProtectedTimeLeft();
                }
                break;
            case MineState.Mine_Other:
                {
                    // The button starts hidden for another player's mine; ActiveOrDeActiveBtn
                    // shows it again only when the hero holds no mine.
                    if (btn.gameObject.activeSelf) btn.gameObject.SetActive(false);

                    lb_Obtain.text = m_Mine.rewardMoney.ToString();
                    loc_btn.Key = "RobOtherMine";


                    if (!go_Gold.activeSelf) go_Gold.SetActive(true);

                    ActiveOrDeActiveBtn();
                    ShowProtectedTimeLeft();
                }
                break;
            case MineState.Mine_Mine_Over:
                {
                    if (!btn.gameObject.activeSelf) btn.gameObject.SetActive(true);

                    loc_btn.Key = "PickMine";
                    sp_btn.spriteName = "button04";

                    lb_Obtain.text = m_Mine.rewardMoney.ToString();

                    if (!go_Gold.activeSelf) go_Gold.SetActive(true);

                    ActiveOrDeActiveBtn();
                }
                break;
        }


    }
    #endregion
}
