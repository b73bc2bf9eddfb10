/*
 * Fills one title entry from a Peerages record: icon loaded by sprite name, localized name, level
 * text and per-slot details. Titles above the hero's peerage level are grayed out and their
 * backgrounds hidden.
 */
using UnityEngine;


public class UITitleFrameElement : MonoBehaviour 
{
    public UITitleSlot[] slots = null;
    public UISprite icon = null;
    public UILocalize loc_Name = null;
    public UILocalize loc_lv = null;
    public UIEventListener btn_detial = null;
    public UILabel lb_lv = null;
    public UISprite[] sp_Bks = null;

    /// <summary>
    /// Callback passed to FindAtlasBySpriteName; it applies the atlas and sprite once they are
    /// found.
    /// </summary>
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    public void SetTitle(Peerages p)
    {       
        GameConfig.Instance.IconSet.FindAtlasBySpriteName(p.GetPeerageIcon(0), OnIconLoaded);
        icon.MakePixelPerfect();
        loc_Name.Key = p.Name;
        // Levels display as ID + 1, so ID 0 reads "lv.1".
        loc_lv.RepacleText = new string[]{ (p.ID + 1).ToString()};
        lb_lv.text = "lv." + (p.ID + 1).ToString();

        loc_lv.Key = "TitleLv";
        for (int i = 0; i < slots.Length; ++i)
        {
            // Slots are numbered from 1.
            slots[i].SetPeerage( p,i + 1);
        }
        int heroLv = Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel;
        // Grayed when the hero's peerage level is below the title ID. At level 2, ID 3 (shown as
        // lv.4) is grayed but ID 2 is not. The background sprites are hidden in the same case.
        Gray = heroLv < p.ID ? true : false;
        if (heroLv < p.ID)
        {
            for (int i = 0; i < sp_Bks.Length;++i )
            {
                sp_Bks[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < sp_Bks.Length; ++i)
            {
                sp_Bks[i].gameObject.SetActive(true);
            }
        }
    }

    bool Gray
    {
        set
        {
            // Changes every UIWidget on this object and its children, touching only alpha: 0.15
            // when true, 1 otherwise.
            UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget widget in widgets)
            {
                Color color = widget.color;
                color.a = value? 0.15f : 1.0f;
                widget.color = color;
            }
        }
    }

    
}
