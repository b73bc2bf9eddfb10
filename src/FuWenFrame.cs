/*
 * Shows one PSkill: icon, name and description, seal slots that choose its active seal, and
 * upgrade and reset buttons. ReplaceSkill binds the skill to the header and slots. ActiveSlot
 * switches seals, RefreshFuWenSkill fills the upgrade cost labels and dims the upgrade button, and
 * the two button handlers pass clicks to the skill's apply methods.
 */
using UnityEngine;

public class FuWenFrame  : IFrame
{
    /// <summary>
    /// 技能
    /// </summary>
    public UISprite skill_icon;

    /// <summary>
    /// 技能名称
    /// </summary>
    public UILocalize skill_name;

    /// <summary>
    /// 技能描述
    /// </summary>
    public UILocalize skill_des;

    /// <summary>
    /// 技能槽
    /// </summary>
    public UIFuWenSlot[] slots;

    /// <summary>
    /// Every handler returns early while this is null, until ReplaceSkill or RefreshFuWenSkill sets
    /// it.
    /// </summary>
    PSkill m_skill = null;

    

    /// <summary>
    /// 是否需要保存
    /// </summary>
    bool bNeedSave = false;

	public GameObject go_Fx;
	
	public UIEventListener btn_upgrade;
	
	public UIEventListener btn_reset;

    public UILabel lb_goldsnumber;
    public UILabel lb_skilldescription;
    public UILabel lb_nextskilldescription;
    public UILabel lb_skillname;
    public UILabel lb_startnumber;
    public UILabel lb_startenergy;
	
    private int m_currentLevel = -1;	
	
	/// <summary>
	/// Callback for FindAtlasBySpriteName; the atlas is set before the sprite name so the name is
	/// looked up in the right atlas.
	/// </summary>
	void OnSkillIconLoaded(UIAtlas at, string spName)
	{
		this.skill_icon.atlas = at;
		this.skill_icon.spriteName = spName;
	}
	
	
    void UpdateInfor()
    {
        if (m_skill == null) return;
		
		string icon = m_skill.GetSkillIcon(false);
		

	
		// The icon is not set here; OnSkillIconLoaded assigns it once the atlas holding the sprite
		// is found.
		GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnSkillIconLoaded);

        skill_name.Key = m_skill.GetSkillName();
        skill_des.Key = m_skill.GetSkillDesc();


    }

    public void ActiveSlot(int index)
    {
        if (m_skill == null)
        {
            return;
        }
        // Only a different seal that the skill allows is applied; the effect object is replayed
        // each time.
        if (m_skill.m_nCurrentSeal != index && m_skill.IsCanActive(index))
        {
			NGUITools.ResetGameObject(go_Fx);
            m_skill.SetSkillSeal(index);
            bNeedSave = true;
        }
    }
	
	protected override void OnActive( bool active )
	{
		base.OnActive( active );
		
		
	}

    public void ReplaceSkill(PSkill skill)
    {
        if (skill == null)
        {
            return;
        }

        m_skill = skill;

        UpdateInfor();

       for(int i = 0; i< slots.Length ; i ++ )
        {
            // Each slot learns its index and the skill; the current seal's checkbox is checked, so
            // m_nCurrentSeal must be a valid slot index.
            slots[i].slot = i;
            slots[i].Skill = m_skill;
            slots[m_skill.m_nCurrentSeal].gameObject.GetComponent<UICheckbox>().isChecked = true;

        }
    }

    public void RefreshFuWenSkill(PSkill skill)
    {
        if (skill != null)
        {
            m_skill = skill;
            lb_skillname.text = skill.GetSkillName();
            lb_skilldescription.text = skill.SkillDesc();
            lb_goldsnumber.text = skill.UpgradeSkillCostGold.ToString();
            int number = skill.UpgradeSkillCostStar;
            lb_startenergy.text = number.ToString();
            // Left stars over total clearance stars, e.g. "4/12".
            lb_startnumber.text =Hero.MyHero.myRoleData.m_nSkillLeftStar + "/" + CopyManager.MyCopyManager.nCopyClearanceStarCount;
            // The button is dimmed when the upgrade level is above the hero's level, e.g. 30
            // against 25.
            if (m_skill.m_nSkillUpgradeLevel > Hero.MyHero.Level)
            {
                Gray = true;
            }
            else
            {
                Gray = false;
            }
            // At or above the maximum level, a fixed text replaces the next-level description.
            if (m_skill.m_nSkillLevel >= m_skill.m_nMaxLevel)
            {
                lb_nextskilldescription.text = Localization.instance.Get("MaxSkillDes");
            }
            else
            {
                lb_nextskilldescription.text = skill.SkillNextDesc();
            }
        }

    }
	
	 public override void OnLoad()
    {
		// Handlers are attached only to the buttons that are assigned.
		if ( btn_reset )
		{
			btn_reset.onClick += ResetSkill;
		}
		
		if ( btn_upgrade )
		{
			btn_upgrade.onClick += UpgradeSkill;
		}
		
    }
    void OnDestroy()
    {
        btn_reset.onClick -= ResetSkill;
        btn_upgrade.onClick -= UpgradeSkill;
    }

    void UpgradeSkill(GameObject go)
    {
        if (m_skill != null)
        {
            m_skill.ApplySkillLvUp();
        }
    }

    void ResetSkill(GameObject go)
    {
        if (m_skill != null)
        {
            m_skill.ApplyResetSkill();
        }
    }
    /// <summary>
    /// Write-only; true sets the alpha of every widget under the upgrade button to 0.15, and false
    /// sets it back to 1.
    /// </summary>
    bool Gray
    {
        set
        {
            UIWidget[] widgets = btn_upgrade.gameObject.GetComponentsInChildren<UIWidget>();          
            
            foreach (var widget in widgets)
            {
                Color c = widget.color;
                c.a = value ? 0.15f : 1;
                widget.color = c;
            }
        }
    }
}
