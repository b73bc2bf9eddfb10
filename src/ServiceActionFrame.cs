/*
 * Shows one activity from ActivityManager.MyActivityManager. On activation it takes m_SelectAc and
 * calls OnRefreshUI, which the manager can also trigger through onRefreshUI. OnRefreshUI finds the
 * activity by id and picks one of three views: an announcement for m_nMark 3, a fixed official
 * panel for id 1020, or the action view built by ShowAction. ShowAction fills the title, dates,
 * button, description and counter label. It then reuses pooled gift rows, hides the surplus rows
 * and finishes with UpdateTime. OnLoad wires the buttons and manager events, and OnDestroy drops
 * the manager subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServiceActionFrame : IFrame
{
    public UIEventListener btn_OpenFrame;
    /// <summary>
    /// The activity currently displayed; replaced by OnActive and by a successful id lookup in
    /// OnRefreshUI. Only the button handlers check it for null.
    /// </summary>
    public SingleActivity m_SingleActivity = null;

    public UIGrid titleRoot;
    public UIDraggablePanel title_Pannel;
    public UIDraggablePanel contentPannel;
    public GameObject go_Contents;
    public GameObject go_Menus;
    public UILocalize loc_Title;
    public UILocalize loc_Date;
    public UILocalize loc_DateLeft;
    public UILocalize loc_Content;
    public UILabel loc_MyRecharge;
    public UIGrid gridElem;

    public UILocalize loc_btn_open;

    public GameObject go_Anouce;
    public UILocalize loc_Anounce;
    public UILocalize loc_AnouceTitle;
    public UIEventListener btn_close;
    /// <summary>
    /// Cloned under gridElem whenever more gift rows are needed than the pool holds.
    /// </summary>
    public UIServiceActionElement template;

    public UITableCol ActivityTable;

    private bool m_ShowMenus = false;

    public GameObject obj_Award;
    public UIEventListener btn_PlayerList;

    private List<GameObject> go_LastMenus = new List<GameObject>();
    /// <summary>
    /// Pool of gift rows under gridElem. It grows to the largest gift count shown so far and never
    /// shrinks; rows beyond the current count are hidden.
    /// </summary>
    private List<UIServiceActionElement> mElements = new List<UIServiceActionElement>();

    public GameObject scrollbarR;
    public GameObject officialPannel;

    public UIEventListener btn_1;
    public UIEventListener btn_2;
    public UIEventListener btn_3;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Both views are hidden first, so only the view chosen by OnRefreshUI ends up visible.
            go_Contents.SetActive(false);
            go_Anouce.SetActive(false);
            // OnRefreshUI reads m_nID from this value, so m_SelectAc must be set before the frame
            // is activated.
            m_SingleActivity = ActivityManager.MyActivityManager.m_SelectAc;
            OnRefreshUI(m_SingleActivity.m_nID);
        }
    }

    // Use this for initialization
    protected override void Start()
    {

        base.Start();
    }

    void ShowMenus()
    {
    }

    /// <summary>
    /// Lets other code rebuild the view for the activity already displayed.
    /// </summary>
    public void RequestUpdateContents()
    {
        OnRefreshUI(m_SingleActivity.m_nID);
    }

    void UpdateTime()
    {
        loc_DateLeft.gameObject.SetActive(false);
        if (m_SingleActivity.m_EndTime.HasValue)
        {
            System.DateTime endTime = (System.DateTime)m_SingleActivity.m_EndTime;
            if (m_SingleActivity.IsShowTimeCount)
            {
                // Remaining time is measured against LocalTimeAdjustment's clock; text is produced
                // only while more than zero minutes remain.
                var deltaTime = endTime - LocalTimeAdjustment.Localtimeadjustment.Now;

                if (deltaTime.TotalMinutes > 0)
                {
                    loc_DateLeft.gameObject.SetActive(false);
                    if ("English" == Localization.instance.currentLanguage)
                    {
       
                        string date;
                        string hour;

                        // The plural word is used only when the value is above 1, so exactly 1 day
                        // gives "DAY" and 0 hours gives "HOUR".
                        if (deltaTime.Days > 1)
                        {
                            date = "DAYS";
                        }
                        else
                        {
                            date = "DAY";
                        }

                        if (deltaTime.Hours > 1)
                        {
                            hour = "HOURS";
                        }
                        else
                        {
                            hour = "HOUR";
                        }

                        // Totals above 100 hours are shown as days and hours, otherwise as total
                        // hours. For example, 5 days 3 hours is 123, giving "TIME LEFT:5DAYS AND
                        // 3HOURS". 2 days 4 hours is 52, giving "TIME LEFT:52HOURS".
                        if (((deltaTime.Days*24)+deltaTime.Hours) > 100)
                        {
                            loc_DateLeft.Key = "TIME LEFT:" + deltaTime.Days + date + " AND " + deltaTime.Hours + hour;
                        }
                        else
                        {
                           loc_DateLeft.Key = "TIME LEFT:" + ((deltaTime.Days * 24) + deltaTime.Hours) + "HOURS";
                        }
                        

                    }
                    else
                    {
                        // Other languages fill the ActivityLeftTime template with days, hours,
                        // minutes and seconds, in that order.
                        loc_DateLeft.RepacleText = new string[] { deltaTime.Days.ToString(), deltaTime.Hours.ToString(), deltaTime.Minutes.ToString(), deltaTime.Seconds.ToString() };
                        loc_DateLeft.Key = "ActivityLeftTime";
                    }
                }
            }
            else
            {
                loc_DateLeft.gameObject.SetActive(false);
            }



        }
    }

    void ShowAction()
    {
        if (m_SingleActivity.IsShowAward)
        {
            obj_Award.SetActive(true);
        }
        else
        {
            obj_Award.SetActive(false);
        }

        btn_PlayerList.gameObject.SetActive(false);
        // The player-list button appears only when IsShowPlayerBtn is set and the end time has
        // already passed.
        if (m_SingleActivity.IsShowPlayerBtn)
        {
            if (m_SingleActivity.m_EndTime.HasValue)
            {
                System.DateTime endTime = (System.DateTime)m_SingleActivity.m_EndTime;
                var deltaTime = LocalTimeAdjustment.Localtimeadjustment.Now - endTime;
                if (deltaTime.TotalMinutes > 0)
                {
                    btn_PlayerList.gameObject.SetActive(true);
                }
            }
        }

        go_Anouce.SetActive(false);
        loc_Title.Key = m_SingleActivity.GetName();
        // A date range needs both begin and end; if either is missing the label shows the
        // "forever" key.
        if (m_SingleActivity.m_BeginTime.HasValue && m_SingleActivity.m_EndTime.HasValue)
        {
            System.DateTime dtBegin = m_SingleActivity.m_BeginTime.Value;
            System.DateTime dtEnd = m_SingleActivity.m_EndTime.Value;
            loc_Date.gameObject.SetActive(true);
            if ("English" == Localization.instance.currentLanguage)
            {
                // Builds literal text, such as "EVENT TIME:Mar.5 - Apr.2" for March 5 to April 2.
                loc_Date.Key = "EVENT TIME:" + ShowMonthShort(dtBegin.Month)+"."+dtBegin.Day + " - " + ShowMonthShort(dtEnd.Month)+"."+dtEnd.Day;
            }
            else
            {
                // Fills the ServiceActionData template with begin year, month and day, then end
                // year, month and day.
                loc_Date.RepacleText = new string[] { dtBegin.Year.ToString(), dtBegin.Month.ToString(), dtBegin.Day.ToString(), dtEnd.Year.ToString(), dtEnd.Month.ToString(), dtEnd.Day.ToString() };
                loc_Date.Key = "ServiceActionData";
            }
        }
        else
        {
            loc_Date.Key = "forever";
        }

        string btnStr = m_SingleActivity.ActivityButtonStr;
        // An empty ActivityButtonStr hides the open button; otherwise the string is used as the
        // button's localization key.
        if (string.IsNullOrEmpty(btnStr))
        {
            btn_OpenFrame.gameObject.SetActive(false);
        }
        else
        {
            btn_OpenFrame.gameObject.SetActive(true);
            loc_btn_open.Key = btnStr;
        }

        // The description key is localized first and then inserted into the ServiceActionContent
        // template.
        string desc = Localization.instance.Get(m_SingleActivity.GetDesc());
        loc_Content.RepacleText = new string[] { desc };
        loc_Content.Key = "ServiceActionContent";

        int nGiftNum = m_SingleActivity.GetGiftNum();
        // The counter label appears only when ActivityStr is non-empty and reads as
        // "label:number".
        if (!string.IsNullOrEmpty(m_SingleActivity.ActivityStr()))
        {
            loc_MyRecharge.enabled = true;
            loc_MyRecharge.text = m_SingleActivity.ActivityStr()+":" + m_SingleActivity.ActivityNum().ToString();
        }
        else
        {
            loc_MyRecharge.enabled = false;
        }

        int i = 0;
        go_Contents.SetActive(true);
        // Reuses pooled rows before cloning new ones. With 5 pooled rows and nGiftNum 3, rows 0 to
        // 2 are refreshed and rows 3 and 4 are hidden below. With nGiftNum 7, two new clones are
        // added.
        for (; i < nGiftNum; i++)
        {
            UIServiceActionElement uiElem = null;
            if (mElements.Count <= i)
            {
                GameObject go = NGUITools.CreateGameObject(template.gameObject, gridElem.transform);
                go.SetActive(true);
                uiElem = go.GetComponent<UIServiceActionElement>();
                // m_Activty is set only when a row is created; Set receives the current activity
                // on every refresh.
                uiElem.m_Activty = m_SingleActivity;
                mElements.Add(uiElem);
            }
            else
            {
                uiElem = mElements[i];
                uiElem.gameObject.SetActive(true);
            }
            uiElem.Set(m_SingleActivity, i);


        }

        // After the fill loop, i equals nGiftNum, or 0 when nGiftNum is not positive, so this
        // hides every surplus pooled row.
        for (int k = i; k < mElements.Count; k++)
        {
            mElements[k].gameObject.SetActive(false);
        }

        // The grid is re-laid out after rows change visibility.
        gridElem.Reposition();
        UpdateTime();
    }

    void ShowAnounce()
    {
        go_Contents.SetActive(false);
        go_Anouce.SetActive(true);
        loc_AnouceTitle.Key = m_SingleActivity.GetName();
        // Unlike ShowAction, the description key is handed to the label directly rather than
        // pre-localized and wrapped.
        loc_Anounce.Key = m_SingleActivity.GetDesc();
    }

    private void OnRefreshUI(int id)
    {
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(false);

        // If no activity matches, m_SingleActivity keeps its previous value, so the id check below
        // returns without changing the view.
        foreach (SingleActivity sigAc in ActivityManager.MyActivityManager.m_Activities)
        {

            if (sigAc.m_nID == id)
            {
                m_SingleActivity = sigAc;
                break;
            }
        }
        if (m_SingleActivity.m_nID != id)
            return;

        // Default panel visibility is restored before the switch because the id 1020 branch swaps
        // these panels.
        scrollbarR.SetActive(true);
        contentPannel.gameObject.SetActive(true);
        officialPannel.gameObject.SetActive(false);

        switch (m_SingleActivity.m_nMark)
        {
            case 3:
            {
                         ShowAnounce();
                         break;
                         }
            default:
                {
                    // Activity 1020 shows only the official panel and does not call ShowAction.
                    if (id == 1020)
                    {
                        scrollbarR.SetActive(false);
                        contentPannel.gameObject.SetActive(false);
                        officialPannel.gameObject.SetActive(true);
                    }
                    else
                    {
                        ShowAction();

                        // If the grid's parent is inactive, the scroll is reset. Otherwise the
                        // active rows are counted and the scroll is reset only when two or fewer
                        // are visible, so longer lists keep their scroll position.
                        if (gridElem.gameObject.transform.parent.gameObject.active == false)
                        {
                            contentPannel.ResetPosition();
                        }
                        else
                        {
                            int actived = 0;
                            int childCount = gridElem.gameObject.transform.childCount;
                            UTools.__LogInfo("childCount = " + childCount);
                            if (childCount > 0)
                            {
                                for (int z = 0; z < childCount; z++)
                                {
                                    Transform trans = (Transform)gridElem.gameObject.transform.GetChild(z);
                                    if (trans.gameObject.active == true)
                                    {
                                        actived++;
                                    }
                                }
                            }

                            if (actived <= 2)
                            {
                                contentPannel.ResetPosition();
                            }
                        }


                        ActivityTable.Reposition();
                    }
                }
                break;
        }
    }

    public override void OnLoad()
    {
        ActivityManager.MyActivityManager.onOpenPlayerListUI += ShowAwardResult;
        ActivityManager.MyActivityManager.onRefreshUI += OnRefreshUI;
        // On first login the close button clears the flag and hides all common UI. Later closes
        // return to the activity center frame.
        btn_close.onClick += go =>
            {
                if (ActivityManager.MyActivityManager.m_bIsFirstLogin)
                {
                    ActivityManager.MyActivityManager.m_bIsFirstLogin = false;
                    CommonUIManager.Instance.HideAll(false);
                }
                else
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_CENTER_FRAME);
                }

            };

        // Both buttons forward to the displayed activity and do nothing when none is set.
        btn_OpenFrame.onClick += delegate(GameObject go)
            {
                if (m_SingleActivity != null)
                {
                    m_SingleActivity.ActivityButtonClick();
                }
            };

        btn_PlayerList.onClick += go =>
        {
            if (m_SingleActivity != null)
                m_SingleActivity.ApplySpecialResult();
        };
        btn_1.onClick += OnClickBtn1;
        btn_2.onClick += OnClickBtn2;
        btn_3.onClick += OnClickBtn3;
    }

    /// <summary>
    /// Invoked through the manager's onOpenPlayerListUI event subscribed in OnLoad.
    /// </summary>
    private void ShowAwardResult()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AWARD_PUBLISH_FRAME);
    }

    void OnDestroy()
    {
        ActivityManager.MyActivityManager.onRefreshUI -= OnRefreshUI;
        ActivityManager.MyActivityManager.onOpenPlayerListUI -= ShowAwardResult;
    }

    void RepostionMenu()
    {
        titleRoot.Reposition();
        title_Pannel.ResetPosition();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    void OnClickBtn1(GameObject go)
    {
        Application.OpenURL("www.163.com");

    }

    void OnClickBtn2(GameObject go)
    {
        Application.OpenURL("www.163.com");

    }

    void OnClickBtn3(GameObject go)
    {
        Application.OpenURL("www.163.com");

    }

    /// <summary>
    /// Maps months 1 to 12 to English three-letter names, so 9 gives "Sep"; any other value gives
    /// "N/A".
    /// </summary>
    private string ShowMonthShort(int monthArab)
    {
        string ret;
        switch (monthArab)
        {
            case 1:
                ret = "Jan";
                break;
            case 2:
                ret = "Feb";
                break;
            case 3:
                ret = "Mar";
                break;
            case 4:
                ret = "Apr";
                break;
            case 5:
                ret = "May";
                break;
            case 6:
                ret = "Jun";
                break;
            case 7:
                ret = "Jul";
                break;
            case 8:
                ret = "Aug";
                break;
            case 9:
                ret = "Sep";
                break;
            case 10:
                ret = "Oct";
                break;
            case 11:
                ret = "Nov";
                break;
            case 12:
                ret = "Dec";
                break;
            default:
                ret = "N/A";
                break;
        }
        return ret;
    }
}
