/*
 * Fills a gem tooltip from an InvGameItem: quality frame, icon, price, name, type, current
 * attribute bonus and, when SocketGemManager returns a combined gem, the bonus after combining.
 * Show then picks one or two action buttons by the number of label keys, attaches gem hints while
 * the insert frame is active, stores the callbacks and repositions the table. Awake hides the
 * button area before any use, and Start wires click listeners that call into m_CallBack.
 */
using UnityEngine;
public class UITooltipDimand : MonoBehaviour {

    public UITableCol t_table;

    public UISprite icon;
    public UISprite equipTag;
    public UILocalize loc_Name;
    public UILocalize loc_Type;
    public UIKeyValue kv_Cur;
    public UIKeyValue kv_Next;
    public UILabel lb_Pirce;
    public UILocalize loc_lv;
    public GameObject go_Btn;
    public GameObject go_Two;
    public GameObject go_One;
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;
    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;
    public UISprite qualitySp;
    /// <summary>
    /// Cleared on each Show and set only when label keys are given; the click handlers index it
    /// without null checks, so the buttons must only be clickable after Show has stored callbacks.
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

    /// <summary>
    /// Hides the button area so the tooltip starts without actions until Show receives label keys.
    /// </summary>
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
    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }




    /// <summary>
    /// m_Item is dereferenced at once, so it must not be null.
    /// </summary>
    public void Show(InvGameItem m_Item, bool equiped = false, Callback[] cb = null, string[] locs = null)
    {
        equipTag.enabled = equiped;
        string maskName = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);
        if (maskName != string.Empty)
        {
            qualitySp.enabled = true;
            qualitySp.spriteName = maskName;
        }
        else
        {
            qualitySp.enabled = false;
        }

        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        lb_Pirce.text = m_Item.baseItem.itemprice.ToString();
        loc_Name.Key = m_Item.name;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;
        loc_Type.Key = m_Item.baseItem.TypeString;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;

        // The current bonus is shown with a plus sign, for example m_Attr 12 gives "+12", beside
        // the property name looked up from m_Index.
        kv_Cur.value.text = "+" + m_Item.mGemAttr.m_Attr.ToString();
        kv_Cur.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)m_Item.mGemAttr.m_Index);

        // A null result means there is no gem after combining, and the next-bonus row is hidden.
        InvGameItem next = SocketGemManager.MySocketGemManager.GemAfterCombine(m_Item);
        if (next != null)
        {
            kv_Next.gameObject.SetActive(true);
            kv_Next.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)next.mGemAttr.m_Index);
            kv_Next.value.text = "+" + next.mGemAttr.m_Attr.ToString();
        }
        else
        {
            kv_Next.gameObject.SetActive(false);
        }

        // The level requirement text always receives 1 as its value, whatever the item.
        loc_lv.RepacleText = new string[]{
                1.ToString()
        };
        loc_lv.Key = "Level_Need";

        // Cleared first so a call without keys keeps no callbacks from an earlier gem.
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
                    btn_locOne.Key = locs[0];

                    IFrame insertedGemFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
                    // With one button, the "RemoveGem" hint goes on it only while the insert frame
                    // exists and is active; otherwise the hint is removed.
                    if (null != insertedGemFrame && insertedGemFrame.bActive)
                    {
                        UIHintManager.AddHintBtn("RemoveGem", btn_One);
                    }
                    else
                    {
                        UIHintManager.RemoveHintBtn("RemoveGem");
                    }
                    break;
                case 2:
                    go_One.SetActive(false);
                    go_Two.SetActive(true);
                    // With two buttons, the "InsertGem" hint goes on the first of the pair under
                    // the same insert-frame rule.
                    IFrame inseretFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
                    if (null != inseretFrame && inseretFrame.bActive)
                    {
                        UIHintManager.AddHintBtn("InsertGem", btn_twos[0]);
                    }
                    else
                    {
                        UIHintManager.RemoveHintBtn("InsertGem");
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        btn_loc_two[i].Key = locs[i];
                    }
                    break;

                // Other key counts show the button area but leave both bars as they were.
                default:
                    break;

            }
            m_CallBack = cb;
        }

        t_table.Reposition();
    }
}
