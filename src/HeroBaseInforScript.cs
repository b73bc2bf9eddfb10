/*
 * Keeps the hero's HP and MP bars, their "current/max" texts, level and portrait in step with
 * Hero.MyHero. UpdateAttr is the single refresh path. It runs on Start, on each scene entry, on
 * Hero's attribute-data event and on the attribute callback of the hero's AttrData. The last two
 * are hooked in Update once AttrData exists, guarded by bDelegateSet. All three hooks are removed
 * in OnDestroy.
 */
using UnityEngine;

public class HeroBaseInforScript : MonoBehaviour
{
    public UISlider hpSlider;
    public UISlider mpSlider;
    public UILabel levelText;
	public UILabel hpText;
    public UILabel mpText;
    public UISprite icon;

	public bool bDelegateSet;

    void Start ()
    {        
        // These defaults stay on screen until role data exists, because UpdateAttr returns early
        // without it.
        hpSlider.sliderValue = 1.0f;
        mpSlider.sliderValue = 1.0f;
        levelText.text = "0";
        hpText.text = "0/0";
        mpText.text = "0/0";

        UpdateAttr();
        GameSceneManager.onEnterScene += OnEnterScene;

       
    }

    void OnDestroy()
    {
        GameSceneManager.onEnterScene -= OnEnterScene;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        if (Hero.MyHero != null && Hero.MyHero.AttrData != null)
            Hero.MyHero.AttrData.onAttrCallback -= OnAttrChanged;
    }

    void OnEnterScene()
    {
        UpdateAttr();
    }

    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {	
		UpdateAttr();
	}

	void UpdateAttr()
	{
		if(Hero.MyHero.myRoleData == null)
		{
			return ;
		}

		
		// The bar fill is the HP fraction; for example, 350 of 500 gives 0.7. With MaxHP at 0, the
		// float division gives NaN or infinity instead of throwing.
		float preHp = (float)Hero.MyHero.HP / (float)Hero.MyHero.MaxHP;
		if(preHp != hpSlider.sliderValue)
		{
			hpSlider.sliderValue = preHp;
		}

        
		float preMp = (float)Hero.MyHero.MP / (float)Hero.MyHero.MaxMP;
		if(preMp != mpSlider.sliderValue)
		{
			mpSlider.sliderValue = preMp;
		}

        string preLevel = Hero.MyHero.Level.ToString();
        if (levelText.text != preLevel)
        {
            levelText.text = preLevel;
        }
        string pre = Hero.MyHero.HP.ToString() + "/" + Hero.MyHero.MaxHP.ToString();
        if (hpText.text != pre)
        {
            hpText.text = pre;
        }


        string preMpText = Hero.MyHero.MP.ToString() + "/" + Hero.MyHero.MaxMP.ToString();
        if (mpText.text != preMpText)
        {
            mpText.text = preMpText;
        }

        if (icon.spriteName != Hero.MyHero.IconName)
        {
            icon.spriteName = Hero.MyHero.IconName;


			// The sprite name is set first, and OnIconLoaded sets the atlas once it is found.
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnIconLoaded);
        }
    
	}
    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

	int OnAttrChanged(ItemAddAttr ri)
	{
		UpdateAttr();
		// Returns 0 to fit the callback signature.
		return 0;
	}

	void Update()
	{
		// Hooking waits until AttrData exists, because the callback lives on it; bDelegateSet
		// makes this happen only once.
		if(!bDelegateSet && Hero.MyHero.AttrData != null)
		{
			// Removing before adding keeps a handler from being attached twice.
			Hero.onAttrDataChanged -= OnAttrDataChanged;
			Hero.MyHero.AttrData.onAttrCallback -= OnAttrChanged;

			Hero.onAttrDataChanged += OnAttrDataChanged;
			Hero.MyHero.AttrData.onAttrCallback += OnAttrChanged;

			bDelegateSet = true;
		}
	}
	
}
