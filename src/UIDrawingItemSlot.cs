/*
 * Material entry in an item drawing list with quality, icon, count, name and attribute widgets.
 * Setting IconName looks up the atlas only when the name differs from the current sprite. A click,
 * when IsCanWay is set, hides all UI and asks the produce manager for the way to the material at
 * index.
 */
using UnityEngine;

public class UIDrawingItemSlot : MonoBehaviour
{
    public UISprite sp_Quality;
    public UISprite sp_icon;
    public UILabel lb_Num;
    public UILocalize loc_Name;
    public UILabel[] lbs_attr;
    [HideInInspector]
    public bool m_BWayPoint = false;
    [HideInInspector]
    public int index;
    public bool IsCanWay = true;
	
    public string IconName
    {
        set
        {
            if (sp_icon.spriteName != value)
            {
                // The sprite name is applied only in OnLoaded, so a repeat of the same pending
                // name triggers another lookup.
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(value, OnLoaded);
            }            
        }
    }

    void OnLoaded(UIAtlas at, string szName)
    {
        sp_icon.atlas = at;
        sp_icon.spriteName = szName;
    }
    void OnClick()
    {
        if (IsCanWay)
        {
            CommonUIManager.Instance.HideAll();
            bool bRet = ItemProduceManager.MyItemProduceManager.WayToMaterial(index);
        }
    }
}
