/*
 * Fills a read-only rune tooltip and, when button labels are passed, a row of one or two buttons.
 * ShowToolTip sets the icon, quality, name, type, up to three extra-attribute slots and the level
 * requirement, then sets up the buttons and stores the callbacks in m_CallBack. Awake clears the
 * icon and hides the button row before anything is shown. Start subscribes the click handlers,
 * which later call entries of whatever callback array the last ShowToolTip call stored.
 */
using UnityEngine;

/// <summary>
/// 符文右键tip窗口【只显示】
/// </summary>
public class UIToolTipFuwen : MonoBehaviour
{
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// 穿戴标记
    /// </summary>
    public UISprite equipTag;
    /// <summary>
    /// 符文品质图标
    /// </summary>
    public UISprite qualityIcon;
    /// <summary>
    /// 符文名称
    /// </summary>
    public UILocalize loc_Name;
    /// <summary>
    /// 符文类型
    /// </summary>
    public UILocalize loc_Type;
    /// <summary>
    /// 基础表格
    /// </summary>
    public UITableCol t_Fuweb;
    /// <summary>
    /// 随机附加属性
    /// </summary>
    public GameObject go_Base;
    /// <summary>
    /// 随机附加属性值
    /// </summary>
    public UIKeyValue[] base_Values;
    /// <summary>
    /// 售价
    /// </summary>
    public UILabel lb_Price;
    /// <summary>
    /// 等级
    /// </summary>
    public UILocalize loc_Lv;
    /// <summary>
    /// 按钮组件
    /// </summary>
    public GameObject go_Btn;
    /// <summary>
    /// 双按钮组
    /// </summary>
    public GameObject go_Two;
    public GameObject go_One;
    /// <summary>
    /// Start wires indexes 0 and 1, and the two-button case labels the same two.
    /// </summary>
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;
    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;
    /// <summary>
    /// 按下按钮回调数组
    /// </summary>
    Callback[] m_CallBack;
    /// <summary>
    /// 属性待定提示
    /// </summary>
    public UILocalize attr_ShowTip;
    InvGameItem m_Item;

    /// <summary>
    /// Handlers are added once here. Each reads m_CallBack when clicked, so it follows the array
    /// from the latest ShowToolTip call.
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

    void Awake()
    {
        // Clearing the sprite name makes the first ShowToolTip request the icon for any item with
        // a non-empty icon name.
        icon.spriteName = string.Empty;
        if (null != go_Btn)
        {
            go_Btn.SetActive(false);
        }
    }

    #region 按钮函数
    /// <summary>
    /// The single button and the first of two buttons both run callback 0; the second button runs
    /// callback 1.
    /// </summary>
    void OnClickOne(GameObject go)
    {
        if (m_CallBack[0] != null)
        {
            m_CallBack[0]();
        }
    }

    void OnClickTwo1(GameObject go)
    {
        if (m_CallBack[0] != null)
        {
            m_CallBack[0]();
        }
    }

    void OnClickTwo2(GameObject go)
    {
        if (m_CallBack[1] != null)
        {
            m_CallBack[1]();
        }
    }
    #endregion

    /// <summary>
    /// 找到对应符文icon时的回调
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="szName"></param>
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="item">物品</param>
    /// <param name="cb">回调函数列表</param>
    /// <param name="locs">文字列表</param>
    /// <param name="Etag">是否穿戴</param>
    public void ShowToolTip(InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool Etag = false, bool onlyShow = false)
    {
        equipTag.enabled = Etag;
        m_Item = item;
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        //qualityIcon
        qualityIcon.spriteName = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);

        loc_Name.Key = m_Item.name;
        loc_Type.Key = m_Item.baseItem.TypeString;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;
        //附加属性
        int i = 0;
        // With onlyShow the attribute slots stay empty and the pending-attributes tip is shown
        // instead. i stays 0, so the hiding loop below hides all three slots.
        if (onlyShow)
        {
            attr_ShowTip.gameObject.SetActive(true);
        }
        else
        {
            attr_ShowTip.gameObject.SetActive(false);
            // Each extra attribute takes the next slot in order, with its name and value coloured
            // by that attribute's quality.
            foreach (ExtraAttr var in item.m_ExAttr)
            {
                base_Values[i].gameObject.SetActive(true);
                base_Values[i].key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)var.m_Index);//atttype;
                base_Values[i].value.text = "+" + var.m_Attr.ToString();//value;

                base_Values[i].key.gameObject.GetComponent<UILabel>().color = var.QualityColor;
                base_Values[i].value.color = var.QualityColor;
                i++;
            }
        }

        //等级需求
        loc_Lv.RepacleText = new string[] { m_Item.baseItem.limitlevel.ToString() };
        loc_Lv.Key = "Level_Need";

        UILabel current_color = loc_Lv.gameObject.GetComponent<UILabel>();
        // At or above the level limit the label uses the hex colour, and below it the label is
        // red. For example, a limit of 20 at hero level 19 shows red.
        if (Hero.MyHero.Level >= m_Item.baseItem.limitlevel)
        {
            current_color.color = NGUIMath.HexToColor(0xE0AB2Aff);
        }
        else
        {
            current_color.color = Color.red;
        }

        //隐藏多余组件
        for (int nIndex = i; nIndex < 3; nIndex++)
        {
            base_Values[nIndex].gameObject.SetActive(false);
        }

        //按钮
        m_CallBack = null;
        // Without labels the button row is hidden and m_CallBack stays null. With labels,
        // locs.Length picks the layout and cb is stored afterwards.
        if (locs == null)
        {
            if (null != go_Btn)
            {
                go_Btn.SetActive(false);
            }
        }
        else
        {
            go_Btn.SetActive(true);
            // Lengths other than 1 and 2 leave go_One and go_Two as they were, while the row is
            // still shown and cb still stored.
            switch (locs.Length)
            {
                case 1:
                    {
                        go_One.SetActive(true);
                        go_Two.SetActive(false);
                        btn_locOne.Key = locs[0];
                    }
                    break;
                case 2:
                    {

                        go_One.SetActive(false);
                        go_Two.SetActive(true);
                        // The InsertFuwen hint goes on the first of two buttons only while the
                        // rune bag frame is active. It is removed when that frame is inactive and
                        // left as it was when the frame is not found.
                        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUWEN_BAG_FRAME);
                        if (null != frame)
                        {
                            if (frame.bActive == true)
                            {
                                UIHintManager.AddHintBtn("InsertFuwen", btn_twos[0]);
                            }
                            else
                            {
                                UIHintManager.RemoveHintBtn("InsertFuwen");
                            }
                        }
                        for (int nIndex = 0; nIndex < 2; nIndex++)
                        {
                            btn_loc_two[nIndex].Key = locs[nIndex];
                        }
                    }
                    break;
            }
            m_CallBack = cb;
        }

        // The table is repositioned last so its layout reflects which slots, tip and buttons were
        // turned on.
        t_Fuweb.Reposition();
    }
}
