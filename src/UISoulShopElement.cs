/*
 * Shows one soul-stone exchange entry. SpName sets the icon's sprite name and looks up its atlas
 * through a callback. Each frame, Update compares the hero's level and splinters with LvNeed and
 * SplinterNeed, and fades the button's first child sprite to alpha 0.1 when either falls short.
 * Clicking the button asks SoulManager to convert this entry's ID.
 */
using UnityEngine;

public class UISoulShopElement : MonoBehaviour
{
	public UILocalize name;
	public UILabel attribute;
	public UILabel require;
	public UILocalize loc_lv;
	public UIEventListener btn_exchange;
	public UISprite sp_icon;
	protected int id;

	protected int lvNeed;

	protected int splinterNeed;

	bool gray = false;
	
	public int LvNeed
	{
		get
		{
			return lvNeed;
		}
		set
		{
			lvNeed = value;
		}
	}

	public int SplinterNeed
	{
		get
		{
			return splinterNeed;
		}
		set
		{
			splinterNeed = value;
		}
	}

	void Start()
	{
		if(btn_exchange != null)
		{
			btn_exchange.onClick += OnExchange;
		}
	}

	public int ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string SpName
	{
		set
		{
			if(sp_icon.spriteName != value)
			{
				sp_icon.spriteName = value;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(value, OnIconLoaded);
			}
		}
	}

	void OnIconLoaded(UIAtlas atalas, string spName)
	{
		sp_icon.atlas = atalas;
		sp_icon.spriteName = spName;
	}

	void Update()
	{
		int heroLevel = Hero.MyHero.Level;
		int heroSplinter = SoulManager.MySoulManager.m_Splinter;

		bool isGray = true;

		if((heroLevel >= LvNeed) && (heroSplinter >= splinterNeed))
		{
			isGray = false;
		}

		// Alpha is written only when the state flips. Because gray starts false, an entry whose
		// needs are met from the first frame never touches the sprite.
		if(isGray != gray)
		{
			gray = isGray;

			UISprite sp = (UISprite)btn_exchange.gameObject.GetComponentInChildren<UISprite>();

			float alpha = gray ? 0.1f : 1.0f;

			Color c = sp.color;
			c.a = alpha;
			sp.color = c;
		}
	}

	void OnExchange(GameObject go)
	{
		SoulManager.MySoulManager.ConvertSoulStone(id);
	}
}
