/*
 * Fills a fashion item tooltip from one InvGameItem, with upgrade stars, a time limit and set
 * bonuses. ShowToolTip stores the item, then fills stars, header, time limit, requirements, base
 * attributes, set attributes and sockets in that order. It then sets up the buttons from locs and
 * keeps the callbacks for the click handlers. Set data comes from the item's own set, or from
 * OtherRoleInfo when the item is flagged as another player's. The socket group is always hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIToolTipFashion : MonoBehaviour
{
    public UISprite[] sp_stars;
    public UISprite[] sp_grayStars;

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
    public UIKeyValue[] base_Values;

    public GameObject go_FashionAttr;
    public UITableCol t_fashion_attr;
    public UITripleValue[] fashion_attr_Values;

    public GameObject go_Insert;
    public UITableCol t_Insert;
    public UIInsert[] Insert_Values;

    public GameObject go_Limit;
    public UILocalize RoleType;
    public UILabel lb_lv;
    public UILabel lb_lvTitle;

    public GameObject go_Btn;

    public GameObject go_Two;
    public GameObject go_One;
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;

    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;

    private Callback[] m_CallBack;
    private InvGameItem m_Item;

    /// <summary>
    /// Hides the button area before any ShowToolTip call, so a tooltip without button keys shows no
    /// buttons.
    /// </summary>
    void Awake()
    {
        if (null != go_Btn)
        {
            go_Btn.SetActive(false);
        }
    }

    void Start()
    {
        if (null != btn_One)
        {
            btn_One.onClick += OnClickOne;
        }
        if (null != btn_twos)
        {
            if (null != btn_twos[0])
            {
                btn_twos[0].onClick += OnClickTwo1;
            }
            if (null != btn_twos[1])
            {
                btn_twos[1].onClick += OnClickTwo2;
            }
        }
    }

    /// <summary>
    /// The handlers index m_CallBack directly. They rely on ShowToolTip having stored an array with
    /// an entry for each visible button: index 0 for the single or first button, index 1 for the
    /// second.
    /// </summary>
    void OnClickOne(GameObject go)
    {
        m_CallBack[0]();
    }
    void OnClickTwo1(GameObject go)
    {
        m_CallBack[0]();
    }
    void OnClickTwo2(GameObject go)
    {
        m_CallBack[1]();
    }

    /// <summary>
    /// The icon is fetched only when the sprite name changes. An empty quality mask name hides the
    /// quality frame, and a description of "-1" hides the description block.
    /// </summary>
    void ShowBaseInfor()
    {
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }

        string qualityName = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);

        if (qualityName != string.Empty)
        {
            qualityIcon.enabled = true;
            qualityIcon.spriteName = qualityName;
        }
        else
        {
            qualityIcon.enabled = false;
        }

        lb_Name.text = Localization.instance.Get(m_Item.name);

        lb_Name.color = m_Item.ItemColor;

        loc_Type.Key = m_Item.baseItem.TypeString;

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

    /// <summary>
    /// Does nothing for a null item. Only active items show the time block. An end time past year
    /// 3000 is treated as permanent and shown through a localization key. An unexpired item shows
    /// its end time as "Y.M.D H:M" with unpadded fields, so a minute of 7 prints as 7, not 07.
    /// Otherwise the "OutOfDate" key is shown.
    /// </summary>
    void ShowTimeLimit()
    {
        if (m_Item != null)
        {
            if (m_Item.m_bActive)//时装
            {
                go_TimeLimit.SetActive(true);
                DateTime tmpTime1 = (System.DateTime)m_Item.m_EndTime;
                if (tmpTime1.Year > 3000)//永久时装
                {
                    UILocalize foreverLocalize = lb_TimeLeft.gameObject.GetComponent<UILocalize>();
                    foreverLocalize.Key = "ForeverFashion";
                    lb_TimeLeft.color = InvGameItem.GetItemColorByQuality(5);
                }
                else if (m_Item.m_bUnexpired)
                {
                    DateTime tmpTime = (System.DateTime)m_Item.m_EndTime;
                    lb_TimeLeft.text = tmpTime.Year.ToString() + "." + tmpTime.Month.ToString() + "." + tmpTime.Day.ToString() + " " + tmpTime.Hour.ToString() + ":" + tmpTime.Minute.ToString();
                    lb_TimeLeft.color = InvGameItem.GetItemColorByQuality(1);
                }
                else if (!m_Item.m_bUnexpired)
                {
                    UILocalize outLocalize = lb_TimeLeft.gameObject.GetComponent<UILocalize>();
                    outLocalize.Key = "OutOfDate";
                    lb_TimeLeft.color = InvGameItem.GetItemColorByQuality(6);
                }
            }
            else//装备（非时装）
            {
                go_TimeLimit.SetActive(false);
            }
        }
    }

    /// <summary>
    /// limitrole values 1, 2 and 4 map to profession names 0, 1 and 2, and a mismatch with hero
    /// role types 1, 2 and 3 turns the label red. The level turns red only when the requirement
    /// exceeds the hero's level. No sale price is shown here.
    /// </summary>
    void ShowLimit()
    {
        go_Limit.SetActive(true);
        UILabel lb = RoleType.gameObject.GetComponent<UILabel>();
        switch (m_Item.baseItem.limitrole)
        {
            case 1:
                RoleType.Key = ProfessionDefine.proessions[0];
                if (Hero.MyHero.RoleType == 1)
                {
                    lb.color = NGUIMath.HexToColor(0xfff7c2ff);
                }
                else lb.color = Color.red;
                break;
            case 2:
                RoleType.Key = ProfessionDefine.proessions[1];
                if (Hero.MyHero.RoleType == 2)
                {
                    lb.color = NGUIMath.HexToColor(0xfff7c2ff);
                }
                else lb.color = Color.red;
                break;
            case 4:
                RoleType.Key = ProfessionDefine.proessions[2];
                if (Hero.MyHero.RoleType == 3)
                {
                    lb.color = NGUIMath.HexToColor(0xfff7c2ff);
                }
                else lb.color = Color.red;
                break;
            default:
                RoleType.Key = RoleType.Key = ProfessionDefine.proessions[3];
                lb.color = NGUIMath.HexToColor(0xfff7c2ff);
                break;
        }

        lb_lv.text = m_Item.baseItem.limitlevel.ToString();
        if (m_Item.baseItem.limitlevel > Hero.MyHero.Level)
        {
            lb_lvTitle.color = Color.red;
            lb_lv.color = Color.red;
        }
        else
        {
            Color cTitle = NGUIMath.HexToColor(0xe0ab2aff);
            lb_lvTitle.color = cTitle;
            lb_lv.color = cTitle;
        }

    }

    void ShowInsert()
    {
        go_Insert.SetActive(false);
    }

    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    /// <summary>
    /// Unlike the other filler, a null list keeps the group visible and skips the row setup. A
    /// non-positive value leaves its row in its previous state, but the index still advances so
    /// each entry keeps its position. Rows past the list are hidden, and no table reposition
    /// follows.
    /// </summary>
    void ShowBaseAttr()
    {
        List<ExtraAttr> attrlist = m_Item.GetBaseAttrDataForRoleList(false);
        if (null != attrlist && attrlist.Count <= 0)
        {
            go_Base.SetActive(false);
            return;
        }
        else
        {
            go_Base.SetActive(true);
        }

        int i = 0;

        if (null != attrlist)
        {
            foreach (ExtraAttr attr in attrlist)
            {
                if (attr.m_Attr > 0)
                {
                    UIKeyValue s = base_Values[i];
                    s.gameObject.SetActive(true);
                    s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
                    s.value.text = "+" + attr.m_Attr.ToString();
                }
                i++;
            }

            for (int j = i; j < base_Values.Length; j++)
            {
                base_Values[j].gameObject.SetActive(false);
            }
        }
    }

    void ShowFashionAttr()
    {
        SingleSet itemSet = null;
        // Own items need a set from GetSetBelongto and return early without one. Items flagged
        // m_bOthers read the attribute list, count, activity and piece counts from OtherRoleInfo
        // instead.
        if (!m_Item.m_bOthers)
        {
            itemSet = m_Item.GetSetBelongto;
            if (itemSet == null)
            {
                return;
            }
        }
        List<ExtraAttr> attrlist = null;
        if (m_Item.m_bOthers)
        {
            attrlist = OtherRoleInfo.Instance.SetAttr(m_Item);
        }
        else
        {
            attrlist = itemSet.SetAttr();
        }

        // These early returns leave the set rows exactly as the previous tooltip drew them.
        if (attrlist == null || attrlist.Count <= 0)
            return;

        int count = 0;
        if (m_Item.m_bOthers)
        {
            count = OtherRoleInfo.Instance.SetAttrNum(m_Item);
        }
        else
        {
            count = itemSet.SetAttrNum;
        }

        // count indexes attrlist and fashion_attr_Values directly, so both must hold at least
        // count entries. i ends at count, so rows from count onward are hidden, while rows below
        // count with non-positive values keep their previous state.
        int i = 0;
        for (; i < count; i++)
        {
            if (attrlist[i].m_Attr > 0)
            {
                UITripleValue tmp = fashion_attr_Values[i];
                fashion_attr_Values[i].gameObject.SetActive(true);

                bool active = false;

                if (m_Item.m_bOthers)
                {
                    active = OtherRoleInfo.Instance.SetAttrActive(m_Item,i);
                }
                else
                {
                    active = itemSet.SetAttrActive(i);
                }

                // Active bonuses are drawn in yellow and inactive ones in gray. Both show
                // "SetPartNum" with the number of pieces needed for that bonus as its replacement
                // value.
                if (active)
                {
                    tmp.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attrlist[i].m_Index);
                    UILabel tm = tmp.key.gameObject.GetComponent<UILabel>();
                    tm.color = Color.yellow;
                    tmp.value.text = "+" + attrlist[i].m_Attr.ToString();
                    tmp.value.color = Color.yellow;

                    if (m_Item.m_bOthers)
                    {
                        tmp.itemNum.RepacleText = new string[] { OtherRoleInfo.Instance.SetAttrNeedEquipNum(m_Item, i).ToString() };
                    }
                    else
                    {
                        tmp.itemNum.RepacleText = new string[] { itemSet.SetAttrNeedEquipNum(i).ToString() };
                    }
                    tmp.itemNum.Key = "SetPartNum";
                    UILabel tmp1 = tmp.itemNum.gameObject.GetComponent<UILabel>();
                    tmp1.color = Color.yellow;
                }
                else
                {
                    tmp.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attrlist[i].m_Index);
                    UILabel tm = tmp.key.gameObject.GetComponent<UILabel>();
                    tm.color = Color.gray;
                    tmp.value.text = "+" + attrlist[i].m_Attr.ToString();
                    tmp.value.color = Color.gray;

                    if (m_Item.m_bOthers)
                    {
                        tmp.itemNum.RepacleText = new string[] { OtherRoleInfo.Instance.SetAttrNeedEquipNum(m_Item, i).ToString() };
                    }
                    else
                    {
                        tmp.itemNum.RepacleText = new string[] { itemSet.SetAttrNeedEquipNum(i).ToString() };
                    }
                    tmp.itemNum.Key = "SetPartNum";
                    UILabel tmp1 = tmp.itemNum.gameObject.GetComponent<UILabel>();
                    tmp1.color = Color.gray;
                }
            }
        }

        for (int j = i; j < fashion_attr_Values.Length; j++)
        {
            fashion_attr_Values[j].gameObject.SetActive(false);
        }

        t_fashion_attr.Reposition();
    }

    /// <summary>
    /// Lights one star per upgrade level and shows gray stars for the rest; for example, level 3
    /// with five stars enables stars 0–2 and gray stars 3–4. sp_grayStars is indexed alongside
    /// sp_stars, so it needs at least as many entries.
    /// </summary>
    void ShowLvStar()
    {
        int i = 0;
        for (; i < m_Item.m_nItemUpgradeLevel; i++)
        {
            sp_stars[i].enabled = true;
            sp_grayStars[i].enabled = false;
        }

        for (int j = i; j < sp_stars.Length; j++)
        {
            sp_stars[j].enabled = false;
            sp_grayStars[j].enabled = true;
        }
    }

    /// <summary>
    /// Every filler except the time limit reads m_Item without a null check, so callers pass an
    /// item despite the default. The callbacks are cleared first so a call without keys cannot
    /// reuse old ones.
    /// </summary>
    public void ShowToolTip(bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool tag = false)
    {
        equipTag.enabled = tag;

        m_Item = item;

        ShowLvStar();

        ShowBaseInfor();

        ShowTimeLimit();

        ShowLimit();

        ShowBaseAttr();

        ShowFashionAttr();

        ShowInsert();

        m_CallBack = null;

        if (null == locs)
        {
            if (null != go_Btn)
            {
                go_Btn.SetActive(false);
            }
        }
        else
        {
            go_Btn.SetActive(true);
            // Zero keys hide both button groups but keep the button area active. One key shows the
            // single button and two keys show the pair. No hint buttons are registered here.
            switch (locs.Length)
            {
                case 0:
                    go_One.SetActive(false);
                    go_Two.SetActive(false);
                    break;

                case 1:
                    go_One.SetActive(true);
                    go_Two.SetActive(false);
                    btn_locOne.Key = locs[0];
                    break;
                case 2:
                    go_One.SetActive(false);
                    go_Two.SetActive(true);
                    for (int i = 0; i < 2; i++)
                    {
                        btn_loc_two[i].Key = locs[i];
                    }
                    break;
            }
            m_CallBack = cb;
        }

        // Runs after every group has been toggled, so the layout closes around the hidden
        // sections.
        t_Fashion.Reposition();
    }
}
