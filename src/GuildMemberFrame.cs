/*
 * Shows the guild PK member list five rows per page, reading
 * GuildManager.Instance.m_GuildPKMemberInfo by the integer key PageNum * 5 + slot. RefreshItems
 * fills or hides the five fixed item slots, then SetPageNum recomputes the page total and the
 * label. The previous and next buttons change PageNum and call RefreshItems again. Item clicks are
 * hooked in OnLoad and buttons in Start, and RefreshItems also runs on each activation so the page
 * follows the manager's current data.
 */
using UnityEngine;
using Lite.Guild;

public class GuildMemberFrame : IFrame
{
    public static GuildMemberFrame My;

    public UIEventListener btn_Close;
    public UIEventListener btn_Previous;
    public UIEventListener btn_Next;
    public UILabel lb_PageNum;

    public UIGuildMemberInfoItem[] m_UIGuildMemberInfoItem;

    /// <summary>
    /// Zero-based current page, shown as PageNum + 1 in the label; activation does not reset it, so
    /// reopening keeps the last page.
    /// </summary>
    int PageNum = 0;
    int TotalPageNum = 0;

    void Awake()
    {
        My = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            RefreshItems();
        }
    }

    // Use this for initialization
    void Start()
    {
        btn_Close.onClick += (go) =>
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_Previous.onClick += OnClickBtnPrevious;
        btn_Next.onClick += OnClickBtnNext;

        RefreshItems();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        foreach (UIGuildMemberInfoItem item in m_UIGuildMemberInfoItem)
        {
            item.OnClickItem += OnClickItem;
        }
    }

    //代表某个联盟成员被点击
    void OnClickItem(int index)
    {
        // index is the slot position in m_UIGuildMemberInfoItem, matched against the loop counter
        // i; all highlights are cleared first so only the clicked row stays lit.
        SetItemSelectState();
        int i = 0;
        foreach (UIGuildMemberInfoItem item in m_UIGuildMemberInfoItem)
        {
            if (index == i)
            {
                item.spr_Bk.gameObject.SetActive(true);
                // Clicking your own row only highlights it. For another member, details are
                // requested by role name when that member is online, otherwise the Notfoundplayer
                // effect is shown.
                if (item.m_GuildPKMemberInfo.m_RoleID != Hero.MyHero.RoleId)
                {
                    if (item.m_GuildPKMemberInfo.m_IsOnline)
                    {
                        NetLogic.Instance.AskOtherPeopleInfo(item.m_GuildPKMemberInfo.m_RoleName);
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("Notfoundplayer");
                    }
                }
            }
            i++;
        }
    }

    void SetItemSelectState()
    {
        foreach (UIGuildMemberInfoItem item in m_UIGuildMemberInfoItem)
        {
            item.spr_Bk.gameObject.SetActive(false);
        }
    }
    #region
    public void RefreshItems()
    {
        for (int i = 0; i < 5; i++)
        {
            // Slot i on page p maps to key p * 5 + i, so page 1 shows keys 5 to 9; a key that is
            // not in the dictionary hides its slot.
            int id = PageNum * 5 + i;
            if (GuildManager.Instance.m_GuildPKMemberInfo.ContainsKey(id))
            {
                m_UIGuildMemberInfoItem[i].gameObject.SetActive(true);
                m_UIGuildMemberInfoItem[i].m_GuildPKMemberInfo = GuildManager.Instance.m_GuildPKMemberInfo[id];
                m_UIGuildMemberInfoItem[i].RefreshItem();
            }
            else
            {
                m_UIGuildMemberInfoItem[i].gameObject.SetActive(false);
            }
        }
        SetPageNum();
    }
    #endregion
    #region
    void SetPageNum()
    {
        if (GuildManager.Instance.m_GuildPKMemberInfo.Count > 0)
        {
            // Ceiling division: 12 members give 12 / 5 = 2, plus one for the remainder of 2, so 3
            // pages and a label of 1/3.
            TotalPageNum = GuildManager.Instance.m_GuildPKMemberInfo.Count / 5;
            if (GuildManager.Instance.m_GuildPKMemberInfo.Count % 5 > 0)
            {
                TotalPageNum++;
            }
        }
        if (TotalPageNum > 0)
        {
            lb_PageNum.text = (PageNum + 1).ToString() + "/" + TotalPageNum.ToString();
        }
        else
        {
            lb_PageNum.text = "0/0";
        }
    }
    void OnClickBtnPrevious(GameObject go)
    {
        if (PageNum > 0)
        {
            --PageNum;
            RefreshItems();
        }
        else
        {
            UIFontEffectManager.AddFontEffect("IsFirstPage");
        }
    }

    void OnClickBtnNext(GameObject go)
    {
        // Next is allowed only while a later page exists; on the last page the IsLasePage effect
        // is shown instead.
        if ((PageNum + 1) < TotalPageNum)
        {
            ++PageNum;
            RefreshItems();
        }
        else
        {
            UIFontEffectManager.AddFontEffect("IsLasePage");
        }
    }
    #endregion
}
