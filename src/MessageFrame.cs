/*
 * Shows the player's mail in two tabs, five mails per page. One tab holds system, rank, guild boss
 * and guild monster mail, and the other holds all remaining mail. Activating the frame asks
 * NetLogic for messages, hides the frame and raises onShaLou(true). The frame reappears only when
 * MailBoxManager raises onRefreshMail, which redraws the current page. ShowPage fills the slots
 * and recounts m_MailNum, and OnUpdateMailPage reads that count for the page tip, so the tip has
 * to be rebuilt after each ShowPage. m_curPage and m_bGift hold the page and tab for every button
 * handler.
 */
using UnityEngine;
public class MessageFrame : IFrame
{
    public UIEventListener btn_AllRead;
    public UIEventListener btn_close;
    public UISprite sp_Fight;
    public UISprite sp_Gift;
    public UIEventListener btn_Last;
    public UIEventListener btn_Next;
    public UIEventListener btn_Fight;
    public UIEventListener btn_Gift;
    public UIMessageSlot[] ms;
    public UILocalize loc_PageTip;

    /// <summary>
    /// Zero-based page index; page p covers entries p*5 to p*5+4 of the current tab.
    /// </summary>
    int m_curPage = 0;
    /// <summary>
    /// True while the gift tab is shown, so paging and the refresh callback redraw the same tab.
    /// </summary>
    bool m_bGift = false;
    /// <summary>
    /// Mail count of the current tab as of the last ShowPage; zero until a page has been drawn.
    /// </summary>
    int m_MailNum = 0;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        
        if (active)
        {
            NetLogic.Instance.GetMessage();
            m_curPage = 0;
            // Stays hidden until onRefreshMail reports that the mail list has arrived.
            gameObject.SetActive(false);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
            
			MailBoxManager.MyMailBoxManager.NewMail = 0;
            // Runs before any redraw here, so the tip uses the count left by the previous
            // ShowPage.
            OnUpdateMailPage();
        }
    }

    void OnUpdateMailPage()
    {

        if (m_MailNum != 0)
        {

            int countPage = 0;
            int Mod5 = m_MailNum % 5;
            int num = m_MailNum;
            if(1 <= num && num <= 5)
            {
                countPage = 1;
            }
            else
            {
                // The page count is the mail count divided by five, rounded up: 12 mails give 12 %
                // 5 = 2, so 12 / 5 + 1 = 3 pages, while 10 mails give exactly 2.
                countPage = Mod5 == 0 ? m_MailNum / 5 : m_MailNum / 5 + 1;
            }
            loc_PageTip.RepacleText = new string[2] { (m_curPage + 1).ToString(), countPage.ToString() };
            loc_PageTip.Key = "MailBoxPageTip";
        }
        else
        {
            // With no mail the tip reads 0 of 0 rather than page 1.
            loc_PageTip.RepacleText = new string[2] { 0 + string.Empty, 0 + string.Empty };

            loc_PageTip.Key = "MailBoxPageTip";

        }
    }
    void onRefreshMail()
    {
        // Does nothing unless bActive is set, so a refresh never shows the frame while it is not
        // active.
        if (bActive)
        {
            gameObject.SetActive(true);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(false);
            }
            ShowPage(m_curPage, m_bGift);
            OnUpdateMailPage();
        }
    }

    void OnDestroy()
    {
        // Removes the handler added in OnLoad so the manager does not call into a destroyed frame.
        MailBoxManager.MyMailBoxManager.onRefreshMail -= onRefreshMail;
    }

    public override void OnLoad()
    {
        base.OnLoad();

        btn_close.onClick += (GameObject go) =>
        {

            CommonUIManager.Instance.HideAll(false);

        };

        btn_AllRead.onClick += (GameObject go) =>
        {
            MailBoxManager.MyMailBoxManager.DeleteAllFightMail();
            // Only resets the page; this handler draws nothing itself.
            m_curPage = 0;
        };

        MailBoxManager.MyMailBoxManager.onRefreshMail += onRefreshMail;


        btn_Last.onClick += (GameObject go) =>
        {
            if (m_curPage > 0)
            {
                m_curPage--;
                ShowPage(m_curPage, m_bGift);
                OnUpdateMailPage();
            }
        };

        btn_Next.onClick += (GameObject go) =>
        {

            // Moves on only if some mail lies past this page. On page index 1 with 12 mails, 10 <
            // 12, so it goes to index 2. There 15 < 12 fails and it stays, but the page is still
            // redrawn.
            if ((m_curPage * 5 + 5) < m_MailNum)
            {
                m_curPage++;
            }
            ShowPage(m_curPage, m_bGift);
            OnUpdateMailPage();
        };

        btn_Fight.onClick += (GameObject go) =>
        {
            btn_AllRead.gameObject.SetActive(true);
            m_curPage = 0;
            ShowPage(m_curPage, false);
            OnUpdateMailPage();
        };

        btn_Gift.onClick += (GameObject go) =>
        {
            btn_AllRead.gameObject.SetActive(false);
            m_curPage = 0;
            ShowPage(m_curPage, true);
            OnUpdateMailPage();
        };
    }

    void ShowPage(int page, bool bGift)
    {
        m_bGift = bGift;
        if (bGift)
        {
            sp_Gift.enabled = true;
            sp_Fight.enabled = false;

        }
        else
        {
            sp_Gift.enabled = false;
            sp_Fight.enabled = true;
        }

        int tempindex = 0;
        int counter = 0;

       

        m_MailNum = 0;

        // Walks the whole list, even past the visible page, because m_MailNum must count every
        // mail of the tab.
        foreach (var v in MailBoxManager.MyMailBoxManager.m_MailList)
        {

            if (bGift)
            {
                if ((v.type == MailType.Mail_System || v.type == MailType.Mail_rank || v.type == MailType.Mail_guildboss) || v.type == MailType.MESSAGE_TYPE_GUILD_MONSTER)
                {
                    if (tempindex >= (page * 5) && tempindex <= (page * 5 + 4))
                    {
                        // counter is the slot index, so ms needs at least five slots for a full
                        // page.
                        ms[counter].Mail = v;
                        counter++;
                    }
                    tempindex++;
                    m_MailNum++;
                }
            }
            else
            {
                if (!((v.type == MailType.Mail_System || v.type == MailType.Mail_rank || v.type == MailType.Mail_guildboss) || v.type == MailType.MESSAGE_TYPE_GUILD_MONSTER))
                {
                    if (tempindex >= (page * 5) && tempindex <= (page * 5 + 4))
                    {
                        ms[counter].Mail = v;
                        counter++;
                    }
                    tempindex++;
                    m_MailNum++;
                }
            }
        }

        // Clears slots left over from a fuller page; the last page of 12 mails fills two slots and
        // empties the rest.
        for (int m = counter; m < ms.Length; m++)
        {
            ms[m].Mail = null;
        }

    }
	

}
