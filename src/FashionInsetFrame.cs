/*
 * Lets the player choose a fashion equipment slot and shows one gem socket widget for each socket
 * of the item in it. ShowInsert and OnSlotChange both read selectSlot.ObservedItem and pass its
 * socket count to ShowInserNum, which turns widgets on or off. OnSlotChange runs when the slot
 * raises OnSlotChange and when SocketGemManager reports a gem change. Opening the frame rebuilds
 * the dummy and resets the selection to no slot. ShowEffect reuses one hidden effect instance made
 * in Start.
 */
using UnityEngine;



public class FashionInsetFrame : IFrame  {
	
	public UIEquipmentSlot 	selectSlot;
	public UIDimandSlot[]	dimands;
	public GameObject		FxGo ;
	private GameObject		fxInstance;
	public InGameDummy 		dummy;
	
	public UILocalize		loc_Des;
	// Use this for initialization
	protected override void Start () {
		// All gem widgets are hidden before any slot is chosen.
		ShowInserNum(0,null);
		selectSlot.OnSlotChange += OnSlotChange;
		SocketGemManager.MySocketGemManager.onChangeEqGems += OnSlotChange;
		UIEquipmentSlot[]	slots = GetComponentsInChildren<UIEquipmentSlot>();
		foreach (UIEquipmentSlot slot in slots){
			slot.equipFrame = this;
		}
		fxInstance = NGUITools.CreateGameObject(FxGo,transform);
		
		fxInstance.SetActive(false);
		
		base.Start();
	}
	
	void OnDestroy()
	{
		SocketGemManager.MySocketGemManager.onChangeEqGems -= OnSlotChange;
	}
	
	public override void ShowEffect (Vector3 pos)
	{
		AutoHide	hideScript = fxInstance.GetComponent<AutoHide>();
		if(null==hideScript)
		{
			hideScript = fxInstance.AddComponent<AutoHide>();
		}
		
		hideScript.Reset();
		fxInstance.transform.localScale = Vector3.one;
		fxInstance.transform.position = pos;
		Vector3  effectPos = fxInstance.transform.localPosition;
		// Here the local z is -40, so this effect sits at a different depth from other frames'
		// effects.
		effectPos.z = -40;
		fxInstance.transform.localPosition = effectPos;
		NGUITools.ReSetGo(fxInstance);
	}
	
	private void ShowInserNum(int num,InvGameItem equip)
	{
		// The first num widgets are shown and bound to socket i of equip, and the rest are hidden.
		// For example, m_SocketNum 2 with four widgets shows widgets 0 and 1 and hides 2 and 3. A
		// null equip hides every widget.
		for (int i=0;i<dimands.Length;i++ )
		{
			if(i < num && equip != null)
			{
				dimands[i].gameObject.SetActive(true);
				dimands[i].insertItem = equip.mSocket[i];
				dimands[i].equip = equip;
				dimands[i].slot = i;
			}
			else
			{
				dimands[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void ShowInsert(ItemBase.Slot slot)
	{
		// The slot must be assigned before ObservedItem is read, because the item comes from the
		// slot.
		selectSlot.slot = slot;
		
		InvGameItem	item = selectSlot.ObservedItem;
		
		// With Slot.None the slot icon is hidden and the description label is shown in its place.
		if(slot == ItemBase.Slot.None)
		{
			selectSlot.gameObject.SetActive(false);
			loc_Des.gameObject.SetActive(true);
		}
		else
		{
			selectSlot.gameObject.SetActive(true);
			loc_Des.gameObject.SetActive(false);
		}
		
		if(null == item)
		{
			ShowInserNum(0,null);
		}
		else
		{
			ShowInserNum(item.m_SocketNum,item);
		}
	}
	
	public void OnSlotChange()
	{
		InvGameItem	item = selectSlot.ObservedItem;
		if(null == item)
		{
			ShowInserNum(0,null);
		}
		else
		{
			ShowInserNum(item.m_SocketNum,item);
		}
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		
		if(active)
		{
			if(null != dummy)
			{
				dummy.ClearData();
				dummy.SetRoleData(Hero.MyHero.RoleType,Hero.MyHero.Sex,Hero.MyHero.DressingModels,Hero.MyHero.WeaponID,Hero.MyHero.WingModelID);
				// The selection is reset only when a dummy is assigned, because it sits inside the
				// null check.
				ShowInsert(ItemBase.Slot.None);
			}
		}
	}
}
