/*
 * Shows a store panel with five page tabs for seller id 10001. A tab click calls ShowPage, which
 * marks the chosen tab, loads that seller's items grouped by page and fills the dynamic list with
 * one UIStore element per item. Each activation starts back on page 0, and the sell button opens
 * the one-key sell window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;





public class DimandStoreFrame : IFrame
{
    public UIEventListener[] btn_Pages; //page

    public UISprite[] btn_masks;

    public UIEventListener btn_sell;

    public UIEventListener btn_Rechange;

    public UIDynamicListDragPannel dyPannel;


    private int m_curPage;
    public DimandStoreFrame()
    {

    }


    private void OnOneKeySell(GameObject go)
    {
        UIOneKeySell.instance.Show();
    }

    public override void OnLoad()
    {
        btn_sell.onClick += new UIEventListener.VoidDelegate(OnOneKeySell);

        base.OnLoad();

        btn_Pages[0].onClick += (go) =>
        {
            ShowPage(0);
        };
        btn_Pages[1].onClick += (go) =>
        {
            
            ShowPage(1);
        };
        btn_Pages[2].onClick += (go) =>
        {
            ShowPage(2);
        };
        btn_Pages[3].onClick += (go) =>
        {
            ShowPage(3);
        };

        btn_Pages[4].onClick += (go) =>
        {
            ShowPage(4);
        };
    }


    /// <summary>
    /// Only the mask at index i stays enabled. A page with no entry in the loaded dictionary gets
    /// an empty list instead of an error.
    /// </summary>
    private void ShowPage(int i)
    {
        m_curPage = i;
        for (int n = 0; n < btn_masks.Length; n++)
        {
            if (n == i)
            {
                btn_masks[n].enabled = true;
                continue;
            }
            else
            {
                btn_masks[n].enabled = false;
            }
        }
        Dictionary<int, List<SellItem>> items = SimpleStoreManager.MySimpleStoreManager.LoadSellItem(10001);
        if (!items.ContainsKey(i))
        {
            dyPannel.Create(0);
            return;
        }
        List<SellItem> tmp = items[i];
        dyPannel.Create(tmp.Count);
        List<GameObject> children = dyPannel.Childs;
        for (int k = 0; k < children.Count; k++)
        {
            GameObject o = children[k];
            UIStore store = o.GetComponent<UIStore>();
            // VIP level 6 or higher gets a 0.85 factor on pages 0 to 3 only. Page 4, or a lower
            // level, keeps 1.0; for example, level 7 on page 4 gives 1.0.
            store.rebate = ( VIPManager.MyVIPManager.VIPLevel >= 6 && i < 4) ?  0.85f : 1.0f;
            store.SellItem = tmp[k];
            store.NpcID = 10001;
        }

        dyPannel.ResetPosition();
    }



    protected override void OnActive(bool active)
    {
        base.OnActive(active); 
        if (active)
        {
            ShowPage(0);
        }
    }
}
