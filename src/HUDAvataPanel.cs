/*
 * Shows the hero's portrait, level and the experience, HP and MP bars. Refresh sets everything at
 * Start and on every enable. While enabled, a handler on Hero.onAttrDataChanged updates only the
 * one widget whose attribute changed.
 */
using UnityEngine;

public class HUDAvataPanel : MonoBehaviour {

	public UISprite mRoleIcon;
	public UISlider mExpBar;
	public UISlider mHP;
	public UISlider mMP;
	public TextMesh mTxtLevel;
	
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	void Refresh()
	{
		//经验条处理
		if (Hero.MyHero.GetUpLevelExp() == 0)
		{
			mExpBar.sliderValue = 0;
			
		}else{
			mExpBar.sliderValue = (float)Hero.MyHero.Exp/(float)Hero.MyHero.GetUpLevelExp();	
		}
		
		//血条处理
		int hp = Hero.MyHero.HP;
		int maxHP = Hero.MyHero.MaxHP;
		// With a zero maximum the bar keeps its previous value; the MP bar follows the same rule.
		if (maxHP != 0)	{
			mHP.sliderValue = (float)hp/(float)maxHP;
		}
		//蓝条处理
		int mp = Hero.MyHero.MP;
		int maxMP = Hero.MyHero.MaxMP;
		
		if (maxMP != 0)
		{
			mMP.sliderValue = (float)mp/(float)maxMP;	
		}
		
		mTxtLevel.text = Hero.MyHero.Level.ToString();

		RefreshRoleIcon();
	}
	
	/// <summary>
	/// Handles one attribute per event and leaves the other widgets as they are.
	/// </summary>
	void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
	{
		switch (type)
		{
			case Hero.E_ATTR_DATA.EXP:
			mExpBar.sliderValue = (float)Hero.MyHero.Exp/(float)Hero.MyHero.GetUpLevelExp();	
			break;
			
			case Hero.E_ATTR_DATA.HP:
			mHP.sliderValue = (float)Hero.MyHero.HP/(float)Hero.MyHero.MaxHP;
			break;
			
			case Hero.E_ATTR_DATA.MP:
			mMP.sliderValue = (float)Hero.MyHero.MP/(float)Hero.MyHero.MaxMP;	
			break;
			
			case Hero.E_ATTR_DATA.LEVEL:
			mTxtLevel.text = Hero.MyHero.Level.ToString();
			break;
		}
	}
	
	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled panel gets no updates and is
		// refreshed fully when it comes back.
		Hero.onAttrDataChanged += OnHeroAttrChanged;
		
		//强制刷新界面信息
		Refresh();
	}
	
	void OnDisable()
	{
		Hero.onAttrDataChanged -= OnHeroAttrChanged;

	}
	void RefreshRoleIcon()
	{
		string spriteName = string.Empty;
		
		// A role type outside 1 to 4 leaves the base name empty, so the sprite becomes just
		// "_girl" or "_boy".
		switch (Hero.MyHero.RoleType)
		{
			case 1:
			spriteName = "warrior";
			break;
			case 2:
			spriteName = "mage";
			break;
			case 3:
			spriteName = "ranger";
			break;
			case 4:
			spriteName = "monk";
			break;
		}
		
		// Only sex 1 picks the girl icon, and any other value picks the boy icon. Role 2 with sex
		// 1 gives "mage_girl".
		if (Hero.MyHero.Sex == 1)
		{
			spriteName += "_girl";
		}else{
			spriteName += "_boy";
		}
		
		mRoleIcon.spriteName = spriteName;
	}
}
