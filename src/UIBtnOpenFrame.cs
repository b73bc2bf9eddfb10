/*
 * Opens the frame set in m_OpenFrame when clicked, or hides it if it is already showing, so the
 * button toggles the frame. Most frames are shown through CommonUIManager, and a non-negative
 * checkNum is then written to Recheck. The payment frame on SELTENOR_ANDROID, VIETNAM_ANDROID and
 * VIETNAM_IOS connects the platform account with the payfor status instead. Several other frames
 * call onShaLou(true) and ask their manager to open them, without calling ShowUI here. GoBackFrame
 * runs the same steps for a frame id passed in.
 */
using UnityEngine;

public class UIBtnOpenFrame : MonoBehaviour {
	public ID_FRAME m_OpenFrame;
    public GameObject go_Fx = null;
    public GameObject go_ClickAppear = null;
    /// <summary>
    /// Static reference to the most recently awakened instance; each Awake overwrites it.
    /// </summary>
    public static UIBtnOpenFrame Instance = null;

    /// <summary>
    /// A value below zero leaves Recheck unchanged.
    /// </summary>
    public int checkNum = -1;

	void Awake(){
		Instance = this;
	}
	public void Start()
    {
        //到这里显示好点
        if (null != go_ClickAppear)
        {
            // Hidden at start; each click resets it through NGUITools.ResetGameObject.
            go_ClickAppear.SetActive(false);
        }
    }
	
	
	void OnClick(){
		OpenFrame ();
	}
	
