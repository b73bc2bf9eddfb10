/*
 * One row of the invite-friends reward list, bound to a reward tier by Index. Setting Index
 * redraws the row, and so does the exchange manager's onRefreshInviteUI event, which this row
 * subscribes to in Start and leaves in OnDestroy. The row compares the invited count for its tier
 * with the tier's target, shows the reward state on the obtain button, and sends the claim request
 * for its tier. Clicking the icon opens the bag content frame and lists that tier's gift items.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendsAwardElement : MonoBehaviour 
{
    /// <summary>
    /// 邀请好友个数
    /// </summary>
    public UILabel InviteFriendNum;
    public UILocalize loc_InviteFriendNum;
    public UILocalize loc_InviteFriendUpLV;

	/// <summary>
	/// 按钮领取
	/// </summary>
	public UIEventListener btn_Obtain;
	public UILocalize loc_Obtain;

    public UIEventListener btn_icon;
	
    int m_index;
    public int Index
    {
        get { return m_index; }
        set
        {
            m_index = value;
            UpdateUI();
        }
    }

    void Awake()
    {
        // Allocates the two replacement slots that UpdateUI fills: slot 0 with the invited count,
        // slot 1 with the target.
        loc_InviteFriendNum.RepacleText = new string[2];
    }

	// Use this for initialization
	void Start () 
	{
        // The obtain handler is assigned with "=", which replaces any earlier click handler; the
        // icon handler is added with "+=".
        btn_Obtain.onClick = ObtainGift;
        btn_icon.onClick += OnShowToolTip;
        ExchangeManager.MyExchangeManager.onRefreshInviteUI += UpdateUI;
	}

    void OnShowToolTip(GameObject go)
    {
        // OnShowBag is passed as the callback, so the gift items are filled in once the frame has
        // been shown.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag, false);
    }
    void OnShowBag()
    {
        BagContentFrame b = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        // The tier's gift id comes from the InvitPlayer_Reward coefficient at this row's index;
        // GiftManager then turns it into the item list.
        int giftid = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_InvitPlayer_Reward, m_index);
        List<InvGameItem> items = GiftManager.MyGiftManager.GetItems(giftid);
        b.Set(items);
    }
    
    void UpdateUI()
    {
        // The stored count is converted through ToString and int.Parse, so a value whose text is
        // not an integer makes this call throw.
        int nInviteNum = int.Parse(ExchangeManager.MyExchangeManager.m_nInvitedPlayer[Index].ToString());
        loc_InviteFriendNum.RepacleText[0] = ExchangeManager.MyExchangeManager.m_nInvitedPlayer[Index].ToString();
        int nTargetNum = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_YaoQing, Index);
        loc_InviteFriendNum.RepacleText[1] = nTargetNum.ToString();
        // Keys carry the tier index as a suffix; for example, Index 2 uses "InviteFriendNum2" and
        // "InviteFriendUpLV2".
        loc_InviteFriendNum.Key = "InviteFriendNum" + Index;
        loc_InviteFriendUpLV.Key = "InviteFriendUpLV" + Index;
        // Red while below the target and green once it is reached: 3 invited against a target of 5
        // is red, 5 against 5 is green.
        InviteFriendNum.color = (nInviteNum < nTargetNum) ? Color.red : Color.green;
        GiftStatus[] status = ExchangeManager.MyExchangeManager.m_InviteGift;
        // Only Gift_CanGet leaves the button ungrayed. Gift_None and Gift_Got are both grayed and
        // differ only in the button label.
        switch (status[Index])
        {
            case GiftStatus.Gift_None:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
                loc_Obtain.Key = "Obtain";
                break;
            case GiftStatus.Gift_Got:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
                loc_Obtain.Key = "Obtained";
                break;
            case GiftStatus.Gift_CanGet:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, false);
                loc_Obtain.Key = "Obtain";
                break;
        }
    }

    void ObtainGift(GameObject go)
    {
        //ApplyUseOtherKey
        //0	请求邀请好友界面信息
        //1	请求领取邀请好友奖励
        ExchangeManager.MyExchangeManager.ApplyUseOtherKey(1, Index);
    }

    void OnDestroy()
    {
        ExchangeManager.MyExchangeManager.onRefreshInviteUI -= UpdateUI;		
    }
}
