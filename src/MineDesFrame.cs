/*
 * Shows one mine's details and the actions the player can take on it. Assigning the Mine property
 * stores the mine and runs UpdateShow once. UpdateShow sets the title, hourly rate, owner and
 * visible buttons from the mine's type and state. Update then redraws the pending amount and
 * remaining time every frame. Each action button sends one request on the stored mine and closes
 * the top frame, so Mine must be set before any button is pressed.
 */
using UnityEngine;
using System;
public class MineDesFrame : IFrame
{
    public UILocalize loc_Title;
    public UIEventListener btn_Close;
    public UILocalize loc_Speed;
    public UILabel lb_Amout;
    public UILabel lb_PlayerName;
    public UILabel lb_time;
    public UILocalize loc_Des;
    public UIEventListener btn_GiveUp;
    public UIEventListener btn_Dig;
    public UIEventListener btn_Rob;
    public UILocalize loc_OneBtn;

    SingleMine m_Mine;

    public SingleMine Mine
    {
        set
        {
            m_Mine = value;
            UpdateShow();
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();

        btn_Close.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_Rob.onClick += (GameObject go) =>
        {
            // One button covers three actions chosen by state: an empty mine is occupied, a
            // finished mine is taken back, and any other state is robbed. Of the states where
            // UpdateShow shows this button, that last branch leaves only Mine_Other.
            if (m_Mine.m_State == MineState.Mine_None)
            {
                m_Mine.ApplyOccupy();
            }
            else if (m_Mine.m_State == MineState.Mine_Mine_Over)
            {
                m_Mine.ApplyRecoverMine();
            }

            else
            {
                m_Mine.ApplyRob();
            }
            CommonUIManager.Instance.HideTop();

        };

        btn_Dig.onClick += (GameObject go) =>
        {
            m_Mine.ApplyGetAward();
            CommonUIManager.Instance.HideTop();

        };
        btn_GiveUp.onClick += (GameObject go) =>
        {
            m_Mine.ApplyRecoverMine();
            CommonUIManager.Instance.HideTop();

        };

    }

    void Update()
    {
        // The frame can exist before a mine is assigned; until then nothing is drawn.
        if (m_Mine == null)
            return;

        // Zero or negative amounts show the NoHave text instead of a number.
        if (m_Mine.GetAward() <= 0)
        {
            lb_Amout.text = Localization.instance.Get("NoHave");
        }
        else
        {
            lb_Amout.text = m_Mine.GetAward().ToString();
        }

        TimeSpan leftTime = m_Mine.LeftTime();

        // Any positive duration counts here, not only whole minutes.
        if (leftTime.TotalMinutes > 0)
        {
            if (leftTime.Days > 0)
            {
                // Days fold into the hour field without zero padding: 1 day, 3 h, 5 min and 9 s
                // shows as 27:5:9.
                lb_time.text = (leftTime.Days * 24 + leftTime.Hours) + ":" + leftTime.Minutes + ":" + leftTime.Seconds;
            }
            else
            {
                // Under a day, the TimeSpan text is parsed as a time of day and printed with
                // two-digit fields, e.g. 03:05:09.
                lb_time.text = System.Convert.ToDateTime(m_Mine.LeftTime().ToString()).ToString("HH:mm:ss");
            }
        }
        else
        {
            lb_time.text = Localization.instance.Get("NoHave");
        }
    }
    void UpdateShow()
    {
        loc_Speed.RepacleText = new string[] { m_Mine.GetAwardEachHour().ToString() };
        loc_Speed.Key = "MineSpeed";

        // A null or empty owner name shows the NoHave text.
        if (string.IsNullOrEmpty(m_Mine.PlayerName))
        {
            lb_PlayerName.text = Localization.instance.Get("NoHave");
        }
        else
        {
            lb_PlayerName.text = m_Mine.PlayerName;
        }

        switch (m_Mine.type)
        {
            case MineType.Mine_High:
                loc_Title.Key = "SuperMine";
                break;
            case MineType.Mine_Medium:
                loc_Title.Key = "NormalMine";
                break;
            // Every type other than high and medium shows the small-mine title.
            default:
                loc_Title.Key = "SmallMine";
                break;
        }

        // States not listed below leave the buttons and texts as they were.
        switch (m_Mine.m_State)
        {
            case MineState.Mine_None:
                {
                    btn_GiveUp.gameObject.SetActive(false);
                    btn_Dig.gameObject.SetActive(false);
                    btn_Rob.gameObject.SetActive(true);

                    loc_Des.Key = "EmptyMineTip";
                    loc_OneBtn.Key = "CaptureIng";
                }
                break;
            case MineState.Mine_Other:
                {
                    btn_GiveUp.gameObject.SetActive(false);
                    btn_Dig.gameObject.SetActive(false);
                    btn_Rob.gameObject.SetActive(true);
                    loc_Des.Key = "OtherMineTip";
                    loc_OneBtn.Key = "robMine";
                }
                break;
            case MineState.Mine_Mine_Over:
                {
                    btn_GiveUp.gameObject.SetActive(false);
                    btn_Dig.gameObject.SetActive(false);
                    btn_Rob.gameObject.SetActive(true);
                    loc_OneBtn.Key = "PickMine";
                    loc_Des.Key = "MyMineTip";
                }
                break;
            // While digging, the single button is hidden, so loc_OneBtn keeps its previous key.
            case MineState.Mine_Mine_Digging:
                {
                    btn_GiveUp.gameObject.SetActive(true);
                    btn_Dig.gameObject.SetActive(true);
                    btn_Rob.gameObject.SetActive(false);
                    loc_Des.Key = "MyMineTip";
                }
                break;
        }


    }
}
