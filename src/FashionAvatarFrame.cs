/*
 * Shows the player's fashion outfit on a dummy model, with the player's name and a checkbox that
 * turns fashion display on or off. Start gives each child equipment slot this frame as its
 * equipFrame and builds one hidden effect object, which ShowEffect then reuses. The dummy is
 * rebuilt from Hero data when the frame opens, when FashionManager raises onRefreshDummy, and when
 * the checkbox changes. Start subscribes to that event and OnDestroy unsubscribes.
 */
using UnityEngine;

public class FashionAvatarFrame : IFrame
{
	public  UILabel	name_label;
	
	public  InvEquipment	equip;
	
	public 	GameObject	FxGo;
	private  GameObject	fxInstance;
	
	public  InGameDummy	dummy;
	
	public	UICheckbox				cb_ShowFashion;
	
	// Use this for initialization
	protected override void Start ()
	{
		UIEquipmentSlot[]	slots = GetComponentsInChildren<UIEquipmentSlot>();
		foreach (UIEquipmentSlot slot in slots){
			slot.equipFrame = this;
		}
		
		// The effect object is created once here and kept hidden; ShowEffect moves and restarts
		// this same instance rather than making a new one.
		fxInstance = NGUITools.CreateGameObject(FxGo,transform);
		
		fxInstance.SetActive(false);
		
		base.Start();
		
		FashionManager.MyFashionManager.onRefreshDummy += RefreshPlayer;
		
		// The checkbox starts from the shared FashionManager flag, so it keeps the last choice
		// between openings.
		cb_ShowFashion.isChecked = FashionManager.m_bShowFashion;
	}
	
	void OnDestroy()
	{
		FashionManager.MyFashionManager.onRefreshDummy -= RefreshPlayer;
	}
	
	public override void ShowEffect (Vector3 pos)
	{
		// AutoHide is added on first use and reset on every call, so repeated effects restart the
		// same component.
		AutoHide	hideScript = fxInstance.GetComponent<AutoHide>();
		if(null==hideScript)
		{
			hideScript = fxInstance.AddComponent<AutoHide>();
		}
		
		hideScript.Reset();
		fxInstance.transform.localScale = Vector3.one;
		// The world position is set first, then only the local z is replaced with -500, so x and y
		// still follow pos.
		fxInstance.transform.position = pos;
		Vector3  effectPos = fxInstance.transform.localPosition;
		effectPos.z = -500;
		fxInstance.transform.localPosition = effectPos;
		NGUITools.ReSetGo(fxInstance);
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		
		if(active)
		{
			// The label is written only when the role name differs from the current text.
			if(null != Hero.MyHero.myRoleData && name_label.text != Hero.MyHero.myRoleData.RoleName )
			{
				name_label.text = Hero.MyHero.myRoleData.RoleName;
			}
			
			CommonUIManager.Instance.HideTop();
			
			if(null != dummy)
			{
				dummy.ClearData();
				dummy.SetRoleData(Hero.MyHero.RoleType,Hero.MyHero.Sex,Hero.MyHero.DressingModels,Hero.MyHero.WeaponID,Hero.MyHero.WingModelID);
			}
		}
	}
	
	private void RefreshPlayer()
	{
		if(null != dummy)
		{
			dummy.ClearData();
			dummy.SetRoleData(Hero.MyHero.RoleType,Hero.MyHero.Sex,Hero.MyHero.DressingModels,Hero.MyHero.WeaponID,Hero.MyHero.WingModelID);
		}
	}
	
	private void OnCheckBoxChange()
	{
		// Both branches write the same value to m_bShowFashion and ShowFashionState before
		// rebuilding the dummy, so the two flags stay equal.
		if(cb_ShowFashion.isChecked)
		{
			FashionManager.m_bShowFashion = true;
			FashionManager.ShowFashionState = true;
			RefreshPlayer();
		}
		else
		{
			FashionManager.m_bShowFashion = false;
			FashionManager.ShowFashionState = false;
			RefreshPlayer();
		}
	}
	
}
