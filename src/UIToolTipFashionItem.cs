/*
 * Fills a fashion-item tooltip from one InvGameItem. ShowToolTip stores the item in m_Item and
 * then runs the sections in a fixed order: icon, quality, name, type and description; the time
 * limit; the class and level requirement; the base attributes; and the set attributes. Every
 * section reads m_Item, and each one turns its own GameObjects on or off, so t_Fashion is
 * repositioned only after all of them have run. The icon arrives through OnIconLoaded, which can
 * set the sprite after ShowToolTip has returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIToolTipFashionItem : MonoBehaviour
{
    public UISprite icon;
    public UISprite equipTag;
    public UISprite qualityIcon;
    public UILabel lb_Name;
    public UILocalize loc_Type;
    public UITableCol t_Fashion;
    public UILocalize loc_Des;
    public GameObject go_Des;
    public GameObject go_TimeLimit;
    public UILabel lb_TimeLeft;
    public GameObject go_Base;
    public UITableCol t_base_attr;
    /// <summary>
    /// Slots are filled by position in the role's base attribute list, so that list can't have more
    /// entries than this array has slots.
    /// </summary>
    public UIKeyValue[] base_Values;
 // 具体属性
    public GameObject go_FashionAttr;
    public UITableCol t_fashion_attr;
    /// <summary>
    /// Row i shows set bonus i, for indexes up to the set's SetAttrNum.
    /// </summary>
    public UITripleValue[] fashion_attr_Values;
 // 时装属性
    public GameObject go_Limit;
    public UILocalize RoleType;
    public UILabel lb_lv;
    public UILabel lb_lvTitle;
    /// <summary>
    /// The item being shown. ShowToolTip sets it before any section method runs, and every section
    /// reads it.
    /// </summary>
    InvGameItem m_Item;

    void Awake ()
    {
    }

    void Start()
    {
    }

    void ShowBaseInfor()
    {
        // The atlas lookup runs only when the sprite name differs, so showing the same item again
        // keeps the current icon without a new lookup.
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }

        // An empty mask name means the item has no quality overlay. The sprite is then disabled,
        // so the previous item's mask does not stay on screen.
        string szQuality = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);
        if (szQuality != string.Empty)
        {
            qualityIcon.enabled = true;
            qualityIcon.spriteName = szQuality;
        }
        else
        {
            qualityIcon.enabled = false;
        }

        lb_Name.text = Localization.instance.Get(m_Item.name);
        lb_Name.color = m_Item.ItemColor;
        loc_Type.Key = m_Item.baseItem.TypeString;

        // A description key of "-1" hides the whole description block. Otherwise the item's
        // replace texts are set first and then the description key.
        if ("-1" != m_Item.baseItem.description)
        {
            go_Des.SetActive(true);
            loc_Des.RepacleText = m_Item.ReplaceText;
            loc_Des.Key = m_Item.baseItem.description;
        }
        else
        {
            go_Des.SetActive(false);
        }
    }

    void ShowTimeLimit()
    {
        if (m_Item != null)
        {
            // Only active items show the time row. An end year past 3000 shows the ForeverFashion
            // text. Otherwise an unexpired item shows its end time and an expired one shows the
            // OutOfDate text.
            if (m_Item.m_bActive)
            {
                go_TimeLimit.SetActive(true);
                DateTime time = (DateTime)m_Item.m_EndTime;
                if (time.Year > 3000)
                {
                    UILocalize loc = lb_TimeLeft.gameObject.GetComponent<UILocalize>();
                    loc.Key = "ForeverFashion";
                }
                else
                {
                    if (m_Item.m_bUnexpired)
                    {
                        time = (DateTime)m_Item.m_EndTime;
                        // Fields are joined without zero padding, so month 3 and minute 7 appear
                        // as "3" and "7", not "03" and "07".
                        lb_TimeLeft.text = time.Year + "." + time.Month + "." + time.Day + " " + time.Hour + "." + time.Minute;
                    }
                    else if (!m_Item.m_bUnexpired)
                    {
                        UILocalize loc = lb_TimeLeft.gameObject.GetComponent<UILocalize>();
                        loc.Key = "OutOfDate";
                    }
                }
            }
            else
            {
                go_TimeLimit.SetActive(false);
            }
        }
    }

    void ShowLimit()
    {
        // The limit block is always shown. Each class case sets the profession name and colours it
        // red unless Hero.MyHero.RoleType matches: WARRIOR needs 1, MAGICIAN 2, HUNTER 3.
        go_Limit.SetActive(true);
        UILabel current_color = RoleType.gameObject.GetComponent<UILabel>();
        switch (m_Item.baseItem.limitrole)
        {
            case EquipBaseValue.EquipLimit.WARRIOR:
                {
                    RoleType.Key = ProfessionDefine.proessions[0];
                    if (Hero.MyHero.RoleType == 1)
                    {
                        current_color.color = NGUIMath.HexToColor(0xfff7c2ff);
                    }
                    else
                    {
                        current_color.color = Color.red;
                    }
                }
                break;
            case EquipBaseValue.EquipLimit.MAGICIAN:
                {
                    RoleType.Key = ProfessionDefine.proessions[1];
                    if (Hero.MyHero.RoleType == 2)
                    {
                        current_color.color = NGUIMath.HexToColor(0xfff7c2ff);
                    }
                    else
                    {
                        current_color.color = Color.red;
                    }
                }
                break;
            case EquipBaseValue.EquipLimit.HUNTER:
                {
                    RoleType.Key = ProfessionDefine.proessions[2];
                    if (Hero.MyHero.RoleType == 3)
                    {
                        current_color.color = NGUIMath.HexToColor(0xfff7c2ff);
                    }
                    else
                    {
                        current_color.color = Color.red;
                    }
                }
                break;
            // Any other limit shows profession entry 3 in the matching colour, because no class
            // check applies.
            default:
                {
                    RoleType.Key = RoleType.Key = ProfessionDefine.proessions[3];
                    current_color.color = NGUIMath.HexToColor(0xfff7c2ff);
                }
                break;
        }

        lb_lv.text = m_Item.baseItem.limitlevel.ToString();
        // The level requirement turns red only when it is above the hero's level. A limit of 40 is
        // red at hero level 39 and uses the hex colour at level 40.
        if (m_Item.baseItem.limitlevel > Hero.MyHero.Level)
        {
            lb_lvTitle.color = Color.red;
            lb_lv.color = Color.red;
        }
        else
        {
            Color nor_color = NGUIMath.HexToColor(0xE0AB2Aff);
            lb_lvTitle.color = nor_color;
            lb_lv.color = nor_color;
        }
    }

    /// <summary>
    /// Callback for FindAtlasBySpriteName. It sets the atlas first and then the sprite name found
    /// in it.
    /// </summary>
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    /// <summary>
    /// Fills one base_Values slot per list entry by position, so a zero or negative attribute
    /// hides its slot; slots past the list length are hidden.
    /// </summary>
    void ShowBaseAttr()
    {
        // A null list skips both the fill loop and the hiding loop, which leaves go_Base shown and
        // the slots unchanged.
        List<ExtraAttr> list = m_Item.GetBaseAttrDataForRoleList();
        if (list != null && list.Count <= 0)
        {
            go_Base.SetActive(false);
            return;
        }

        go_Base.SetActive(true);
        int nIndex = 0;
        if (list != null)
        {
            foreach (ExtraAttr attr in list)
            {
                // The index also advances for entries that are hidden, so slot positions follow
                // list positions. Attributes [5, 0, 3] fill slot 0, hide slot 1 and fill slot 2.
                if (attr.m_Attr > 0)
                {
                    UIKeyValue ui_value = base_Values[nIndex];
                    ui_value.gameObject.SetActive(true);
                    ui_value.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
                    ui_value.value.text = "+" + attr.m_Attr.ToString();
                }
                else
                {
                    base_Values[nIndex].gameObject.SetActive(false);
                }
                nIndex++;
            }

            for (int i = nIndex; i < base_Values.Length; i++)
            {
                base_Values[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns early with no set or no set attributes, hiding the set section.
    /// </summary>
    void ShowFashionAttr()
    {
        SingleSet set = m_Item.GetSetBelongto;
        if (set == null)
        {
            go_FashionAttr.SetActive(false);
            return;
        }

        List<ExtraAttr> list = set.SetAttr();
        if (list == null || list.Count <= 0)
        {
            go_FashionAttr.SetActive(false);
            return;
        }

        go_FashionAttr.SetActive(true);

        // The SetAttrNum count decides how many rows are shown, not the list length. Row i is
        // paired with list entry i.
        int nMax = set.SetAttrNum;
        int i;
        for (i = 0; i < nMax; i++)
        {
            if (list[i].m_Attr > 0)
            {
                UITripleValue ui_value = fashion_attr_Values[i];
                fashion_attr_Values[i].gameObject.SetActive(true);
                // An active bonus is drawn in yellow and an inactive one in gray. Both show the
                // property name, the +value, and the SetPartNum text with the number of set pieces
                // that bonus needs.
                if (set.SetAttrActive(i))
                {
                    ui_value.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)list[i].m_Index);
                    UILabel lb = ui_value.key.gameObject.GetComponent<UILabel>();
                    lb.color = Color.yellow;
                    ui_value.value.text = "+" + list[i].m_Attr.ToString();
                    ui_value.value.color = Color.yellow;
                    ui_value.itemNum.RepacleText = new string[] { set.SetAttrNeedEquipNum(i).ToString() };
                    ui_value.itemNum.Key = "SetPartNum";
                    UILabel lb2 = ui_value.itemNum.gameObject.GetComponent<UILabel>();
                    lb2.color = Color.yellow;
                }
                else
                {
                    ui_value.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)list[i].m_Index);
                    UILabel lb = ui_value.key.gameObject.GetComponent<UILabel>();
                    lb.color = Color.gray;
                    ui_value.value.text = "+" + list[i].m_Attr.ToString();
                    ui_value.value.color = Color.gray;
                    ui_value.itemNum.RepacleText = new string[] { set.SetAttrNeedEquipNum(i).ToString() };
                    ui_value.itemNum.Key = "SetPartNum";
                    UILabel lb2 = ui_value.itemNum.gameObject.GetComponent<UILabel>();
                    lb2.color = Color.gray;
                }
            }
            else
            {
                fashion_attr_Values[i].gameObject.SetActive(false);
            }
        }

        // Rows from index SetAttrNum onward are hidden, and then the set table is repositioned to
        // close the gaps.
        for (int j = i; j < fashion_attr_Values.Length; j++)
        {
            fashion_attr_Values[j].gameObject.SetActive(false);
        }
        t_fashion_attr.Reposition();
    }

    public void ShowToolTip(bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool tag = false)
    {
        // m_Item is assigned before the section calls because they all read it. t_Fashion is
        // repositioned last, once every section has turned its parts on or off.
        equipTag.enabled = tag;
        m_Item = item;
        ShowBaseInfor();
        ShowTimeLimit();
        ShowLimit();
        ShowBaseAttr();
        ShowFashionAttr();
        t_Fashion.Reposition();
    }
}
