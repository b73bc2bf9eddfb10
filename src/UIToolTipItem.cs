/*
 * Shows a general item tooltip with name, type, description, price, level requirement and quality,
 * plus one or two action buttons when labels are given. ShowItem stores the item, fills the base
 * info, then picks the button layout from the number of labels and stores the callbacks. The click
 * handlers wired in Start call into that stored array. The RoleGift hint follows the role frame:
 * it goes on the first visible button while that frame is active and is removed otherwise.
 */
using UnityEngine;

/// <summary>
/// 道具物品通用窗口
/// </summary>
public class UIToolTipItem : MonoBehaviour
{
    public UISprite icon;
    public UILocalize loc_Name;   //名称
    public UILocalize loc_Type;   //类型
    public UILocalize loc_des;    //描述
    public UILabel lb_Price;                  //价格
    public UILocalize loc_lv;                 //使用等级
    public GameObject go_Btn;                 //装备替换跟卸下按钮
    public GameObject go_One;
    public GameObject go_Two;
    public UISprite qualityIcon;            //品质图标
    /// <summary>
    ///两个按钮的提示
    /// </summary>

    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;
    /// <summary>
    /// 回调
    /// </summary>
    Callback[] calls;
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;


    InvGameItem m_Item;
    /// <summary>
    /// Callbacks from the last ShowItem call. Each call clears them first and sets them to cb only
    /// when labels are given.
    /// </summary>
    Callback[] m_CallBack;
    public UITableCol t_item;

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
    /// The button row starts hidden and is shown only by a ShowItem call that passes labels.
    /// </summary>
    void Awake()
    {
        if (null != go_Btn)
        {
            go_Btn.SetActive(false);
        }
    }

    #region 按钮函数
    /// <summary>
    /// The single button runs callback 0. The first of two buttons also runs 0, and the second runs
    /// 1.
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
    #endregion
    public void ShowItem(InvGameItem item, Callback[] cb, string[] locs)
    {
        m_Item = item;
        ShowBaseInfor();
        m_CallBack = null;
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
            // Lengths other than 1 and 2 leave go_One and go_Two as they were, even though the row
            // is shown and cb is stored.
            switch (locs.Length)
            {
                case 1:
                    {
                        go_One.SetActive(true);
                        go_Two.SetActive(false);

                        //提示问题 
                        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                        // This check runs on every call, so the RoleGift hint is removed whenever
                        // the role frame is not found or is inactive.
                        if (null != frame && frame.bActive == true)
                        {
                            UIHintManager.AddHintBtn("RoleGift", btn_One);
                        }
                        else
                        {
                            UIHintManager.RemoveHintBtn("RoleGift");
                        }
                        btn_locOne.Key = locs[0];
                    }
                    break;
                case 2:
                    {
                        go_One.SetActive(false);
                        go_Two.SetActive(true);

                        //提示问题 
                        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                        if (null != frame && frame.bActive == true)
                        {
                            UIHintManager.AddHintBtn("RoleGift", btn_twos[0]);
                        }
                        else
                        {
                            UIHintManager.RemoveHintBtn("RoleGift");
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

        t_item.Reposition();
    }
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
    void ShowBaseInfor()
    {
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        //name
        loc_Name.Key = m_Item.name;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;
        //type
        loc_Type.Key = m_Item.baseItem.TypeString;
        loc_des.RepacleText = m_Item.ReplaceText;
        loc_des.Key = m_Item.baseItem.description;

        // Base item types 5 and 9 show the localized CanNotSale text in place of a price.
        if ((int)m_Item.baseItem.type == 5 || (int)m_Item.baseItem.type == 9)
        {
            lb_Price.text = Localization.instance.Get("CanNotSale");
        }
        else
        {
            lb_Price.text = m_Item.baseItem.itemprice.ToString();
        }

        // The required level is set as replacement text before the Level_Need key. The label is
        // red when the hero's level is below the limit, for example limit 10 at hero level 9.
        loc_lv.RepacleText = new string[] { m_Item.baseItem.limitlevel.ToString() };
        loc_lv.Key = "Level_Need";
        UILabel current_color = loc_lv.gameObject.GetComponent<UILabel>();
        if (Hero.MyHero.Level >= m_Item.baseItem.limitlevel)
        {
            current_color.color = NGUIMath.HexToColor(0xE0AB2Aff);
        }
        else
        {
            current_color.color = Color.red;
        }
        // An empty mask name disables the quality sprite, so a previous item's mask does not stay
        // visible.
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
    }
}
