/*
 * Shows HotchpotchManager content as a menu of pages plus the entries of the current page. Refresh
 * builds one menu item per page and highlights m_nCurPage, then ShowPage builds that page's
 * entries. Activation and SetParam both end in Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class TortchHotchFrame : IFrame
{
    public UIEventListener btn_Close;
    public UIDynamicListDragPannel dyMenuPannel;
    public UIDynamicListDragPannel dyContentPannel;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            Refresh();
        }
    }

    public override void OnLoad()
    {
        // The page resets to 0 when loaded, before SetParam may pick another.
        HotchpotchManager.MyHotchpotchManager.m_nCurPage = 0;
        base.OnLoad();
        btn_Close.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideAll();
        };
    }

    public override void SetParam(int param)
    {
        base.SetParam(param);
        HotchpotchManager.MyHotchpotchManager.m_nCurPage = param;
        Refresh();
    }

    private void ShowPage()
    {
        int num = HotchpotchManager.MyHotchpotchManager.NumInPage;

        dyContentPannel.Create(num);
        List<GameObject> childs = dyContentPannel.Childs;

        for (int i = 0; i < num; i++)
        {
            GameObject go = childs[i];
            UITortchHotchElement eltm = go.GetComponent<UITortchHotchElement>();
            // Each entry receives only its position in the page, from 0 to NumInPage - 1.
            eltm.Index = i;
        }

        dyContentPannel.ResetPosition();
    }
    public void Refresh()
    {
        int num = HotchpotchManager.MyHotchpotchManager.PageNum;

        dyMenuPannel.Create(num);
        List<GameObject> childs = dyMenuPannel.Childs;

        for (int i = 0; i < num; i++)
        {
            GameObject go = childs[i];
            UITortchHotchMenu eltm = go.GetComponent<UITortchHotchMenu>();
            eltm.frame = this;
            eltm.Index = i;
            eltm.loc_Text.Key = "TortchHotchMenu" + i.ToString();
            // Only the item matching m_nCurPage has its highlight sprite on, and every item gets
            // this frame to call back into.
            if (i == HotchpotchManager.MyHotchpotchManager.m_nCurPage)
            {
                eltm.sp_h.enabled = true;
            }
            else
            {
                eltm.sp_h.enabled = false;
            }
        }
        dyMenuPannel.ResetPosition();

        ShowPage();
    }
}
