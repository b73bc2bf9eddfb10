/*
 * Shows one guild skill as a row in a list and turns its button press into an open or level-up
 * request. An outside caller assigns m_GuildPersonalSkill and then calls RefreshItem, which picks
 * the personal or guild-wide layout, fills in the current and next effect and the cost rows, and
 * fades and locks the row when the guild's level is below the skill's open level. Pressing the
 * button opens a confirmation dialog. The dialog callback checks every listed cost against the
 * matching player or guild balance. It sends an open or level-up request to GuildSkillManager only
 * when all checked balances are high enough.
 */
using UnityEngine;

public class GuildSkillItem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so when several rows exist it holds whichever one woke last.
    /// </summary>
    public static GuildSkillItem Instance;
    public UILabel lb_Name;
    public UILabel lb_Desc;
    public UIEventListener btn_Learning;

    /// <summary>
    /// The container for the two-cost personal layout. obj_all is the container for the single-cost
    /// guild-wide layout. RefreshItem shows exactly one of the two.
    /// </summary>
    public GameObject obj_personal;
    public GameObject obj_all;
    public UIKeyValue current_per;
    public UIKeyValue next_per;
    public UIKeyValue current_all;

    /// <summary>
    /// Cost row 1 is filled from cost type index 0 and CostNum[0..2]. Cost row 2 is filled from
    /// index 1 and CostNum[3..5].
    /// </summary>
    public GameObject obj_cost1;
    public UISprite sp_cost1Icon;
    public UILabel lb_cost1num;


    public GameObject obj_cost2;
    public UISprite sp_cost2Icon;
    public UILabel lb_cost2num;

    public UISprite sp_costIcon_all;
    public UILabel lb_costnum_all;

    public UISprite spr_Icon;
    public UILabel lb_BtnTitle;

    public UILabel lb_openTitle;
    public UILabel lb_openLevel;

    /// <summary>
    /// The skill shown by this row. It must be set before RefreshItem or the button is used. While
    /// it is null, both of those return at once.
    /// </summary>
    public GuildPersonalSkillFrame m_GuildPersonalSkillFrame;

    public GuildPersonalSkill m_GuildPersonalSkill;
    public UISprite sp_sub;

    /// <summary>
    /// These labels are never given text here. SetLabelColor only recolours them to match whether
    /// the skill is open.
    /// </summary>
    public UILabel lb_Upcost;
    public UILabel lb_Current_per;
    public UILabel lb_Next_per;
    public UILabel lb_Current_all;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The handler is added in Start, not Awake, so it is attached once per row after all
        // fields are serialized in.
        btn_Learning.onClick += OnBtnLearning;
    }

    /// <summary>
    /// Atlas lookup callbacks. Each one assigns the atlas and sprite name it receives to one fixed
    /// sprite, so a lookup's result always lands on the widget that asked for it.
    /// </summary>
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        spr_Icon.atlas = atlas;
        spr_Icon.spriteName = szName;
    }

    void OnPerIcon1Loaded(UIAtlas atlas, string szName)
    {
        sp_cost1Icon.atlas = atlas;
        sp_cost1Icon.spriteName = szName;
    }
    void OnPerIcon2Loaded(UIAtlas atlas, string szName)
    {
        sp_cost2Icon.atlas = atlas;
        sp_cost2Icon.spriteName = szName;
    }
    void OnallIconLoaded(UIAtlas atlas, string szName)
    {
        sp_costIcon_all.atlas = atlas;
        sp_costIcon_all.spriteName = szName;
    }
    public void RefreshItem()
    {
        // The row is reset before anything is shown. Gray=false clears a fade left from an earlier
        // refresh, and the max-level badge is hidden until the check near the end.
        if (m_GuildPersonalSkill == null) return;
        Gray = false;
        sp_sub.gameObject.SetActive(false);
        // The layout follows the skill's own type. OnBtnLearning instead checks
        // GuildSkillManager's current SkillType.
        switch ((GuildSkillType)m_GuildPersonalSkill.GetSkillType)
        {
            case GuildSkillType.oneSkill:
                {
                    obj_all.SetActive(false);
                    obj_personal.SetActive(true);
                    obj_cost1.SetActive(true);
                    obj_cost2.SetActive(true);
                    if (m_GuildPersonalSkill.m_bOpened)
                    {
                        current_per.gameObject.SetActive(true);
                        lb_Desc.gameObject.SetActive(false);
                        // The localized Desc[1] text is used as a format string, with AttrNum
                        // filling its {0} placeholder.
                        current_per.lb_key.text = string.Format(Localization.Localize(m_GuildPersonalSkill.Desc[1]), m_GuildPersonalSkill.AttrNum.ToString());


                        // A next-level preview and costs are shown only below MaxLv. The cost
                        // formula uses n = Level + 1, the level being bought.
                        if (m_GuildPersonalSkill.Level < m_GuildPersonalSkill.MaxLv)
                        {
                            int nLevel = (int)m_GuildPersonalSkill.Level + 1;

                            next_per.gameObject.SetActive(true);
                            next_per.lb_key.text = string.Format(Localization.Localize(m_GuildPersonalSkill.Desc[1]), m_GuildPersonalSkill.NextAttrNum.ToString());
                            if (m_GuildPersonalSkill.UpDateCostType.Length >= 1)
                            {
                                sp_cost1Icon.gameObject.SetActive(true);
                                lb_cost1num.gameObject.SetActive(true);
                                string szIconName = string.Empty;
                                // The icon name stays empty unless the cost type id is a key in
                                // itemconfig.dic. The lookup is made either way.
                                if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.UpDateCostType[0]))
                                {
                                    szIconName = m_GuildPersonalSkill.GetUpdateCostIconName[0];
                                }
                                GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnPerIcon1Loaded);
                                // The cost is a quadratic in n: CostNum[0]*n² + CostNum[1]*n +
                                // CostNum[2]. For example, with CostNum {2,3,5}, Level 3 gives n=4
                                // and 2*16 + 3*4 + 5 = 49. CalculateCost(0) repeats this formula.
                                lb_cost1num.text = (m_GuildPersonalSkill.CostNum[0] * nLevel * nLevel + m_GuildPersonalSkill.CostNum[1] * nLevel + m_GuildPersonalSkill.CostNum[2]).ToString();
                            }
                            else
                            {
                                sp_cost1Icon.gameObject.SetActive(false);
                                lb_cost1num.gameObject.SetActive(false);
                            }

                            if (m_GuildPersonalSkill.UpDateCostType.Length >= 2)
                            {
                                sp_cost2Icon.gameObject.SetActive(true);
                                lb_cost2num.gameObject.SetActive(true);
                                string szIconName = string.Empty;
                                if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.UpDateCostType[1]))
                                {
                                    szIconName = m_GuildPersonalSkill.GetUpdateCostIconName[1];
                                }
                                GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnPerIcon2Loaded);
                                // This uses the same quadratic as row 1, but with the second
                                // triplet, CostNum[3..5]. It matches CalculateCost(1).
                                lb_cost2num.text = (m_GuildPersonalSkill.CostNum[3] * nLevel * nLevel + m_GuildPersonalSkill.CostNum[4] * nLevel + m_GuildPersonalSkill.CostNum[5]).ToString();
                            }
                            else
                            {
                                sp_cost2Icon.gameObject.SetActive(false);
                                lb_cost2num.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            next_per.gameObject.SetActive(false);
                            // At max level the whole cost rows are hidden, while the branches
                            // above only toggle the icon and label inside them. These containers
                            // are switched back on at the start of this case.
                            obj_cost1.SetActive(false);
                            obj_cost2.SetActive(false);
                        }
                    }
                    else
                    {
                        // A skill that is not yet open shows its description and its open costs
                        // instead of current and next effects. The open costs are flat values from
                        // OpenCostValue, with no level scaling.
                        current_per.gameObject.SetActive(false);
                        next_per.gameObject.SetActive(false);
                        lb_Desc.gameObject.SetActive(true);

                        if (m_GuildPersonalSkill.OpenCostType.Length >= 1)
                        {
                            sp_cost1Icon.gameObject.SetActive(true);
                            lb_cost1num.gameObject.SetActive(true);
                            string szIconName = string.Empty;
                            if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.OpenCostType[0]))
                            {
                                szIconName = m_GuildPersonalSkill.GetOpenCostIconName[0];
                            }
                            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnPerIcon1Loaded);
                            // OpenCostValue is indexed in step with OpenCostType, so entry i is
                            // the amount for cost type i.
                            lb_cost1num.text = m_GuildPersonalSkill.OpenCostValue[0].ToString();
                        }
                        else
                        {
                            sp_cost1Icon.gameObject.SetActive(false);
                            lb_cost1num.gameObject.SetActive(false);
                        }


                        if (m_GuildPersonalSkill.OpenCostType.Length >= 2)
                        {
                            sp_cost2Icon.gameObject.SetActive(true);
                            lb_cost2num.gameObject.SetActive(true);
                            string szIconName = string.Empty;
                            if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.OpenCostType[1]))
                            {
                                szIconName = m_GuildPersonalSkill.GetOpenCostIconName[1];
                            }
                            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnPerIcon2Loaded);
                            lb_cost2num.text = m_GuildPersonalSkill.OpenCostValue[1].ToString();
                        }
                        else
                        {
                            sp_cost2Icon.gameObject.SetActive(false);
                            lb_cost2num.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case GuildSkillType.allSkill:
                {
                    // The guild-wide layout has a single cost slot and no next-level preview. Only
                    // index 0 of the cost arrays and CostNum[0..2] are read here.
                    obj_all.SetActive(true);
                    obj_personal.SetActive(false);
                    if (m_GuildPersonalSkill.m_bOpened)
                    {
                        current_all.gameObject.SetActive(true);
                        lb_Desc.gameObject.SetActive(false);
                        current_all.lb_key.text = string.Format(Localization.Localize(m_GuildPersonalSkill.Desc[1]), m_GuildPersonalSkill.AttrNum.ToString());
                        if (m_GuildPersonalSkill.Level < m_GuildPersonalSkill.MaxLv)
                        {
                            // The same n = Level + 1 rule as the personal layout, so the label
                            // matches CalculateCost(0).
                            int nLevel = (int)m_GuildPersonalSkill.Level + 1;

                            sp_costIcon_all.gameObject.SetActive(true);
                            lb_costnum_all.gameObject.SetActive(true);
                            string szIconName = string.Empty;
                            if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.UpDateCostType[0]))
                            {
                                szIconName = m_GuildPersonalSkill.GetUpdateCostIconName[0];
                            }
                            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnallIconLoaded);
                            lb_costnum_all.text = (m_GuildPersonalSkill.CostNum[0] * nLevel * nLevel + m_GuildPersonalSkill.CostNum[1] * nLevel + m_GuildPersonalSkill.CostNum[2]).ToString();
                        }
                        else
                        {
                            sp_costIcon_all.gameObject.SetActive(false);
                            lb_costnum_all.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        current_all.gameObject.SetActive(false);
                        lb_Desc.gameObject.SetActive(true);

                        // When the skill is not open, the single slot shows the flat open cost for
                        // index 0.
                        string szIconName = string.Empty;
                        if (itemconfig.dic.ContainsKey(m_GuildPersonalSkill.OpenCostType[0]))
                        {
                            szIconName = m_GuildPersonalSkill.GetOpenCostIconName[0];
                        }
                        GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnallIconLoaded);
                        lb_costnum_all.text = m_GuildPersonalSkill.OpenCostValue[0].ToString();
                    }
                }
                break;
        }

        // This block runs after the switch and overrides the description visibility the switch
        // set. The button is always shown at this point, and only its title changes between the
        // learn and open wording.
        if (m_GuildPersonalSkill.m_bOpened)
        {
            btn_Learning.gameObject.SetActive(true);
            lb_Desc.gameObject.SetActive(false);
            lb_BtnTitle.text = Localization.Localize("Learning");
        }
        else
        {
            lb_Desc.gameObject.SetActive(true);
            btn_Learning.gameObject.SetActive(true);
            lb_BtnTitle.text = Localization.Localize("Study");
        }
        // At exactly MaxLv the badge sp_sub is shown, and the description and button are hidden.
        // This holds whichever branch ran above.
        bool bState = m_GuildPersonalSkill.Level == m_GuildPersonalSkill.MaxLv ? true : false;
        sp_sub.gameObject.SetActive(bState);
        if (bState)
        {
            lb_Desc.gameObject.SetActive(!bState);
            btn_Learning.gameObject.SetActive(!bState);
        }


        if (m_GuildPersonalSkill.m_bOpened)
        {
            // Open skills show their level before the name, for example "LV.3  " followed by the
            // localized name.
            lb_Name.text = "LV." + m_GuildPersonalSkill.Level + "  " + Localization.Localize(m_GuildPersonalSkill.Name);
        }
        else
        {
            lb_Name.text = Localization.Localize(m_GuildPersonalSkill.Name);
        }
        lb_openLevel.text = string.Format(Localization.Localize("GuildSkillOpenLevelVal"), m_GuildPersonalSkill.OpenLevel);
        string szICON = m_GuildPersonalSkill.IconName;
        // The name is stored on the sprite before the lookup starts. A later refresh of the same
        // skill then sees a match and skips a second atlas lookup.
        if (szICON != spr_Icon.spriteName)
        {
            spr_Icon.spriteName = szICON;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szICON, OnIconLoaded);
        }
        // The skill's open level is compared with the level of the player's own guild. When the
        // guild is too low, every widget is faded and SetLabelColor(false) turns off the button's
        // collider so it cannot be pressed.
        if (m_GuildPersonalSkill.OpenLevel > GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID))
        {
            Gray = true;
            SetLabelColor(false);
        }
        else
        {
            SetLabelColor(true);
        }
    }

    public void RefreshTitleItem()
    {

    }
    /// <summary>
    /// Write-only. It changes only the alpha of every UIWidget under this object, the object's own
    /// widgets included: 0.15 when true, 1 when false. RGB is kept.
    /// </summary>
    bool Gray
    {
        set
        {
            UIWidget[] objs = gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget obj in objs)
            {
                Color color = obj.color;
                if (value)
                {
                    color.a = 0.15f;
                }
                else
                {
                    color.a = 1f;
                }
                obj.color = color;
            }
        }
    }

    /// <summary>
    /// Labels switch between highlight colours when open and white when locked. The button's 2D
    /// collider is enabled only when open.
    /// </summary>
    void SetLabelColor(bool bIsOpen)
    {
        lb_Name.color = bIsOpen ? Color.yellow : Color.white;
        lb_cost1num.color = bIsOpen ? Color.yellow : Color.white;
        lb_cost2num.color = bIsOpen ? Color.yellow : Color.white;
        lb_costnum_all.color = bIsOpen ? Color.yellow : Color.white;
        Color currentColor = new Color(200f / 255f, 110f / 255f, 0f);
        lb_Current_all.color = bIsOpen ? currentColor : Color.white;
        lb_Current_per.color = bIsOpen ? currentColor : Color.white;
        lb_Next_per.color = bIsOpen ? currentColor : Color.white;
        lb_Upcost.color = bIsOpen ? currentColor : Color.white;
        lb_openTitle.color = bIsOpen ? currentColor : Color.white;
        lb_openLevel.color = bIsOpen ? currentColor : Color.white;
        btn_Learning.collider2D.enabled = bIsOpen;
        // The four icon sprites are set to opaque white. Because this runs after Gray in
        // RefreshItem, those icons stay fully visible while the rest of a locked row is faded.
        Color iconColor = new Color(1f, 1f, 1f, 1f);
        spr_Icon.color = iconColor;
        sp_cost1Icon.color = iconColor;
        sp_cost2Icon.color = iconColor;
        sp_costIcon_all.color = iconColor;
    }

    public void UpdateTime()
    {

    }

    /// <summary>
    /// Shows both the learn button and the description.
    /// </summary>
    void SetGameObjectVisible()
    {
        btn_Learning.gameObject.SetActive(true);
        lb_Desc.gameObject.SetActive(true);
    }

    void OnBtnLearning(GameObject go)
    {
        if (m_GuildPersonalSkill == null) return;
        // For guild-wide skills, the player's role name must equal the guild chairman's name.
        // Otherwise a floating notice is shown and no dialog opens.
        if (GuildSkillManager.MyGuildSkillManager.SkillType == GuildSkillType.allSkill && GuildManager.Instance.GuildInfo.m_guildChairman != Hero.MyHero.myRoleData.RoleName)
        {
            UIFontEffectManager.AddFontEffect("NoOperateRight");
            return;
        }
        // The open state picks both the dialog text key and the callback. Open skills go to the
        // level-up check, and unopened ones go to the open check.
        if (m_GuildPersonalSkill.m_bOpened)
        {
            MessageBox.Show("tip", "IsLearnGuildSkill", null, null, LearnSkillCallBack);
        }
        else
        {
            MessageBox.Show("tip", "IsOpenGuildSkill", null, null, OpenSkillCallBack);
        }
    }
    void BuyGuildTitleCallBack(object[] args)
    {

    }
    /// <summary>
    /// Returns the next-level cost for cost slot m_nIndex, using CostNum[3*m_nIndex ..
    /// 3*m_nIndex+2] with n = Level + 1. For example, index 1 reads CostNum[3], [4] and [5]. At
    /// MaxLv or above it returns 0.
    /// </summary>
    int CalculateCost(int m_nIndex)
    {
        int value = 0;
        int baseData = m_nIndex * 3;
        if (m_GuildPersonalSkill.Level < m_GuildPersonalSkill.MaxLv)
        {
            value = m_GuildPersonalSkill.CostNum[baseData] * ((int)m_GuildPersonalSkill.Level + 1) * ((int)m_GuildPersonalSkill.Level + 1) + m_GuildPersonalSkill.CostNum[baseData + 1] * ((int)m_GuildPersonalSkill.Level + 1) + m_GuildPersonalSkill.CostNum[baseData + 2];
        }
        return value;
    }
    void OpenSkillCallBack(object[] args)
    {
        // Each open cost is checked in order against its balance. The first shortfall shows its
        // notice and returns before any request is sent. Money types not listed in the switch are
        // not checked.
        for (int i = 0; i < m_GuildPersonalSkill.OpenCostType.Length; i++)
        {
            switch ((MoneyType)m_GuildPersonalSkill.OpenCostType[i])
            {
                case MoneyType.MoneyType_GuildContribution:
                    {
                        // Guild contribution is read per player from GuildManager, keyed by the
                        // player's role id.
                        if (GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId) < m_GuildPersonalSkill.OpenCostValue[i])
                        {
                            UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution");
                            return;
                        }
                    }
                    break;
                case MoneyType.MoneyType_Gold:
                    {
                        if (Hero.MyHero.Gold < m_GuildPersonalSkill.OpenCostValue[i])
                        {
                            UIFontEffectManager.AddFontEffect("NotEnoughMoney");
                            return;
                        }
                    }
                    break;
                case MoneyType.MoneyType_Gem:
                    {
                        if (Hero.MyHero.Gem < m_GuildPersonalSkill.OpenCostValue[i])
                        {
                            UIFontEffectManager.AddFontEffect("NotEnoughGem");
                            return;
                        }
                    }
                    break;
                case MoneyType.MoneyType_GuildMerit:
                    {
                        if (Hero.MyHero.RoleLoginData.GuildcCrrency < m_GuildPersonalSkill.OpenCostValue[i])
                        {
                            UIFontEffectManager.AddFontEffect("NotEnoughsoulCrystal");
                            return;
                        }
                    }
                    break;
                case MoneyType.MoneyType_GuildGlod:
                    {
                        // Guild gold is the guild's shared balance, not the player's, and it is
                        // read from GuildInfo.
                        if (GuildManager.Instance.GuildInfo.m_guildGold < m_GuildPersonalSkill.OpenCostValue[i])
                        {
                            UIFontEffectManager.AddFontEffect("guildGoldInsufficient");
                            return;
                        }
                    }
                    break;
            }
        }
        // This is reached only if no check returned. The request carries the manager's current
        // SkillType, not the skill's own type.
        GuildSkillManager.MyGuildSkillManager.ApplyOpenGuildSkill(m_GuildPersonalSkill.id, GuildSkillManager.MyGuildSkillManager.SkillType);
    }

    void LearnSkillCallBack(object[] args)
    {
        // The level-up is tried only below MaxLv. At or above it, the "NotEnoughGuildLevel" notice
        // is shown instead.
        if (m_GuildPersonalSkill.Level < m_GuildPersonalSkill.MaxLv)
        {
            // Slot i of UpDateCostType is priced by CalculateCost(i). The check therefore compares
            // against the same quadratic amount shown in cost row i+1.
            for (int i = 0; i < m_GuildPersonalSkill.UpDateCostType.Length; i++)
            {
                switch ((MoneyType)m_GuildPersonalSkill.UpDateCostType[i])
                {
                    case MoneyType.MoneyType_GuildContribution:
                        {
                            if (GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId) < CalculateCost(i))
                            {
                                UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution");
                                return;
                            }
                        }
                        break;
                    case MoneyType.MoneyType_Gold:
                        {
                            if (Hero.MyHero.Gold < CalculateCost(i))
                            {
                                UIFontEffectManager.AddFontEffect("NotEnoughMoney");
                                return;
                            }
                        }
                        break;
                    case MoneyType.MoneyType_Gem:
                        {
                            if (Hero.MyHero.Gem < CalculateCost(i))
                            {
                                UIFontEffectManager.AddFontEffect("NotEnoughGem");
                                return;
                            }
                        }
                        break;
                    case MoneyType.MoneyType_GuildMerit:
                        {
                            if (Hero.MyHero.RoleLoginData.GuildcCrrency < CalculateCost(i))
                            {
                                UIFontEffectManager.AddFontEffect("NotEnoughsoulCrystal");
                                return;
                            }
                        }
                        break;
                    case MoneyType.MoneyType_GuildGlod:
                        {
                            if (GuildManager.Instance.GuildInfo.m_guildGold < CalculateCost(i))
                            {
                                UIFontEffectManager.AddFontEffect("guildGoldInsufficient");
                                return;
                            }
                        }
                        break;
                }
            }
            // This runs only after every listed cost passed its balance check. It uses the same id
            // and manager SkillType pattern as the open request.
            GuildSkillManager.MyGuildSkillManager.ApplyUpSkillLevel(m_GuildPersonalSkill.id, GuildSkillManager.MyGuildSkillManager.SkillType);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGuildLevel");
        }
    }
}
