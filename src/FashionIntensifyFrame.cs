/*
 * Fashion enhancement screen with three buttons: one upgrades the chosen item, one opens the mall,
 * and one has an empty handler. The static itemToIntensify is shared with other code and is set on
 * activation when the first fashion equipment is an equipped head item. An upgrade request is sent
 * only when that item is set. Start subscribes PlayFx to ItemUpgradeManager's success event, and
 * OnDestroy removes it.
 */
using UnityEngine;


public class FashionIntensifyFrame : IFrame {
	
	public UIEventListener	btn_Plus;
	public	UIEventListener	btn_Intensify;
	public	UIEventListener	btn_FashionStore;
	
	public GameObject		go_Fx;
	
	public static InvGameItem itemToIntensify;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		go_Fx.SetActive(false);
		
		btn_Plus.onClick += delegate(GameObject go) {
		};
			
		btn_Intensify.onClick += delegate(GameObject go) {
			if(null == itemToIntensify)
				return ;
				
			ItemUpgradeManager.MyItemUpgradeManager.UpgradeItem(itemToIntensify);
		};
		
		btn_FashionStore.onClick += delegate(GameObject go) {
			// OnMallFrame runs after the mall frame is shown and passes it parameter 1.
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MALL_FRAME, OnMallFrame, false);
		};
		
		
		ItemUpgradeManager.MyItemUpgradeManager.onUpgradeSuccess += PlayFx;
		
	}
	
	private void OnMallFrame()
	{
		IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MALL_FRAME);
		frame.SetParam(1);
	}
	
	void OnDestroy()
	{
		ItemUpgradeManager.MyItemUpgradeManager.onUpgradeSuccess -= PlayFx;
	}
	
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		
		go_Fx.SetActive(false);
		
		FashionIntensifyFrame	frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FASHION_INTENSIFY_FRAME) as FashionIntensifyFrame;
		// The frame is fetched again by ID and must be active. The item at index 0 of
		// FashionEquipments is chosen only when its slot is Head and it is equipped.
		if(null != frame && frame.bActive && null != Hero.MyHero.myRoleData.FashionEquipments[0])
		{
			ItemBase.Slot	slot = Hero.MyHero.myRoleData.FashionEquipments[0].baseItem.slot;
			if( slot == ItemBase.Slot.Head && Hero.MyHero.myRoleData.FashionEquipments[0].m_bEquipped)
				itemToIntensify = Hero.MyHero.myRoleData.FashionEquipments[0];
		}
	}
	
	private void PlayFx( )
	{
	}
	
}
