/*
 * Displays one gift entry of an activity: a localized title, an icon and a claim button whose
 * label and opacity follow the gift's status. Index selects the gift and m_ac supplies its text,
 * status and icon, so Set should run only after both are assigned. Clicking the row passes Index
 * to m_MultiPackFrame.SetItems, and clicking the button asks m_ac to claim that gift.
 */
using System;
using UnityEngine;

public class ActivityGiftItem : MonoBehaviour
{
    public MultiPackFrame m_MultiPackFrame;
    public UIEventListener btn_Get;
    public UIEventListener m_MySelf;
    public SingleActivity m_ac;
    public UISprite spr_Icon;
    public UISprite sp_btn;
    public UILocalize loc_btn;
    public UILabel lb_GiftTitle;

    public UISprite sp_bk;
    public UISprite sp_selectbk;

    /// <summary>
    /// -1 means no gift is assigned yet, and both click handlers ignore clicks until it is set.
    /// </summary>
    public int Index = -1;
    public IntDelegate OnClickItem;

    private void Start()
    {
        m_MySelf.onClick += delegate (GameObject go)
        {
            if (Index == -1)
            {
                return;
            }
            m_MultiPackFrame.SetItems(Index);
        };
        btn_Get.onClick += delegate (GameObject go)
        {
            if (m_ac == null || Index == -1)
            {
                return;
            }
            m_ac.ApplyGetGift(Index);
        };
    }

    public void HideBtn(bool hide)
    {
        btn_Get.gameObject.SetActive(!hide);
    }

    public void Set()
    {
        if (m_ac == null)
        {
            return;
        }

        lb_GiftTitle.text = Localization.Localize(m_ac.GetGiftDesc(Index));
        // Gift_None and Gift_Got both fade the button, so only Gift_CanGet shows it at full
        // opacity; any other status leaves the label and opacity as they were.
        switch (m_ac.m_GetGift[Index])
        {
            case GiftStatus.Gift_None:
                loc_btn.Key = "Obtain";
                sp_btn.enabled = true;
                Gray = true;
                break;
            case GiftStatus.Gift_Got:
                sp_btn.enabled = true;
                loc_btn.Key = "Obtained";
                Gray = true;
                break;
            case GiftStatus.Gift_CanGet:
                sp_btn.enabled = true;
                loc_btn.Key = "Obtain";
                Gray = false;
                break;
        }
        string sprName = m_ac.GetGiftIcon(Index);
        // The atlas lookup runs only when the icon name changes, and OnIconLoaded then assigns the
        // atlas that was found.
        if (spr_Icon.spriteName != sprName)
        {
            spr_Icon.spriteName = sprName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(sprName, OnIconLoaded);
        }
    }
    void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        spr_Icon.atlas = atlas;
        spr_Icon.spriteName = spriteName;
    }

    /// <summary>
    /// Setter only: it sets the alpha of the button and its active child widgets to 0.15 or 1 and
    /// keeps their RGB.
    /// </summary>
    bool Gray
    {
        set
        {
            var wlist = btn_Get.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (var w in wlist)
            {
                var color = w.color;
                color.a = value ? 0.15f : 1f;
                w.color = color;
            }
        }
    }

    public delegate void IntDelegate(int i);
}
