/*
 * VIP status panel showing the level, progress toward the next level, daily gift availability and
 * twelve VIP slots. Activation only sets bRefresh. The next Update rebuilds the panel and then, in
 * the same pass, resizes the slots and repositions the grid. A daily gift refresh event from
 * VIPManager calls Refresh directly, leaving the resize to the following Update.
 */
using UnityEngine;

public class VIPFrame:IFrame {

	public UILabel myVip;
	public UISlider2 sd_exp;
	public UILocalize loc_Tip;
	
	public UIDyGridPannel dyPanel;
	
	public UIEventListener btn_DayObtian;
	public UIEventListener btn_Gift;
	
	private bool m_resize = false;//重定义大小
	private bool bRefresh;

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(bActive)
		{
			bRefresh = true;
		}
	}
	public override void OnLoad ()
	{
		base.OnLoad ();
		VIPManager.MyVIPManager.onRefreshDailyGift += Refresh;
		btn_DayObtian.onClick += delegate(GameObject go) {
			VIPManager.MyVIPManager.ApplyDailyGift();
		};
		btn_Gift.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_VIP_GIFT_FRAME);
		};
	}


	/// <summary>
	/// Multiplier from platformmoney for the current publish channel, defaulting to 10 when the
	/// channel has no entry.
	/// </summary>
	int ExchangeRate()
	{
		int m_Publish = (int)Game.Instance.m_Publish;
		if(platformmoney.dic.ContainsKey(m_Publish))
		{
			return platformmoney.dic[m_Publish].MoneyX;
		}else
			return 10;
	}
	void  OnDestroy ()
	{
		VIPManager.MyVIPManager.onRefreshDailyGift -= Refresh;
	}
	void Refresh ()
	{
		if(VIPManager.MyVIPManager.VIPLevel >0){
			myVip.text = "VIP."+VIPManager.MyVIPManager.VIPLevel.ToString();
		}
		else{
			myVip.text =  Localization.instance.Get("NormalPlayer");   
		}

		UIWidget[] widgets = btn_DayObtian.gameObject.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget widget in widgets)
		{
			Color cl = widget.color;
			// Only the alpha of the button's widgets changes, to 1 when the daily gift can be
			// collected and 0.15 otherwise.
			cl.a = (VIPManager.MyVIPManager.m_bIsCanGetDailyGift ? 1f : 0.15f);
			widget.color = cl;
		}
		if(VIPManager.MyVIPManager.VIPLevel <12){
			// The amount shown is (next requirement - current exp) * rate, e.g. (100 - 40) * 10 =
			// 600, alongside the next level. At level 12 and above, the tip key is cleared
			// instead.
			loc_Tip.RepacleText = new string[]{((VIPManager.MyVIPManager.GetVipNeedChargeNext()-VIPManager.MyVIPManager.m_nVIPEXP)*ExchangeRate()).ToString()  , (VIPManager.MyVIPManager.VIPLevel+1).ToString()};
			loc_Tip.Key = "VIPNextTip";

			sd_exp.Set(VIPManager.MyVIPManager.m_nVIPEXP,VIPManager.MyVIPManager.GetVipNeedCharge());
		}else{
			loc_Tip.Key = string.Empty;
			sd_exp.Set(VIPManager.MyVIPManager.m_nVIPEXP,VIPManager.MyVIPManager.GetVipNeedCharge());
		}
		dyPanel.Create(12);
		for ( int i = 0; i < dyPanel.Childs.Count; i++ )
		{
			UIVIPSlot slot = dyPanel.Childs[ i ].GetComponent<UIVIPSlot>();
			slot.Slot = i + 1;
		}
		m_resize = true;
	}

	void Update ()
	{
		if(bRefresh){
			Refresh();
			bRefresh = false;
		}
		//刷新Slot大小
		if(m_resize){
			m_resize = false;
			foreach(GameObject go in dyPanel.Childs)
			{
				UIVIPSlot slot = go.GetComponent<UIVIPSlot>();
				slot.ReSize();
			}
			dyPanel.root.GetComponent<UITableCol>().Reposition();
			dyPanel.ResetPosition();
		}
	}
}
