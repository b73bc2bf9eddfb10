/*
 * Shows a paged list: a menu panel with one entry per page, a content panel with the items of the
 * current page, and a bottom detail for the selected item. On load it subscribes to the server
 * time update and requests server time when the network is up. The first Refresh waits for that
 * callback; after that, activation or SetParam rebuild the view. LateUpdate watches the manager's
 * SortDirt flag to lay out the grid again and select its first item.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTortchHotchFrame : IFrame
{

    public UIEventListener btn_Close;
    public UIDynamicListDragPannel dyMenuPannel;
    public UIDynamicListDragPannel dyContentPannel;

    public UINewTortchHotchBottomDetail bottomDetail;

    private bool _bGainTime = false;

    /// <summary>
    /// Rebuilds the menu and then the content. It creates nPageNum entries, gives each the
    /// localization key TortchHotchMenu plus its index, and highlights only the entry matching
    /// m_nCurPage. For example, with 3 pages and m_nCurPage 1, the keys are TortchHotchMenu0 to
    /// TortchHotchMenu2 and only the second entry shows sp_h.
    /// </summary>
    public void Refresh()
    {
        int nPageNum = HotchpotchManager.MyHotchpotchManager.PageNum;
        dyMenuPannel.Create(nPageNum);
        List<GameObject> child_list_menu = dyMenuPannel.Childs;
        for (int i = 0; i < nPageNum; ++i)
        {
            GameObject go = child_list_menu[i];
            UITortchHotchMenu script = go.GetComponent<UITortchHotchMenu>();
            script.newframe = this;
            script.Index = i;
            script.loc_Text.Key = "TortchHotchMenu" + i.ToString();
            if (i == HotchpotchManager.MyHotchpotchManager.m_nCurPage)
            {
                script.sp_h.enabled = true;
            }
            else
            {
                script.sp_h.enabled = false;
            }
        }
        dyMenuPannel.ResetPosition();
        ShowPage();
    }

    void ShowPage()
    {
        int nNumInPage = HotchpotchManager.MyHotchpotchManager.NumInPage;
        dyContentPannel.Create(nNumInPage);
        List<GameObject> child_list_content = dyContentPannel.Childs;
        for (int j = 0; j < nNumInPage; ++j)
        {
            GameObject item = child_list_content[j];
            // Names follow the index, such as 0elem and 1elem, and FindFirstAfterSort compares
            // these names with string.Compare.
            item.name = j + "elem";
            UINewTortchHotchElement script2 = item.GetComponent<UINewTortchHotchElement>();
            script2.Index = j;

            UIEventListener listener = item.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = script2.gameObject.AddComponent<UIEventListener>();
            }

            listener.onClick += OnSelectedItem;
        }
        dyContentPannel.ResetPosition();
    }

    void LateUpdate()
    {
        // Consumes the dirty flag so the reposition and auto-select run once per sort. Because the
        // flag is cleared first, a sort requested during the selection below is handled on the
        // next frame.
        if (!HotchpotchManager.MyHotchpotchManager.SortDirt) return;
        HotchpotchManager.MyHotchpotchManager.SortDirt = false;
        Transform trans = dyContentPannel.root.GetComponent<UIGrid>().RepositionAndGetFirst();
        if (trans != null)
        {
            OnSelectedItem(trans.gameObject);
        }
    }

    /// <summary>
    /// Scans the content root's children and returns the element whose object name is lowest by
    /// string.Compare, or null when the root has no children.
    /// </summary>
    UINewTortchHotchElement FindFirstAfterSort()
    {
        UINewTortchHotchElement firstTrans = null;
        for (int i = 0; i < dyContentPannel.root.childCount; ++i)
        {
            UINewTortchHotchElement trans = dyContentPannel.root.GetChild(i).GetComponent<UINewTortchHotchElement>();
            if (firstTrans == null)
            {
                firstTrans = trans;
            }
            else
            {
                if (string.Compare(firstTrans.name, trans.name) > 0)
                {
                    firstTrans = trans;
                }
            }
        }
        return firstTrans;
    }

    /// <summary>
    /// When activated with the network available, flags the boss and challenge awards for checking
    /// and requests rank data. The view is rebuilt here only after server time has arrived at least
    /// once.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            if (Game.Instance.NetWorkOk())
            {
                HotchpotchManager.MyHotchpotchManager.IsCheckBossAward = true;
                HotchpotchManager.MyHotchpotchManager.IsCheckYongZheTiaoZhanSaiAward = true;

                NetLogic.Instance.GetLastBossRank();
                Game.Instance.GetRankChallengeInfo();
            }

            if (_bGainTime == true)
            {
                Refresh();
            }
        }
    }

    void OnDestroy()
    {
        HotchpotchManager.MyHotchpotchManager.OnUpdateServerTime -= OnUpdateServerTime;
    }

    void OnUpdateServerTime()
    {
        _bGainTime = true;
        Refresh();
    }

    /// <summary>
    /// The time callback is registered before the request is sent, and each load resets m_nCurPage
    /// to the first page.
    /// </summary>
    public override void OnLoad()
    {
        HotchpotchManager.MyHotchpotchManager.OnUpdateServerTime += OnUpdateServerTime;
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.Getservertime(0);

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }

        HotchpotchManager.MyHotchpotchManager.m_nCurPage = 0;

        base.OnLoad();

        btn_Close.onClick += delegate(GameObject go)
        {

            // Closing hides all common UI first and then the top frame.
            CommonUIManager.Instance.HideAll(false);
            CommonUIManager.Instance.HideTop();
        };

    }


    /// <summary>
    /// Switches to the page given by param and rebuilds at once, whether or not server time has
    /// arrived.
    /// </summary>
    public override void SetParam(int param)
    {
        base.SetParam(param);
        HotchpotchManager.MyHotchpotchManager.m_nCurPage = param;
        Refresh();
    }

    void OnSelectedItem(GameObject goItem)
    {
        UINewTortchHotchElement eleScript = goItem.GetComponent<UINewTortchHotchElement>();
        // A clicked object without the element component is ignored.
        if (eleScript == null) return;
        // Passes the chosen index to the bottom detail, then marks only the content item with the
        // same index as selected.
        bottomDetail.Index = eleScript.Index;
        foreach (Transform itemTrans in dyContentPannel.root)
        {
            UINewTortchHotchElement item = itemTrans.GetComponent<UINewTortchHotchElement>();
            if (item != null && item.Index == eleScript.Index)
            {
                item.OnSelectedSelf(true);
            }
            else
            {
                item.OnSelectedSelf(false);
            }
        }
    }
}
