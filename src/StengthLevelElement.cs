/*
 * Shows one soul slot's strengthening row. Update rewrites the localized name and level texts from
 * hero data each frame and switches the full marker. A checked OnActivate shows this slot in the
 * detail frame.
 */
using UnityEngine;

public class StengthLevelElement : MonoBehaviour
{

	public UILocalize name;
	public UILocalize level;
	public SoulSlot slot;

	public UISprite sp_full;
	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// 点击，激活详细界面
	/// </summary>
	/// <param name="bCheck"></param>
	void OnActivate(bool bCheck)
	{		
		StrengthLevelDetialFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
		if(null != frame)
		{
			if(bCheck)
			{
				frame.ShowSlot(slot);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(Hero.MyHero == null)
			return;
		// The slot, cast to int, indexes both SoulUpdate.dic and mSoulUpdate, and only the first
		// SoulEffect value is shown.
		name.RepacleText = new string[] { Localization.instance.Get(SoulUpdate.dic[(int)slot].PartName), 
										Hero.MyHero.myRoleData.SoulEffect(slot)[0].ToString()};
		name.Key = "StengLvNameAttr";
		level.RepacleText = new string[] { Hero.MyHero.myRoleData.mSoulUpdate[(int)slot].ToString() };
        level.Key = "InsertLV";

		bool bCanUpdate = Hero.MyHero.myRoleData.IsCanUpdateSoulEQ(slot);
		// sp_full is written only when its state would change, and it is visible exactly when the
		// slot cannot be updated.
		if(sp_full.enabled == bCanUpdate)
		{
			sp_full.enabled = !bCanUpdate;
		}
	}
}
