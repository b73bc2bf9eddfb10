/*
 * Fills an equipment tooltip panel from one InvGameItem. ShowToolTip stores the item in m_Item,
 * then runs the section fillers in a fixed order: header, base attributes (normal or strength
 * variant), external, random and added attributes, sockets, requirements and an optional
 * comparison. Each filler hides its group when there is nothing to list. Otherwise it activates
 * pooled rows from the start of its array, hides the leftover rows and repositions its table.
 * Buttons are set up last from the localization keys in locs, and the callback array is kept for
 * the click handlers. The outer table is repositioned at the end so the layout closes around
 * hidden groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIToolTipEquip : MonoBehaviour
{
    public UISprite icon;
    public UISprite equipTag;
    public UISprite qualityIcon;
    public UILabel lb_Name;
    public UILocalize loc_Type;

    public UITableCol t_Equip;

    public UILocalize loc_Des;
    public GameObject go_Base;
    public UITableCol t_base_attr;
    public UIKeyValue[] base_Values;

    public GameObject go_Extern;
    public UITableCol t_Extern_attr;
    public UIKeyValue[] Extern_Values;

    public GameObject go_AddAttr;
    public UITableCol t_Add_attr;
    public UIKeyValue[] Add_Values;

    public GameObject go_Addion;
    public UITableCol t_addion_attr;
    public UIKeyValue[] addion_Values;

    public GameObject go_Insert;
    public UITableCol t_Insert;
    public UIInsert[] Insert_Values;

    public GameObject go_Limit;
    public UILocalize RoleType;
    public UILabel lb_Price;//出售价格
    public UILabel lb_lv;
    public UILabel lb_lvTitle;

    public GameObject go_Compare;
    public UIKeyValue[] compare_Values;

    public GameObject go_Btn;

    public GameObject go_Two;
    public GameObject go_One;
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;

    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;

    /// <summary>
    /// Callbacks called by the button handlers. They are replaced on every ShowToolTip call and
    /// stay null when no button keys are given.
    /// </summary>
    private Callback[] m_CallBack;
    private InvGameItem m_Item;


    public GameObject go_Des;


    /// <summary>
    /// The single button and the first of the pair both call callback 0; the second of the pair
    /// calls callback 1.
    /// </summary>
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
    /// Hides the button area before the first ShowToolTip call, so a tooltip that is never given
    /// button keys shows no buttons.
    /// </summary>
    void Awake()
    {
        if (null != go_Btn)
        {
            go_Btn.SetActive(false);
        }
    }


    /// <summary>
    /// Each handler indexes m_CallBack directly. It relies on the last ShowToolTip call having
    /// passed a callback array with an entry for every button shown.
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
    /// Every filler reads fields of m_Item without a null check, so callers pass an item even
    /// though the parameter has a default. m_Item must be assigned before the fillers run.
    /// </summary>
    public void ShowToolTip(bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool tag = false)
    {
        equipTag.enabled = tag;

        m_Item = item;

        ShowBaseInfor();

        if (bStrength)
        {
            ShowBaseAttrStrength();
        }
        else
        {
            ShowBaseAttr();
        }


        ShowExternAttr();


        ShowAddionAttr();

        ShowAddAttr();

        ShowInsert();

        ShowLimit();

        if (compare)
        {
            go_Compare.SetActive(true);
            ShowCompare();
        }
        else
        {
            go_Compare.SetActive(false);
        }

        // Clearing the callbacks first means a call without button keys cannot fire callbacks left
        // from a previous item.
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
            // One key shows the single button and two keys show the pair. Any other length leaves
            // both groups as they were, but the callbacks are still stored.
            switch (locs.Length)
            {
                case 1:
                    go_One.SetActive(true);
                    go_Two.SetActive(false);
                    btn_locOne.Key = locs[0];
                    // While the refresh-equipment frame is active, the single button is registered
                    // for the "InsertRefreshEquip" hint; otherwise that hint is removed.
                    IFrame iFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_EQ_FRAME);
                    if (iFrame != null)
                    {
                        if (iFrame.bActive)
                            UIHintManager.AddHintBtn("InsertRefreshEquip", btn_One);
                        else
                        {
                            UIHintManager.RemoveHintBtn("InsertRefreshEquip");
                        }
                    }
                    break;
                case 2:
                    go_One.SetActive(false);
                    go_Two.SetActive(true);

                    // The role frame's activity decides whether the first paired button carries
                    // the "RoleEqup" hint. The pair's labels are set only when this frame exists.
                    IFrame iframe = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);

                    if (iframe != null)
                    {
                        if (iframe.bActive)
                            UIHintManager.AddHintBtn("RoleEqup", btn_twos[0]);
                        else
                        {
                            UIHintManager.RemoveHintBtn("RoleEqup");
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            btn_loc_two[i].Key = locs[i];
                        }
                    }
                    break;
            }
            m_CallBack = cb;
        }
        // Runs after all sections have been toggled, so the layout reflects the groups that are
        // now hidden.
        t_Equip.Reposition();
    }

    /// <summary>
    /// Strength variant: every list entry gets a row, zero values included, taken from base_Values
    /// by position. A positive strength from GetSoulUpdate is appended as a green percent. For
    /// example, m_Attr 120 with strength 5 gives "+120[00ff00](5%)[-]".
    /// </summary>
    void ShowBaseAttrStrength()
    {
        List<ExtraAttr> attrlist = m_Item.GetBaseAttrDataForRoleEXList();
        if (attrlist.Count <= 0)
        {
            go_Base.SetActive(false);
            return;
        }
        else
        {
            go_Base.SetActive(true);
        }
        int i = 0;
        int strength = m_Item.GetSoulUpdate();
        foreach (ExtraAttr attr in attrlist)
        {
            UIKeyValue s = base_Values[i];
            s.gameObject.SetActive(true);
            s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
            s.value.text = strength > 0 ? ("+" + attr.m_Attr.ToString() + "[00ff00](" + strength.ToString() + "%)[-]") : ("+" + attr.m_Attr.ToString());
            i++;
        }
        for (int j = i; j < base_Values.Length; j++)
        {
            base_Values[j].gameObject.SetActive(false);
        }
        t_base_attr.Reposition();

    }

    /// <summary>
    /// Normal variant: a null or empty list hides the group. Only positive values are written, as
    /// "+value". The strength percent is appended only when the target frame exists and is not
    /// active.
    /// </summary>
    void ShowBaseAttr()
    {
        List<ExtraAttr> attrlist = m_Item.GetBaseAttrDataForRoleList(false);
        if (null == attrlist || (null != attrlist && attrlist.Count <= 0))
        {
            go_Base.SetActive(false);
            return;
        }
        else
        {
            go_Base.SetActive(true);
        }

        TargetFrame tf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TARGET_FRAME) as TargetFrame;

        int i = 0;

        int strength = m_Item.GetSoulUpdate();

        foreach (ExtraAttr attr in attrlist)
        {
            if (attr.m_Attr > 0)
            {
                UIKeyValue s = base_Values[i];
                s.gameObject.SetActive(true);
                s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
                s.value.text = "+" + attr.m_Attr.ToString();

                if (null != tf && (false == tf.bActive) && strength > 0)
                {
                    s.value.text += "[00ff00](" + strength.ToString() + "%)[-]";
                }
            }
            else
            {
                base_Values[i].gameObject.SetActive(false);
            }
            // The index advances even for skipped entries, so each attribute keeps its row and
            // skipped rows are hidden.
            i++;
        }

        for (int j = i; j < base_Values.Length; j++)
        {
            base_Values[j].gameObject.SetActive(false);
        }

        t_base_attr.Reposition();
    }

    /// <summary>
    /// Names and values take each attribute's QualityColor. Attributes beyond the number of pooled
    /// rows are dropped instead of indexing past the array.
    /// </summary>
    void ShowExternAttr()
    {
        if (m_Item.m_ExAttr.Count <= 0)
        {
            go_Extern.SetActive(false);
            return;
        }
        else
        {
            go_Extern.SetActive(true);
        }

        int i = 0;
        foreach (ExtraAttr attr in m_Item.m_ExAttr)
        {
            if (i >= Extern_Values.Length)
                break;

            UIKeyValue s = Extern_Values[i];
            s.gameObject.SetActive(true);

            s.gameObject.SetActive(true);
            s.key.gameObject.GetComponent<UILabel>().color = attr.QualityColor;
            s.value.color = attr.QualityColor;
            s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
            s.value.text = "+" + attr.m_Attr.ToString();

            i++;

        }

        for (int j = i; j < Extern_Values.Length; j++)
        {
            Extern_Values[j].gameObject.SetActive(false);
        }

        t_Extern_attr.Reposition();
    }

    /// <summary>
    /// m_AddAttr holds SkillFocusConfig IDs, where 0 is an empty entry. The group is hidden only
    /// when the count of zeros is exactly 3. Each nonzero ID becomes a row named "skill name-focus
    /// name" with a fixed "+ 1". For example, {0, 12, 0} counts two zeros, so the group shows one
    /// row and hides the rest.
    /// </summary>
    void ShowAddAttr()
    {
        int count = 0;
        for (int i = 0; i < m_Item.m_AddAttr.Length; i++)
        {
            if (m_Item.m_AddAttr[i] == 0)
            {
                count++;
            }
        }
        if (count == 3)
        {
            go_AddAttr.SetActive(false);
            return;
        }
        else
            go_AddAttr.SetActive(true);

        int j = 0;
        for (int i = 0; i < m_Item.m_AddAttr.Length; i++)
        {
            if (m_Item.m_AddAttr[i] != 0)
            {
                UIKeyValue s = Add_Values[j];
                s.gameObject.SetActive(true);
                s.lb_key.text = Localization.Localize(SkillFocusConfig.dic[m_Item.m_AddAttr[i]].skillName) + "-" + Localization.Localize(SkillFocusConfig.dic[m_Item.m_AddAttr[i]].Name);
                s.value.text = "+ 1";
                j++;
            }
        }

        for (int i = j; i < Add_Values.Length; i++)
        {
            Add_Values[i].gameObject.SetActive(false);
        }

        t_Add_attr.Reposition();
    }



    /// <summary>
    /// Random attributes are shown with up to two bonuses from itemStrengthen, keyed by the base
    /// item uid. type1num and type2num are indexed by the item's upgrade level, and a type of -1
    /// leaves that bonus at 0. The bonus index follows the count of rows written, so the first two
    /// positive attributes get add[0] and add[1]. For example, attribute 40 with add[0] 6 shows "40
    /// ( +6 )", and a zero bonus shows the bare value.
    /// </summary>
    void ShowAddionAttr()
    {
        if (m_Item.m_RandomAttr.Count <= 0)
        {
            go_Addion.SetActive(false);
            return;
        }
        else
        {
            go_Addion.SetActive(true);
        }

        int[] add = new int[2];
        if (itemStrengthen.dic.ContainsKey((int)m_Item.baseItem.uid))
        {
            if (itemStrengthen.dic[(int)m_Item.baseItem.uid].type1 != -1)
            {
                add[0] = itemStrengthen.dic[(int)m_Item.baseItem.uid].type1num[m_Item.m_nItemUpgradeLevel];
            }

            if (itemStrengthen.dic[(int)m_Item.baseItem.uid].type2 != -1)
            {
                add[1] = itemStrengthen.dic[(int)m_Item.baseItem.uid].type2num[m_Item.m_nItemUpgradeLevel];
            }
        }

        int i = 0;
        foreach (ExtraAttr attr in m_Item.m_RandomAttr)
        {
            if (attr.m_Attr > 0)
            {
                UIKeyValue s = addion_Values[i];
                s.gameObject.SetActive(true);
                s.key.gameObject.GetComponent<UILabel>().color = attr.EexternColor;
                s.value.color = attr.EexternColor;
                s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
                // Only two bonuses exist, so a third positive random attribute gets no bonus.
                if (i < add.Length && add[i] != 0)
                    s.value.text = attr.m_Attr.ToString() + " ( +" + add[i].ToString() + " )";
                else
                    s.value.text = attr.m_Attr.ToString();
                i++;
            }
        }

        for (int j = i; j < addion_Values.Length; j++)
        {
            addion_Values[j].gameObject.SetActive(false);
        }

        t_addion_attr.Reposition();
    }


    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }


    /// <summary>
    /// The icon is requested only when the sprite name differs, so showing the same item again
    /// skips the lookup; OnIconLoaded applies the atlas and sprite when the lookup answers. An
    /// empty quality mask name hides the quality frame. Wing items with a level above 0 get "
    /// +level" appended to their name. A description equal to "-1" hides the description block.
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

        if (m_Item.baseItem.type == ProtoTable.ItemTable.eType.EQUIP_WING && m_Item.WingLv > 0)
        {
            lb_Name.text += " +" + m_Item.WingLv.ToString();
        }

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
    /// The group is hidden when the socket list is null or the socket count is not positive. Each
    /// socket item gets a row by position. The second argument to Set is true for indexes below
    /// m_CurSocketNum, so a value of 2 passes true for sockets 0 and 1 and false for socket 2.
    /// </summary>
    void ShowInsert()
    {
        if (null == m_Item.mSocket)
        {
            go_Insert.SetActive(false);
            return;
        }

        if (m_Item.m_SocketNum <= 0)
        {
            go_Insert.SetActive(false);
            return;
        }
        else
        {
            go_Insert.SetActive(true);
        }

        int i = 0;
        foreach (InvGameItem newItem in m_Item.mSocket)
        {
            UIInsert uiInsert = Insert_Values[i];
            uiInsert.gameObject.SetActive(true);
            uiInsert.Set(newItem, m_Item.m_CurSocketNum > i);
            i++;
        }

        for (int j = i; j < Insert_Values.Length; j++)
        {
            Insert_Values[j].gameObject.SetActive(false);
        }

        t_Insert.Reposition();
    }

    /// <summary>
    /// limitrole values 1, 2 and 4 map to profession names 0, 1 and 2 and are checked against hero
    /// role types 1, 2 and 3; a mismatch turns the label red. Any other value uses profession name
    /// 3 in the normal color. The level turns red only when the required level exceeds the hero's,
    /// so an equal level counts as met.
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
        lb_Price.text = m_Item.baseItem.itemprice.ToString();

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


    /// <summary>
    /// CompareEquip returns signed differences. Rows 0 and 1 take the property names for IDs 22 and
    /// 6, and row 2 the key "Damage". Positive values show green with a plus sign, negative values
    /// red, and zero plain; for example, -15 gives "[ff0000]-15[-]". Rows past index 2 keep
    /// whatever key they already had.
    /// </summary>
    void ShowCompare()
    {
        int[] values = m_Item.CompareEquip();
        for (int i = 0; i < values.Length; i++)
        {
            UIKeyValue s = compare_Values[i];
            switch (i)
            {
                case 0:
                    s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName(22);
                    break;
                case 1:
                    s.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName(6);
                    break;
                case 2:
                    s.key.Key = "Damage";
                    break;
            }
            if (values[i] > 0)
                s.value.text = "[00ff00]+" + values[i].ToString() + "[-]";
            if (values[i] == 0)
                s.value.text = values[i].ToString();
            if (values[i] < 0)
                s.value.text = "[ff0000]" + values[i].ToString() + "[-]";
        }
    }


}
