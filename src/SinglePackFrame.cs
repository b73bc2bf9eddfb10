/*
 * Shows one activity's single gift pack, always reading gift index 0 of the activity that
 * ActivityManager has selected. When the frame becomes active it stores that activity in m_ac and
 * calls OnRefreshUI, which sets the title, the go and claim buttons, the progress text, the icon
 * and the item slots. Start wires the button callbacks and subscribes OnRefreshUI to the manager's
 * refresh event, and OnDestroy removes that subscription. The claim button's click handler is
 * replaced on each refresh, so only a claimable gift reaches ApplyGetGift.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class SinglePackFrame : IFrame
{
    public UIEventListener btn_close;
    public UIEventListener btn_Get;
    public UIEventListener btn_Go;
    public UIEventListener btn_Help;

    public UIBagContentSlot[] slots;
    public UILabel lb_GiftTitle;
    public UILabel lb_BtnTitle;
    public SingleActivity m_ac;
    public UISprite sp_btn;
    public UILocalize loc_btn;
    public UISprite sp_icon;
    public UILabel lb_change;
	protected override void OnActive(bool active)
	{
		base.OnActive (active);
		if(active)
		{
			// With no selected activity, m_ac keeps whatever it held before and nothing is
			// redrawn.
			if(ActivityManager.MyActivityManager.m_SelectAc == null)
			{
				return;
			}
			m_ac = ActivityManager.MyActivityManager.m_SelectAc;
			OnRefreshUI(m_ac.m_nID);
		}
	}
    void Start()
    {

        btn_Go.onClick = OnBuyBtn;
        ActivityManager.MyActivityManager.onRefreshUI += this.OnRefreshUI;
        // Closing asks the manager for activity info again and, if a handler is registered, calls
        // onShaLou with true.
        btn_close.onClick += (obj) =>
        {
            ActivityManager.MyActivityManager.ApplyActivitiesInfo();
            if (null != GlobalTools.Instance.onShaLou)
                GlobalTools.Instance.onShaLou(true);
        };
        btn_Help.onClick += (obj) =>
        {
            if (ActivityManager.MyActivityManager.m_SelectAc != null)
            {
                // OnCallBack is passed to ShowUI; it fills the rule frame with the selected
                // activity's description.
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, OnCallBack, false);
            }
        };
    }
    void OnObtain(GameObject go)
    {
		m_ac.ApplyGetGift(0);
    }

    void OnCallBack()
    {
        ActivityRuleFrame arf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame;
        if (null != arf)
        {
            arf.mKey = ActivityManager.MyActivityManager.m_SelectAc.GetDesc();
            arf.SetFrame();
        }
    }
    void OnDestroy()
    {
        ActivityManager.MyActivityManager.onRefreshUI -= this.OnRefreshUI;
    }
	
    public void OnRefreshUI(int id)
    {
		lb_GiftTitle.text = Localization.Localize(m_ac.GetGiftDesc(0));
		// An OpenUI value of -1 hides the go button; any other value shows it with the activity's
		// button text.
		if(m_ac.OpenUI != -1)
		{

			btn_Go.gameObject.SetActive(true);
			lb_BtnTitle.text = Localization.Localize(m_ac.ActivityButtonStr);
		}else
		{
			btn_Go.gameObject.SetActive(false);
		}
		int needMoney;
		GiftStatus status = m_ac.m_GetGift[0];
		// Gift_None and Gift_Got both dim the claim button and drop its click handler; only
		// Gift_CanGet makes it opaque and wires OnObtain.
		switch (status)
        {
            case GiftStatus.Gift_None :
                loc_btn.Key = "Obtain";
                sp_btn.enabled = true;
                this.Gray = true;
                btn_Get.onClick = null;
                break;
            case GiftStatus.Gift_Got :
                sp_btn.enabled = true;
                loc_btn.Key = "Obtained";
                this.Gray = true;
                btn_Get.onClick = null;
                break;
            case GiftStatus.Gift_CanGet :
                 sp_btn.enabled = true;
                 loc_btn.Key = "Obtain";
                 this.Gray = false;
                 btn_Get.onClick = OnObtain;
                 break;
        }
        if (!string.IsNullOrEmpty(m_ac.ActivityStr()))
        {
            lb_change.gameObject.SetActive(true);
            // The text is ActivityStr, a colon, then m_TempValue[0]; for example "Kills" and 3
            // give "Kills:3".
            lb_change.text = m_ac.ActivityStr() + ":" + m_ac.m_TempValue[0];
        }
        else {
            lb_change.gameObject.SetActive(false);
        }	
		string iconname = m_ac.GetGiftIcon(0);
		// The atlas lookup runs only when the sprite name changes; OnIconLoaded then assigns the
		// found atlas and sets the name again.
		if(sp_icon.spriteName != iconname)
		{
			sp_icon.spriteName = iconname;
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconname,OnIconLoaded);
		}
		// needMoney is filled by GetGiftItem and passed to MakeItemExattr for every item that gets
		// shown.
		List<InvGameItem> item = m_ac.GetGiftItem(0, out needMoney);
		int i;
		for(i = 0;i < item.Count; ++i)
		{
			// Items past the slot count are skipped; with 5 items and 3 slots, only the first
			// three appear.
			if( i < slots.Length)
			{
				GlobalTools.MakeItemExattr(item[i], needMoney);
				item[i].ItemSocketGenerate_ForShow();
				slots[i].contentItem = item[i];
			}
		}
		// i stops at item.Count, so with 2 items and 4 slots, slots 2 and 3 are emptied; with more
		// items than slots, this loop clears nothing.
		for(int j = i; j < slots.Length; ++j)
		{
			slots[j].contentItem = null;
		}
    }
	void OnIconLoaded(UIAtlas atlas,string spriteName)
	{	sp_icon.atlas = atlas;
		sp_icon.spriteName = spriteName;
	}
    /// <summary>
    /// Write-only: true sets alpha 0.15 on every UIWidget in btn_Get and its children, and false
    /// restores alpha 1.
    /// </summary>
    private bool Gray 
    { 
        set
        {
            var ws = btn_Get.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (var w in ws)
            {
                var color = w.color;
                color.a = value ? 0.15f : 1f;
                w.color = color;
            }
        }
    }

    /// <summary>
    /// Applies the same alpha rule as Gray to any given object.
    /// </summary>
    private void GrayGo(GameObject go, bool isgray)
    {
        var ws = go.GetComponentsInChildren<UIWidget>();
        foreach (var w in ws)
        {
            var color = w.color;
            color.a = isgray ? 0.15f : 1f;
            w.color = color;
        }
    }

    /// <summary>
    /// Month-card activities send a purchase request; others hand the click to the activity.
    /// Nothing happens while m_ac is null.
    /// </summary>
    void OnBuyBtn(GameObject go)
    {
        if (m_ac != null)
        {
            if (m_ac.IsBuyMonthCard)
            {
                m_ac.ApplyBuyMonthActivity();
            }
            else
            {
                m_ac.ActivityButtonClick();
            }
        }
    }
} 
