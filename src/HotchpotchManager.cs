/*
 * Lazily creates a single shared HotchpotchManager that holds a page position, the server time and
 * a few flags. Every project getter resolves its index through CurPage and Proj, which rebuild the
 * current page from the config on each call. An index outside the page gives an empty string, 0,
 * or false. ClickButtonAction calls IsOpenByIdx before it opens any frame, so a locked project
 * shows its tip and does nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The activity index (tortch hotch frames), created lazily through MyHotchpotchManager: the
/// HotchpotchConfig projects grouped by page (nPage), in nDID order. A project opens when its
/// limit is met: nLimitType 1 a hero level, 2 a VIP level, any other non-zero type an item of
/// that id, nLimitNum times in the pack. Its button opens the frame nAction names, on page
/// nActionNum when that is not 0. The server time and the award checks of the boss and the brave
/// challenge replies come through GlobalTools.
/// </summary>
public class HotchpotchManager
{
    private static HotchpotchManager mInstance;
    public static HotchpotchManager MyHotchpotchManager
    {
        get
        {
            // The first access creates the instance, and every later access returns that same
            // object.
            if (mInstance == null)
            {
                mInstance = new HotchpotchManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    /// <summary>
    /// The ServerTime setter invokes this on every assignment, even when the new value equals the
    /// old one.
    /// </summary>
    public voidDelgate OnUpdateServerTime;

    /// <summary>
    /// A position in the ascending list of distinct nPage values, not an nPage value itself. For
    /// example, with pages {2, 5, 9}, a value of 1 selects page 5, and 3 selects an empty page.
    /// </summary>
    public int m_nCurPage;
    public bool SortDirt;
    public bool IsCheckBossAward;
    public bool IsCheckYongZheTiaoZhanSaiAward;

    private DateTime m_ServerTime;
    public DateTime ServerTime
    {
        get { return m_ServerTime; }
        set
        {
            m_ServerTime = value;
            if (OnUpdateServerTime != null)
            {
                OnUpdateServerTime();
            }
        }
    }

    public int PageNum
    {
        // Counts the same distinct pages that CurPage lists, so valid page positions run from 0 to
        // PageNum - 1.
        get { return HotchpotchConfig.dic.Values.Select(c => c.nPage).Distinct().Count(); }
    }

    List<HotchpotchConfig> CurPage
    {
        get
        {
            // Sorting the distinct pages keeps each position tied to the same page across calls.
            List<int> pages = HotchpotchConfig.dic.Values.Select(c => c.nPage).Distinct().OrderBy(p => p).ToList();
            if (m_nCurPage < 0 || m_nCurPage >= pages.Count)
            {
                return new List<HotchpotchConfig>();
            }
            // Ordering by nDID fixes which project each idx means for all the getters.
            return HotchpotchConfig.dic.Values.Where(c => c.nPage == pages[m_nCurPage]).OrderBy(c => c.nDID).ToList();
        }
    }

    HotchpotchConfig Proj(int idx)
    {
        List<HotchpotchConfig> page = CurPage;
        // An out-of-range idx gives null, which each getter maps to an empty string, 0 or false.
        return idx >= 0 && idx < page.Count ? page[idx] : null;
    }

    public int NumInPage
    {
        get { return CurPage.Count; }
    }

    /// <summary>
    /// The pack changed: counts are redrawn and the open frame re-sorts its entries.
    /// </summary>
    public void Refresh()
    {
        SortDirt = true;
    }

    public string GetProjIcon(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        return c != null ? c.Icon : string.Empty;
    }

    public string GetProjName(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        return c != null ? c.namekey : string.Empty;
    }

    public string GetProjDesc(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        return c != null ? c.Desc : string.Empty;
    }

    public string[] GetProjDescReplaceText(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        // The array always has exactly one element, the value that fills {0} in the description.
        // For example, an nLimitNum of 30 becomes "30".
        return new string[] { c != null ? c.nLimitNum.ToString() : string.Empty };
    }

    public int GetProjGiftMark(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        return c != null ? c.nMark : 0;
    }

    public string GetProjGiftIcon(int idx, int i)
    {
        HotchpotchConfig c = Proj(idx);
        // A missing array, or an i past its end, gives an empty string.
        return c != null && c.GiftIcon != null && i < c.GiftIcon.Length ? c.GiftIcon[i] : string.Empty;
    }

    public string GetProjGiftDesc(int idx, int i)
    {
        HotchpotchConfig c = Proj(idx);
        return c != null && c.GiftDesc != null && i < c.GiftDesc.Length ? c.GiftDesc[i] : string.Empty;
    }

    bool NeedsItem(HotchpotchConfig c)
    {
        // Types 0, 1 and 2 mean no limit, hero level and VIP level, so only the other types name
        // an item id.
        return c != null && c.nLimitType != 0 && c.nLimitType != 1 && c.nLimitType != 2;
    }

    public int GetProjNeedItemNum(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        return NeedsItem(c) ? c.nLimitNum : 0;
    }

    public int GetProjNeedItemNumInPack(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        // The limit type doubles as the id of the item counted in the backpack.
        return NeedsItem(c) ? Hero.MyHero.HeroBackpack.CountItemNum(c.nLimitType) : 0;
    }

    public bool IsOpenByIdx(int idx, bool bShowTip)
    {
        HotchpotchConfig c = Proj(idx);
        if (c == null)
        {
            return false;
        }
        bool open;
        string tip;
        // For example, type 1 with nLimitNum 30 at hero level 29 is closed and shows
        // "NotEnoughLevel" when bShowTip is set. Type 0 returns open before any tip is chosen.
        switch (c.nLimitType)
        {
            case 0:
                return true;
            case 1:
                open = Hero.MyHero.Level >= c.nLimitNum;
                tip = "NotEnoughLevel";
                break;
            case 2:
                open = Hero.MyHero.myRoleData.mVIPLevel >= c.nLimitNum;
                tip = "NotEnoughVIPLevel";
                break;
            default:
                open = GetProjNeedItemNumInPack(idx) >= c.nLimitNum;
                tip = "NotEnoughItem";
                break;
        }
        if (!open && bShowTip)
        {
            UIFontEffectManager.AddFontEffect(tip, null, true);
        }
        return open;
    }

    public void ClickButtonAction(int idx)
    {
        HotchpotchConfig c = Proj(idx);
        // Passing true here makes a locked project show its tip instead of opening anything.
        if (c == null || !IsOpenByIdx(idx, true))
        {
            return;
        }
        ID_FRAME id = (ID_FRAME)c.nAction;
        CommonUIManager.Instance.ShowUI(id);
        // An nActionNum of 0 means no page, so the frame is left as ShowUI opened it.
        if (c.nActionNum != 0)
        {
            IFrame frame = CommonUIManager.Instance.GetFrame(id);
            if (frame != null)
            {
                frame.SetParam(c.nActionNum);
            }
        }
    }
}
