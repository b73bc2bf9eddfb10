/*
 * Shows one page of a ranking for players, guilds or guild members, with a menu plus up to
 * elems.Length rows. ListManager holds the page data and raises onUpdatePlayer, onUpdateGuild or
 * onUpdateGuildMember, each wired to its own page filler. The paging buttons only ask ListManager
 * to change page, and the redraw comes from those events. Activation marks GuildManager as in the
 * rank screen, clears the row selection and redraws from what ListManager currently holds.
 */
using Lite.Guild;
using UnityEngine;
using System.Collections.Generic;

public class TotoalRankFrame : IFrame
{
    public UIRankMenuElem template;
    public UILocalize[] ColMenus;
    public UIEventListener btn_FirstPage;
    public UIEventListener btn_LastPage;
    public UIEventListener btn_last;
    public UIEventListener btn_Next;
    public UIGrid gridMenu;
    public UILabel lb_Page;
    public UIRankElem[] elems;
    public UILocalize loc_MyRank;
    List<UIRankMenuElem> mMenus = new List<UIRankMenuElem>();
    /// <summary>
    /// Set true on each activation; nothing in this class sets it false.
    /// </summary>
    public static bool isShowGold = false;

    /// <summary>
    /// Awake sets this to whichever instance woke last.
    /// </summary>
    public static TotoalRankFrame Instance = null;
    void Awake()
    {
        Instance = this;
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            GuildManager.Instance.IsInRank = true;
            UIRankElem.s_SelectPalyerName = string.Empty;
            // -1 and an empty name mean no row is selected when the frame opens.
            UIRankElem.nSelectIndex = -1;
            RefreshMenu();
            RefreshPage();
            TotoalRankFrame.isShowGold = true;
        }
        else
        {
            GuildManager.Instance.IsInRank = false;
        }
    }
    protected override void Start()
    {
        base.Start();
    }
    public override void OnLoad()
    {
        base.OnLoad();
        ListManager.MyListManager.onUpdatePlayer += RefreshPage;
        ListManager.MyListManager.onUpdateGuild += RefreshPage_Guild;
        ListManager.MyListManager.onUpdateGuildMember += RefreshPage_GuildMember;
        // The lists' count reply (ListManager's TopList_OpenUI) opens the rank screen.
        ListManager.MyListManager.onOpenUI += delegate { CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOTAL_RANK_FRAME); };

        // Previous and first page need a page above 0, and next and last need a page below
        // m_ListMaxPage, so clicks at either end do nothing.
        btn_last.onClick += (GameObject a) =>
        {
            if (ListManager.MyListManager.m_ListPage > 0)
            {
                ListManager.MyListManager.PrevPage();
            }
        };
        btn_Next.onClick += (GameObject a) =>
        {
            if (ListManager.MyListManager.m_ListPage < ListManager.MyListManager.m_ListMaxPage)
            {
                ListManager.MyListManager.NextPage();
            }
        };
        btn_LastPage.onClick += (GameObject a) =>
        {
            if (ListManager.MyListManager.m_ListPage < ListManager.MyListManager.m_ListMaxPage)
            {
                ListManager.MyListManager.LastPage();
            }
        };
        btn_FirstPage.onClick += (GameObject a) =>
        {
            if (ListManager.MyListManager.m_ListPage > 0)
            {
                ListManager.MyListManager.FirstPage();
            }
        };
    }

    private void OnDestroy()
    {
        ListManager.MyListManager.onUpdatePlayer -= RefreshPage;
        ListManager.MyListManager.onUpdateGuild -= RefreshPage_Guild;
        ListManager.MyListManager.onUpdateGuildMember -= RefreshPage_GuildMember;
    }

    public void RefreshMenu()
    {
        int num = ListManager.MyListManager.MaxRankNum;

        // The menu pool only grows: missing items are cloned from template under gridMenu, and
        // items beyond num keep their old Index.
        if (mMenus.Count < num)
        {
            for (int i = mMenus.Count; i < num; i++)
            {
                GameObject go = NGUITools.CreateGameObject(template.gameObject, gridMenu.transform);
                UIRankMenuElem elem = go.GetComponent<UIRankMenuElem>();
                elem.frame = this;
                mMenus.Add(elem);
            }
        }

        for (int i = 0; i < num; i++)
        {
            UIRankMenuElem elem = mMenus[i];
            elem.Index = i;
        }
        gridMenu.repositionNow = true;
    }

    public void RefreshPage()
    {
        // Each page filler rebuilds the menu first so its items match the current MaxRankNum.
        RefreshMenu();

        // The four column headers take their keys from KeyNumName, so ColMenus needs four entries.
        for (int col = 0; col < 4; col++)
        {
            ColMenus[col].Key = ListManager.MyListManager.KeyNumName(col);
        }

        // Pages are zero-based in ListManager but shown from 1; for example, m_ListPage 0 with
        // m_ListMaxPage 4 shows 1/5.
        lb_Page.text = (ListManager.MyListManager.m_ListPage + 1).ToString() + "/" + (ListManager.MyListManager.m_ListMaxPage + 1).ToString();

        int i = 0;
        // Rows take the entries in order and the remaining slots are hidden, so elems needs at
        // least as many slots as m_PlayerInfo has entries.
        for (; i < ListManager.MyListManager.m_PlayerInfo.Count; i++)
        {
            ListPlayerInfo info = ListManager.MyListManager.m_PlayerInfo[i];
            elems[i].frame = this;
            elems[i].Index = i;
            elems[i].Info = info;
            elems[i].gameObject.SetActive(true);
        }
        for (int j = i; j < elems.Length; j++)
        {
            elems[j].gameObject.SetActive(false);
        }

        loc_MyRank.gameObject.SetActive(true);
        // m_nSelfRank is zero-based, so 0 shows rank 1; 255 or more shows MyRankNull instead.
        if (ListManager.MyListManager.m_nSelfRank < 255)
        {
            loc_MyRank.RepacleText = new string[] { (ListManager.MyListManager.m_nSelfRank + 1).ToString() };
            loc_MyRank.Key = "TotalMyRank";
        }
        else
        {
            loc_MyRank.Key = "MyRankNull";
        }
    }

    public void RefreshPage_Guild()
    {
        RefreshMenu();

        for (int col = 0; col < 4; col++)
        {
            ColMenus[col].Key = ListManager.MyListManager.KeyNumName(col);
        }

        lb_Page.text = (ListManager.MyListManager.m_ListPage + 1).ToString() + "/" + (ListManager.MyListManager.m_ListMaxPage + 1).ToString();

        int i = 0;
        for (; i < ListManager.MyListManager.m_GuildInfo.Count; i++)
        {
            Lite.Manager.GuildInfo info = ListManager.MyListManager.m_GuildInfo[i];
            elems[i].frame = this;
            elems[i].Index = i;
            elems[i].GuildInfo = info;
            elems[i].gameObject.SetActive(true);
        }
        for (int j = i; j < elems.Length; j++)
        {
            elems[j].gameObject.SetActive(false);
        }
        // Guild pages fill GuildInfo instead of Info and hide the player's own rank line.
        loc_MyRank.gameObject.SetActive(false);
    }

    public void RefreshPage_GuildMember()
    {
        RefreshMenu();

        for (int col = 0; col < 4; col++)
        {
            ColMenus[col].Key = ListManager.MyListManager.KeyNumName(col);
        }

        lb_Page.text = (ListManager.MyListManager.m_ListPage + 1).ToString() + "/" + (ListManager.MyListManager.m_ListMaxPage + 1).ToString();

        int i = 0;
        for (; i < ListManager.MyListManager.m_RoleRankInfo.Count; i++)
        {
            Lite.Guild.RoleRankInfo info = ListManager.MyListManager.m_RoleRankInfo[i];
            elems[i].frame = this;
            elems[i].Index = i;
            elems[i].RoleRankInfo = info;
            elems[i].gameObject.SetActive(true);
        }
        for (int j = i; j < elems.Length; j++)
        {
            elems[j].gameObject.SetActive(false);
        }
        // Guild-member pages fill RoleRankInfo and also hide the player's own rank line.
        loc_MyRank.gameObject.SetActive(false);
    }
}
