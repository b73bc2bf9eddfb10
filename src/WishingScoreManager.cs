/*
 * MenuItems rebuilds the filtered, sorted id list on every read, so m_nPageNum and SetPage always
 * follow the current selected activity and m_CurrentPage. Change m_CurrentPage before calling
 * SetPage, because SetPage refills m_CurrentPageItems from the list as it stands then.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The wishing-score store, created lazily through Instance: the ItemExchangeActivity rows of the
/// selected activity whose nItemType is the chosen menu (m_CurrentPage), in item order, paged for
/// WishingScoreStoreFrame.
/// </summary>
public class WishingScoreManager
{
    private static WishingScoreManager mInstance;
    public static WishingScoreManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new WishingScoreManager();
            }
            return mInstance;
        }
    }

    const int PageItemNum = 8;

    public int m_CurrentPage;
    public int nItemPage;
    public List<InvGameItem> m_CurrentPageItems = new List<InvGameItem>();

    List<int> MenuItems
    {
        get
        {
            SingleActivity act = ActivityManager.MyActivityManager.m_SelectAc;
            // With no selected activity, rows are matched against the id -1.
            int activityID = act != null ? act.m_nID : -1;
            return ItemExchangeActivity.dic.Values.Where(e => e.nActivityID == activityID && e.nItemType == m_CurrentPage)
                .Select(e => e.nItemID).OrderBy(id => id).ToList();
        }
    }

    public int m_nPageNum
    {
        // Rounds up: 17 ids give (17 + 7) / 8 = 3 pages, and 0 ids give 0 pages.
        get { return (MenuItems.Count + PageItemNum - 1) / PageItemNum; }
    }

    public void SetPage(int nPage)
    {
        nItemPage = nPage;
        m_CurrentPageItems.Clear();
        List<int> items = MenuItems;
        // Page 2 covers indices 16 to 23, cut at the list's end. Ids whose item cannot be created
        // are skipped, so a page may hold fewer than eight items.
        for (int i = nPage * PageItemNum; i < items.Count && i < (nPage + 1) * PageItemNum; i++)
        {
            InvGameItem item = InvGameItem.createNewItem(items[i], 1);
            if (item != null)
            {
                m_CurrentPageItems.Add(item);
            }
        }
    }
}
