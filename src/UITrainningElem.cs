/*
 * Shows one skill training slot, chosen by index, and keeps its icon, name, level, bonus and
 * level-up button in step with SkillManager.MySkill by polling every frame. Clicks send a level-up
 * request or open a tooltip. A hero training level-up event for the same index replays an effect,
 * which is hidden whenever the row is enabled.
 */
using UnityEngine;
using System;

public class UITrainningElem : MonoBehaviour 
{
	public UIEventListener btn_levelUp;
	public UIEventListener btn_Item;
	public UISprite	icon;
	public UILocalize	name;
	public UILabel	level;
	public UILabel lb_attr;
	public GameObject go_Effect;

	[NonSerialized,HideInInspector]
	private int m_index = -1;
	public	int	index
	{
		get { return m_index; }
		set
		{
			if (m_index != value)
			{
				m_index = value;
			}
		}
	}

	void Start () 
	{
		btn_Item.onClick += OnShowSkillTrainningInfro;
		btn_levelUp.onClick += OnLevelUp;
		icon.transform.localPosition = new Vector3(0, 0, -1);		
		Hero.onTrainningLevelUp += OnTrainningLevelUp;
		// Clearing the sprite name makes the first Update see a changed icon and request its
		// atlas.
		icon.spriteName = string.Empty;
	}

	void OnDestroy() 
	{
		Hero.onTrainningLevelUp -= OnTrainningLevelUp;
	}

	void OnTrainningLevelUp(int lvIndex)
	{
		if (lvIndex == index)
		{
			NGUITools.ResetGameObject(go_Effect);
		}
	}

	void OnLevelUp(GameObject go)
	{
		SkillManager.MySkill.SkillTrainingLvUp(index);
	}

	void OnShowSkillTrainningInfro(GameObject go)
	{
		ToolTipManager.instance.ShowTrainning(UICamera.currentTouch.pos, index);
	}

	void OnEnable () 
	{ 
		go_Effect.SetActive(false);
	} 

	void OnIconLoaded(UIAtlas atlas, string szName)
	{
		// The atlas is set before the sprite name, so the name is looked up in the loaded atlas.
		icon.atlas = atlas;
		icon.spriteName = szName;
	}

    void Update() 
	{
		if (index < 0) { return; } 

		string iconName = SkillManager.MySkill.GetSkillTrainingIcon(index);
		// Comparing first avoids an atlas lookup on every frame.
		if (iconName != icon.spriteName)
		{
			icon.spriteName = iconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
		}
			
		string szName = SkillManager.MySkill.GetSkillTrainingName(index);
		if (szName != name.key)
		{
			name.Key = szName;
		}
			
		string strLevel = "Lv." + SkillManager.MySkill.GetSkillTrainingLevel(index);
		if (strLevel != level.text)
		{
			level.text = strLevel;
		} 

		if (SkillManager.MySkill.IsCanTrain(index) != btn_levelUp.gameObject.activeSelf)
		{
			btn_levelUp.gameObject.SetActive( SkillManager.MySkill.IsCanTrain(index) );
		}

		int value = SkillManager.MySkill.GetSkillTrainingNum(index);
		// For example, a value of 12 becomes "+12".
		string szValue = "+"+value.ToString( );
		if (szValue != lb_attr.text)
		{
			lb_attr.text = szValue;
		}
    } 
}