	void OpenFrame(){
        if (null != go_Fx)
        {
            // The effect object is switched off on every click, whichever branch follows.
            go_Fx.SetActive(false);
        }
        if (null != go_ClickAppear)
        {
            NGUITools.ResetGameObject(go_ClickAppear);
        }
		IFrame frame = CommonUIManager.Instance.GetFrame (m_OpenFrame);
        // A frame that is already active is hidden and nothing else happens, so a second click
        // closes what the first one opened.
        if (null != frame && frame.bActive)
        {
            frame.Hide();
            return;
        }

		switch(m_OpenFrame)
		{
		case ID_FRAME.ID_PAYMENT_FRAME:
			// On these publish versions the payment frame is not shown here; nPayfor is set to 1
			// and the account connection is started with the payfor status.
			if(Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_ANDROID)
			{
				PlatAccountPeer.Instance.nPayfor = 1; 
				PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
			}
			else if(Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_IOS)
			{
				PlatAccountPeer.Instance.nPayfor = 1;
				PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
			}
			else
			{
				CommonUIManager.Instance.ShowUI(m_OpenFrame, null, false);	
				if(checkNum >= 0)
				{
					CommonUIManager.Instance.Recheck = checkNum;
				}
			}
			break;
		case ID_FRAME.ID_DIMAND_MACHINE_FRAME:
			// onShaLou is invoked with true only when something is subscribed, and always before
			// the manager request.
			if(GlobalTools.Instance.onShaLou != null)
        	{
            	GlobalTools.Instance.onShaLou(true);
        	}
			ExchangeManager.MyExchangeManager.OpenTreasureGodUI();
			break;
		case ID_FRAME.ID_ROB_TREASURE_BOX_FRAME:
			if(GlobalTools.Instance.onShaLou != null)
        	{
            	GlobalTools.Instance.onShaLou(true);
        	}
			ChestManager.MyChestManager.OpenUI();
			break;
		case ID_FRAME.ID_ACTIVITY_CENTER_FRAME:
			if(GlobalTools.Instance.onShaLou != null)
        	{
            	GlobalTools.Instance.onShaLou(true);
        	}
			ActivityManager.MyActivityManager.ApplyActivitiesInfo();
			break;
		case ID_FRAME.ID_EXCHANGE_CODE_FRAME:
			if(GlobalTools.Instance.onShaLou != null)
        	{
            	GlobalTools.Instance.onShaLou(true);
        	}
			ActivityManager.MyActivityManager.ApplyActivitiesInfo();
			// Marks the activity request as being for the exchange code frame; this is the only
			// difference from the activity centre case.
			ActivityManager.MyActivityManager.IsExchangeCode = true;
			break;
		case ID_FRAME.IN_PET_TUNSHI_FRAME:
			// With no pet that can be sacrificed, a floating text effect keyed "NopetCanXianJI" is
			// shown and the frame is not opened.
			if(PetManager.MyPetManager.PetCanSacrifice.Count <= 0){
				UIFontEffectManager.AddFontEffect("NopetCanXianJI", 
					null, true, 3.0f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
				return;
			}
			CommonUIManager.Instance.ShowUI(m_OpenFrame, null, false);	
			if(checkNum >= 0)
			{
				CommonUIManager.Instance.Recheck = checkNum;
			}
			break;
		default:
			CommonUIManager.Instance.ShowUI(m_OpenFrame, null, false);	
			if(checkNum >= 0)
			{
				CommonUIManager.Instance.Recheck = checkNum;
			}
			break;
		}
	}

		/// <summary>
		/// Same flow as OpenFrame for a given frame id, including the toggle check. It has no
		/// ID_EXCHANGE_CODE_FRAME case, so that id falls to the default branch and goes through
		/// ShowUI without setting IsExchangeCode.
		/// </summary>
		public void GoBackFrame(ID_FRAME m_GoBcakFrameID)
		{
			if(null != go_Fx)
	        {
	            go_Fx.SetActive(false);
	        }
	        if(null != go_ClickAppear)
	        {
	            NGUITools.ResetGameObject(go_ClickAppear);
	        }
			IFrame frame = CommonUIManager.Instance.GetFrame (m_GoBcakFrameID);
	        if(null != frame && frame.bActive)
	        {
	            frame.Hide();
	            return;
	        }

			switch(m_GoBcakFrameID)
			{
			case ID_FRAME.ID_PAYMENT_FRAME:
				if(Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_ANDROID)
				{
					PlatAccountPeer.Instance.nPayfor = 1; 
					PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
				}
				else if(Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_IOS)
				{
					PlatAccountPeer.Instance.nPayfor = 1;
					PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
				}
				else
				{
					CommonUIManager.Instance.ShowUI(m_GoBcakFrameID, null, false);	
					if(checkNum >= 0)
					{
						CommonUIManager.Instance.Recheck = checkNum;
					}
				}
				break;
			case ID_FRAME.ID_DIMAND_MACHINE_FRAME:
				if(GlobalTools.Instance.onShaLou != null)
		        {
		            GlobalTools.Instance.onShaLou(true);
		        }
				ExchangeManager.MyExchangeManager.OpenTreasureGodUI();
				break;
		case ID_FRAME.ID_ROB_TREASURE_BOX_FRAME:
				if(GlobalTools.Instance.onShaLou != null)
		        {
		            GlobalTools.Instance.onShaLou(true);
		        }
				ChestManager.MyChestManager.OpenUI();
				break;
			case ID_FRAME.ID_ACTIVITY_CENTER_FRAME:
				if(GlobalTools.Instance.onShaLou != null)
		        {
		            GlobalTools.Instance.onShaLou(true);
		        }
				ActivityManager.MyActivityManager.ApplyActivitiesInfo();
				break;
			case ID_FRAME.IN_PET_TUNSHI_FRAME:
				if(PetManager.MyPetManager.PetCanSacrifice.Count <= 0){
                    UIFontEffectManager.AddFontEffect("NopetCanXianJI",
                        null, true, 3.0f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
					return;
				}
				CommonUIManager.Instance.ShowUI(m_GoBcakFrameID, null, false);	
				if(checkNum >= 0)
				{
					CommonUIManager.Instance.Recheck = checkNum;
				}
				break;
			default:
				CommonUIManager.Instance.ShowUI(m_GoBcakFrameID, null, false);	
				if(checkNum >= 0)
				{
					CommonUIManager.Instance.Recheck = checkNum;
				}
				break;
			}
		}
}
