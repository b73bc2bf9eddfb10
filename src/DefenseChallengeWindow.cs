/*
 * Pages a list of guild members (defend mode) or PK players (otherwise) across three item slots,
 * with previous/next buttons and a "current/total" page label. ResetItems must run after
 * isdefendtype and the matching list are set. It counts the entries, computes the page count and
 * shows page one through ResetPage. Later page changes go through OnClickLast and OnClickNext,
 * which bound-check currentpage before NavigationPage refills the slots from offset page*3. The
 * close button only deactivates this GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using Lite.Guild;

/// <summary>
/// 进入防卫战
/// </summary>
public class DefenseChallengeWindow : MonoBehaviour
{
    const int numberperpage = 3;
    public UILabel lb_title;
    public UIEventListener btn_closed;

    public UIEventListener btn_last;
    public UIEventListener btn_next;
    public UILabel lb_page;

    private int totalpages;
    private int totalnumbers;
    private int currentpage;

    // items
    public DefendChallengeItem[] items;
    public List<GuildMemberInfo> MemberInfos;
    public List<PKPlayerInfo> PlayerInfos;
    // 防卫类型
    public bool isdefendtype = true;
    // Use this for initialization
    void Start()
    {
        btn_last.onClick = (GameObject go) =>
        {
            OnClickLast();
        };
        btn_next.onClick = (GameObject go) =>
        {
            OnClickNext();
        };
        btn_closed.onClick = (GameObject go) =>
        {
            this.gameObject.SetActive(false);
        };
    }

    public void ResetItems()
    {
        // In defend mode MemberInfos must be non-null, otherwise PlayerInfos must be, since Count
        // is read from the chosen list.
        if (isdefendtype)
        {
            this.totalnumbers = MemberInfos.Count > 0 ? MemberInfos.Count : 0;
        }
        else
            this.totalnumbers = PlayerInfos.Count > 0 ? PlayerInfos.Count : 0;

        if (this.totalnumbers > 0)
        {
            // Rounds up: 7 entries give 7%3=1, so 7/3+1 = 3 pages, while 6 entries give exactly 2.
            this.totalpages = (this.totalnumbers % numberperpage == 0) ? this.totalnumbers / numberperpage : this.totalnumbers / numberperpage + 1;
        }
        else
        {
            this.totalpages = 0;
        }
        // Starting from page 0 keeps the label, the slots ResetPage fills and NavigationPage's
        // same-page check in agreement.
        this.currentpage = 0;
        this.ResetPage();
    }
    private void ResetPage()
    {
        if (this.totalpages == 0)
        {
            foreach (var item in items)
            {
                item.gameObject.SetActive(false);
            }
            this.lb_page.text = "0/0";
        }
        else if (this.totalpages == 1)
        {
            // With one page, only the first totalnumbers slots get data, so items must hold at
            // least numberperpage entries.
            for (int i = 0; i < this.totalnumbers; ++i)
            {
                items[i].gameObject.SetActive(true);
                if(isdefendtype)
                    items[i].memberinfo = MemberInfos[i];
                else
                    items[i].PkPlayerInfo = PlayerInfos[i];

                items[i].isdefendtype = this.isdefendtype;
                items[i].ResetItem();
            }
            // The remaining slots of the single page are hidden, e.g. 2 entries hide slot 2.
            for (int j = this.totalnumbers; j < numberperpage; ++j)
            {
                items[j].gameObject.SetActive(false);
            }
            this.lb_page.text = "1/1";
        }
        else if (this.totalpages > 1)
        {
            // With several pages, page one is always full, so all three slots are filled from
            // entries 0 to 2 and none are hidden.
            for (int i = 0; i < numberperpage; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].isdefendtype = this.isdefendtype;
                if (isdefendtype)
                    items[i].memberinfo = MemberInfos[i];
                else
                    items[i].PkPlayerInfo = PlayerInfos[i];

                items[i].isdefendtype = this.isdefendtype;
                items[i].ResetItem();
            }
            this.lb_page.text = (this.currentpage + 1) + "/" + this.totalpages;
        }
    }
    /// <summary>
    /// 页面切换-至
    /// </summary>
    /// <param name="page">从 0 开始 </param>
    private void NavigationPage(int page)
    {
        // With zero or one page there is nothing to switch to.
        if (this.totalpages == 0 || this.totalpages == 1)
            return;
        // Re-requesting the shown page leaves the slots untouched.
        if (this.currentpage == page)
            return;

        int start = page * numberperpage;
        int end = (this.totalnumbers % numberperpage) == 0 ? (start + numberperpage) : this.totalnumbers;

        // Only the last page may be partial: with 7 entries, page 2 gives start 6 and end 7, so
        // one slot is filled and the loop below hides slots 1 and 2.
        if (page + 1 == this.totalpages)
        {
            end = this.totalnumbers;
        }
        else
            end = start + numberperpage;
        int i = 0;
        for (; i < end - start; ++i)
        {
            items[i].gameObject.SetActive(true);
            if (isdefendtype)
                items[i].memberinfo = MemberInfos[start + i];
            else
                items[i].PkPlayerInfo = PlayerInfos[start + i];

            items[i].isdefendtype = this.isdefendtype;
            items[i].ResetItem();
        }
        for (; i < numberperpage; ++i)
        {
            items[i].gameObject.SetActive(false);
        }

        // currentpage changes only after the slots are refilled, so the label reflects the page
        // now shown.
        currentpage = page;
        this.lb_page.text = (currentpage + 1) + "/" + totalpages;

    }

    public void OnClickLast()
    {

        // Already on the first page, so there is no earlier one.
        if (this.currentpage <= 0)
            return;
        this.NavigationPage(currentpage - 1);
    }

    public void OnClickNext()
    {
        // Already on the last page, or there are no pages, so next does nothing.
        if (this.currentpage + 1 >= this.totalpages)
            return;
        this.NavigationPage(currentpage + 1);
    }
}
