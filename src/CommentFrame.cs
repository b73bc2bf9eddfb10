/*
 * Rating prompt: rating now calls DoPraise, while "later" and close both hide all UI. The gift
 * button claims the reward only when ExchangeManager reports it can be got. The button's text and
 * graying follow the same gift status, refreshed on activation and whenever onRefreshPraiseUI
 * fires. The item button opens the bag-content frame listing the gift's items.
 */
using UnityEngine;

public class CommentFrame : IFrame {
	public UIEventListener etl_CommentNow;
	public UIEventListener etl_CommentLater;
	public UIEventListener etl_CloseWindow;
	public UIEventListener etl_ObtainGift;
	public UILocalize loc_ObtainGift;
	public UIEventListener m_item;

	void Start () {
		etl_CommentNow.onClick += CommentNow;
        etl_CommentLater.onClick += CommentLater;
        etl_CloseWindow.onClick += CloseWindow;
        etl_ObtainGift.onClick += ObtainGift;
		m_item.onClick += OnItemClick;
		ExchangeManager.MyExchangeManager.onRefreshPraiseUI += UpdateObtainBtnStat;
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active) {
			UpdateObtainBtnStat();     
		}
	}
	
	private void CommentNow(GameObject go)
	{
		ExchangeManager.MyExchangeManager.DoPraise();
	}
	
	private void CommentLater(GameObject go)
	{
		CommonUIManager.Instance.HideAll(false);
	}
	
	private void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideAll (false);
	}
	
	private void ObtainGift(GameObject go)
	{
	    // Only the CanGet state sends a request; None and Got do nothing, matching the grayed
	    // button.
	    GiftStatus stat = ExchangeManager.MyExchangeManager.m_PraiseGift;
		switch (stat)
		{
		    case GiftStatus.Gift_None:
		        break;
		    case GiftStatus.Gift_Got:
		        break;
		    case GiftStatus.Gift_CanGet:
		        ExchangeManager.MyExchangeManager.ApplyGetPraiseGift();
		        break;
		}
	}
	
	private void UpdateObtainBtnStat()
	{
		GiftStatus stat = ExchangeManager.MyExchangeManager.m_PraiseGift;
		switch (stat)
		{
		    case GiftStatus.Gift_None:
				loc_ObtainGift.Key = "Obtain";
				// Grays the label's parent object, the whole button; only CanGet leaves it
				// ungrayed.
				NGUITools.GrayGameObject(loc_ObtainGift.gameObject.transform.parent.gameObject, true);
		        break;
		    case GiftStatus.Gift_Got:
				loc_ObtainGift.Key = "Obtained";
				NGUITools.GrayGameObject(loc_ObtainGift.gameObject.transform.parent.gameObject, true);
		        break;
		    case GiftStatus.Gift_CanGet:
				loc_ObtainGift.Key = "Obtain";
				NGUITools.GrayGameObject(loc_ObtainGift.gameObject.transform.parent.gameObject, false);
		        break;
		}
	}
	
	private void OnDestroy()
	{
		ExchangeManager.MyExchangeManager.onRefreshPraiseUI -= UpdateObtainBtnStat;
	}

	private void OnItemClick(GameObject go)
	{
		CommonUIManager.Instance.ShowUI (ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag);
	}
	
	private void OnShowBag()
	{
		// The gift id is coefficient 3 of the praise define, truncated to int.
		int id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 3);
		System.Collections.Generic.List<InvGameItem> list = GiftManager.MyGiftManager.GetItems(id);
		BagContentFrame bag = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
		// Fills the bag frame with the gift's item list.
		bag.Set(list, null, 0, new object[0]);
	}}
