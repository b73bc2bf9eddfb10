/*
 * Drives one entry of a HotchpotchManager project list. Setting Index refreshes, for that project,
 * the hint registration, icon, name, description, new or hot mark, four gift icons, required item
 * count and button alpha. Start attaches tap handlers: each gift icon shows its localized
 * description as a floating tooltip at the touch position, and the participate button passes the
 * current index to ClickButtonAction. All shown values are read when Index is set, so the entry
 * refreshes only when Index is set again.
 */
using UnityEngine;
using System;

public class UITortchHotchElement : MonoBehaviour {

    public UISprite sp_Hot;
    public UISprite sp_New;
    public UISprite sp_Icon;
    public UILabel lb_Num;
    public UILocalize loc_Name;
    public UILocalize loc_Des;
    public UISprite[] sp_Items;
    public UIEventListener[] ls_Items;
    public UIEventListener btn_Parti;
    public UIWidget ws_btn;

    private int m_Index;
    /// <summary>
    /// The hint key registered by the previous Index set, kept so it can be removed before the new
    /// one is added.
    /// </summary>
    private string m_LastKey;
    public int Index
    {
        set
        {
            m_Index = value;
            if (!string.IsNullOrEmpty(m_LastKey))
            {
                UIHintManager.RemoveHintBtn(m_LastKey);
            }
            // The key joins the current page and the index, for example page 2 and index 5 give
            // "torchElem2_5".
            m_LastKey = "torchElem" + HotchpotchManager.MyHotchpotchManager.m_nCurPage + "_" + m_Index;
            UIHintManager.AddHintBtn(m_LastKey, btn_Parti);
            string iconname = HotchpotchManager.MyHotchpotchManager.GetProjIcon(m_Index);
            // The sprite name is set at once and OnIconLoaded later fills in only the atlas; an
            // unchanged name skips the lookup.
            if (iconname != sp_Icon.spriteName)
            {
                sp_Icon.spriteName = iconname;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconname, OnIconLoaded);
            }

            loc_Name.Key = HotchpotchManager.MyHotchpotchManager.GetProjName(m_Index);

            loc_Des.RepacleText = HotchpotchManager.MyHotchpotchManager.GetProjDescReplaceText(m_Index);
            loc_Des.Key = HotchpotchManager.MyHotchpotchManager.GetProjDesc(m_Index);

            int type = HotchpotchManager.MyHotchpotchManager.GetProjGiftMark(m_Index);
            // Mark 0 hides both badges, 1 shows New and 2 shows Hot; other values keep the
            // previous badges.
            switch (type)
            {
                case 0:
                    sp_New.enabled = false;
                    sp_Hot.enabled = false;
                    break;
                case 1:
                    sp_New.enabled = true;
                    sp_Hot.enabled = false;
                    break;
                case 2:
                    sp_New.enabled = false;
                    sp_Hot.enabled = true;
                    break;

                default:
                    break;
            }

            // Each gift slot has its own callback because the loaded callback gets only the atlas
            // and name, so the method itself tells which sprite receives the atlas.
            IconSet.AtlasLoaded[] showIcons = {
                             OnIconLoaded0,
                             OnIconLoaded1,
                             OnIconLoaded2,
                             OnIconLoaded3
                         };

            // Always four slots, so sp_Items needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                string iconPath = HotchpotchManager.MyHotchpotchManager.GetProjGiftIcon(m_Index, (int)(i));
                if (iconPath != sp_Items[i].spriteName)
                {
                    sp_Items[i].spriteName = iconPath;
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconPath, showIcons[i]);
                }
            }

            // The count shows only when the project needs items: for example 3 held of 5 gives
            // "3/5" in red, and 5 or more gives green.
            if (HotchpotchManager.MyHotchpotchManager.GetProjNeedItemNum(m_Index) > 0)
            {
                lb_Num.gameObject.SetActive(true);
                lb_Num.text = HotchpotchManager.MyHotchpotchManager.GetProjNeedItemNumInPack(m_Index) + "/" + HotchpotchManager.MyHotchpotchManager.GetProjNeedItemNum(m_Index);
                if (HotchpotchManager.MyHotchpotchManager.GetProjNeedItemNumInPack(m_Index) >= HotchpotchManager.MyHotchpotchManager.GetProjNeedItemNum(m_Index))
                {
                    lb_Num.color = new Color(0, 255, 0);
                }
                else
                {
                    lb_Num.color = new Color(255, 0, 0);
                }
            }
            else
            {
                lb_Num.gameObject.SetActive(false);
            }

            // Projects that are not open dim the button to alpha 0.15 and open ones restore it to
            // 1; only alpha changes and the RGB is kept.
            if (!HotchpotchManager.MyHotchpotchManager.IsOpenByIdx(m_Index, false))
            {
                if (ws_btn != null)
                {
                    Color c = ws_btn.color;
                    c.a = 0.15f;
                    ws_btn.color = c;
                }
            }
            else
            {
                if (ws_btn != null)
                {
                    Color c = ws_btn.color;
                    c.a = 1f;
                    ws_btn.color = c;
                }
            }
        }
    }
    void Start()
    {
        // ls_Items is indexed into this four-entry array, so it may have at most four entries.
        UIEventListener.VoidDelegate[] onClickAction ={
            OnDes0,
            OnDes1,
            OnDes2, 
            OnDes3
        };

        for (int i = 0; i < ls_Items.Length; i++)
        {
            ls_Items[i].onClick += onClickAction[i];
        }

        // The lambda reads m_Index at click time, so a later Index change retargets the button
        // without subscribing again.
        btn_Parti.onClick += (mObj) =>
        {
            HotchpotchManager.MyHotchpotchManager.ClickButtonAction(m_Index);
        };
    }

    /// <summary>
    /// An empty or null description shows nothing; otherwise the localized text appears at the
    /// current touch position.
    /// </summary>
    private void OnDes0(GameObject GameObject)
    {
        string desk = HotchpotchManager.MyHotchpotchManager.GetProjGiftDesc(m_Index, 0);
        if (!string.IsNullOrEmpty(desk))
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desk), false);
        }
    }

    private void OnDes1(GameObject GameObject)
    {
        string desk = HotchpotchManager.MyHotchpotchManager.GetProjGiftDesc(m_Index, 1);
        if (!string.IsNullOrEmpty(desk))
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desk), false);
        }
    }

    private void OnDes2(GameObject GameObject)
    {
        string desk = HotchpotchManager.MyHotchpotchManager.GetProjGiftDesc(m_Index, 2);
        if (!string.IsNullOrEmpty(desk))
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desk), false);
        }
    }

    private void OnDes3(GameObject GameObject)
    {
        string desk = HotchpotchManager.MyHotchpotchManager.GetProjGiftDesc(m_Index, 3);
        if (!string.IsNullOrEmpty(desk))
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desk), false);
        }
    }


    /// <summary>
    /// Only the atlas is set here because the Index setter already assigned the sprite name before
    /// the lookup.
    /// </summary>
    private void OnIconLoaded0(UIAtlas atlas, string spriteName)
    {
        sp_Items[0].atlas = atlas;
    }

    private void OnIconLoaded1(UIAtlas atlas, string spriteName)
    {
        sp_Items[1].atlas = atlas;
    }

    private void OnIconLoaded2(UIAtlas atlas, string spriteName)
    {
        sp_Items[2].atlas = atlas;
    }

    private void OnIconLoaded3(UIAtlas atlas, string spriteName)
    {
        sp_Items[3].atlas = atlas;
    }

    private void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        sp_Icon.atlas = atlas;
    }
}
