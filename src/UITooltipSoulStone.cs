/*
 * Fills a soul stone tooltip: icon, name, type, level, experience progress, current and next
 * bonus, level requirement and optional action buttons. Awake hides the button area, Start
 * attaches listeners for the single button and the pair, and those listeners call the m_CallBack
 * entries that Show stores when it gets label keys.
 */
using UnityEngine;


public class UITooltipSoulStone : MonoBehaviour {
    public UITableCol t_table;

    public UISprite icon;
    public UISprite equipTag;
    public UILocalize loc_Name;
    public UILocalize loc_Type;
    public UILabel lb_LV;
    public UILabel lb_Exp;

    public UIKeyValue kv_Cur;
    public UIKeyValue kv_Next;
    public UILabel lb_Pirce;
    public GameObject go_Btn;
    public GameObject go_Two;
    public GameObject go_One;
    public UIEventListener[] btn_twos;
    public UIEventListener btn_One;
    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;
    public UILocalize loc_Lv;
    private Callback[] m_CallBack;
    /// <summary>
    /// There are no null checks here: btn_One and at least two btn_twos entries must be assigned,
    /// or Start throws.
    /// </summary>
    void Start()
    {  
        btn_One.onClick += OnClickOne;

        btn_twos[0].onClick += OnClickTwo1;

        btn_twos[1].onClick += OnClickTwo2;
    }

    void Awake()
    {  
            go_Btn.SetActive(false);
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
    public void Show(InvGameItem m_Item, bool equiped = false, Callback[] cb = null, string[] locs = null)
    {
        equipTag.enabled = equiped;
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        loc_Name.Key = m_Item.name;
        loc_Name.gameObject.GetComponent<UILabel>().color = m_Item.ItemColor;
        loc_Type.Key = m_Item.baseItem.TypeString;
        // For example, level 4 shows "lv.4", and experience 40 toward 100 shows "40/100" below.
        lb_LV.text = "lv." + m_Item.mSoulStone.m_nLevel.ToString();
        lb_Exp.text = m_Item.mSoulStone.m_nExp.ToString() + "/" + m_Item.mSoulStone.LvUpExp.ToString();

        kv_Cur.value.text = "+" + m_Item.mSoulStone.m_AddNum.ToString();
        kv_Cur.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)m_Item.mSoulStone.m_SoulAttr.AttrType);

        // A next bonus of 0 or less is treated as maximum: the experience text becomes "Max" and
        // the next row is hidden; otherwise the next row uses the same attribute type as the
        // current one.
        int next = m_Item.mSoulStone.GetNextAddNum();
        if (next > 0)
        {
            kv_Next.gameObject.SetActive(true);
            kv_Next.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)m_Item.mSoulStone.m_SoulAttr.AttrType);
            kv_Next.value.text = "+" + next.ToString();
        }
        else
        {
            lb_Exp.text = "Max";
            kv_Next.gameObject.SetActive(false);
        }

        loc_Lv.RepacleText = new string[]{
                m_Item.baseItem.limitlevel.ToString()
        };
        loc_Lv.Key = "Level_Need";
        UILabel lb = loc_Lv.gameObject.GetComponent<UILabel>();
        // Grey once the hero's level reaches limitlevel, red below it.
        if (Hero.MyHero.Level >= (int)m_Item.baseItem.limitlevel)
        {

            lb.color = NGUIMath.HexToColor(0xe0e0e0ff);
        }
        else
        {
            lb.color = Color.red;
        }


        // Cleared so a call without keys keeps no callbacks from an earlier stone; the handlers
        // index it without null checks.
        m_CallBack = null;
        if (locs == null)
        {
            go_Btn.SetActive(false);
        }
        else
        {
            go_Btn.SetActive(true);
            // One key shows the single button and two keys show the pair; other counts leave both
            // bars as they were.
            switch (locs.Length)
            {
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

                default:
                    break;

            }
            m_CallBack = cb;
        }
        t_table.Reposition();
    }


}
