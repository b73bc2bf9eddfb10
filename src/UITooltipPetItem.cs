/*
 * Fills a pet-item tooltip from an InvGameItem with icon, name, type, description, quality, talent
 * text and range, and level requirement, and offers one or two action buttons whose clicks run the
 * callbacks passed to ShowItem. ShowItem stores the item and calls ShowBaseInfor, then chooses the
 * button bar by the number of label keys, attaches the "UsePetEgg" hint while the role frame is
 * active, and repositions the table. Awake hides the button area and Start attaches listeners that
 * read m_CallBack.
 */
using UnityEngine;

public class UITooltipPetItem : MonoBehaviour
{
    public UISprite icon;
    public UILocalize loc_Name;
    public UILocalize loc_Type;
    public UILocalize loc_des;
    public GameObject go_Btn;
    public GameObject go_One;
    public GameObject go_Two;

    public UISprite qualityIcon;


    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;

    Callback[] calls;



    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;

    private InvGameItem m_Item;
    /// <summary>
    /// Cleared on every ShowItem and set only when label keys are given; the handlers index it
    /// without null checks.
    /// </summary>
    private Callback[] m_CallBack;
    void Start()
    {
        if (null != btn_One)
        {
            btn_One.onClick += OnClickOne;
        }
        if (btn_twos != null)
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
        if (null != go_Btn)
        {
            go_Btn.SetActive(false);
        }
    }

    private void OnClickOne(GameObject go)
    {
        m_CallBack[0]();
    }

    private void OnClickTwo1(GameObject go)
    {
        m_CallBack[0]();
    }
    private void OnClickTwo2(GameObject go)
    {
        m_CallBack[1]();
    }

    public UITableCol t_item;
    public UILocalize loc_Quality;
    public UILocalize IteligName;
    public UILocalize loc_ItemligDes;
    public UILabel lb_InteligNum;

    public UILocalize loc_lv;

    /// <summary>
    /// item must not be null, since ShowBaseInfor reads it straight away; a null locs hides the
    /// button area and leaves m_CallBack null.
    /// </summary>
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
            switch (locs.Length)
            {
                case 1:
                    go_One.SetActive(true);
                    go_Two.SetActive(false);

                    // The single-button hint depends on the role frame being present and active.
                    IFrame petegg = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);

                    if (null != petegg && petegg.bActive)
                    {
                        UIHintManager.AddHintBtn("UsePetEgg", btn_One);
                    }
                    else
                    {
                        UIHintManager.RemoveHintBtn("UsePetEgg");
                    }

                    btn_locOne.Key = locs[0];
                    break;
                // Two keys switch the bars over and set the two button labels.
                case 2:
                    go_One.SetActive(false);
                    go_Two.SetActive(true);
                    btn_loc_two[0].Key = locs[0];
                    btn_loc_two[1].Key = locs[1];
                    break;

                default:
                    break;

            }
            m_CallBack = cb;
        }

        t_item.Reposition();
    }

    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    private void ShowBaseInfor()
    {
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        loc_Name.Key = m_Item.name;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;
        loc_Type.Key = m_Item.baseItem.TypeString;
        loc_des.RepacleText = m_Item.ReplaceText;
        loc_des.Key = m_Item.baseItem.description;

        // The quality key is built by appending the number, for example quality 3 gives
        // "Quality3".
        loc_Quality.Key = "Quality" + m_Item.ItemQuality;


        // EffectTime, cast to int, is the key into PetConfig.dic; when the key is absent, the
        // talent description and range keep the previous item's values.
        int effectID = (int)m_Item.baseItem.EffectTime;

        if (PetConfig.dic.ContainsKey(effectID))
        {
            // Takes two characters from index 2 of the prefab number's text, for example 120305
            // gives "03" and so "PetTalentDesc03"; a number with fewer than four digits makes
            // Substring throw ArgumentOutOfRangeException.
            loc_ItemligDes.Key = "PetTalentDesc" + PetConfig.dic[effectID].nPetPrefab.ToString().Substring(2, 2);

            // The range uses the first entries of nClassLow and nClassHigh, for example 10 and 20
            // give "10~20".
            lb_InteligNum.text = PetConfig.dic[effectID].nClassLow[0] + "~" + PetConfig.dic[effectID].nClassHigh[0];
        }

        string maskName = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);
        if (maskName != string.Empty)
        {
            qualityIcon.enabled = true;
            qualityIcon.spriteName = maskName;
        }
        else
        {
            qualityIcon.enabled = false;
        }
        loc_lv.RepacleText = new string[]{
                    m_Item.baseItem.limitlevel.ToString()
            };
        loc_lv.Key = "Level_Need";
        UILabel lb = loc_lv.gameObject.GetComponent<UILabel>();
        // The requirement is drawn in a fixed grey once the hero's level reaches limitlevel, and
        // in red below it.
        if (Hero.MyHero.Level >= (int)m_Item.baseItem.limitlevel)
        {

            lb.color = NGUIMath.HexToColor(0xe0e0e0ff);
        }
        else
        {
            lb.color = Color.red;
        }
    }
}
