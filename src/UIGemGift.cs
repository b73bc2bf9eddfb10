/*
 * Drives a gift button from GiftManager's gem-gift status. Update shows the effect object when the
 * gift can be claimed and hides it when there is none; a click either shows a localized
 * description tooltip or, when claimable, invokes onShaLou(true) and sends a reward request if the
 * network is up.
 */
using UnityEngine;
/// <summary>
/// 宝石大礼包。显示。
/// </summary>
public class UIGemGift : MonoBehaviour {

    public GameObject go_Fx;
	// Use this for initialization
	void Start () {
	
	}

    void OnDestroy()
    {
    }
	
    void OnClick()
    { 

        GiftStatus nstatus =  GiftManager.MyGiftManager.nGemGiftGet;
        // Statuses other than these two make the click do nothing.
        switch (nstatus)
        {
            case GiftStatus.Gift_None:
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get("GemGiftDesc"));
                break;
            case GiftStatus.Gift_CanGet:
                if (GlobalTools.Instance.onShaLou != null) {
                    GlobalTools.Instance.onShaLou(true);
                }
                if (Game.Instance.NetWorkOk()) {
                    NetLogic.Instance.GetDynamicAcitveReward(1000, 0);
                }
                break;
        }
        
       
    
    }
    void Update() {
        GiftStatus nstatus = GiftManager.MyGiftManager.nGemGiftGet;
        switch (nstatus)
        {
            case GiftStatus.Gift_None:
                go_Fx.SetActive(false);
                break;
            case GiftStatus.Gift_CanGet:
                go_Fx.SetActive(true);
                break;
        }

    }

}
