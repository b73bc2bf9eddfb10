/*
 * A panel for share and invite rewards. Start hooks each button's onClick and two GlobalTools
 * refresh events, and OnActive refreshes both claim buttons whenever the panel is shown. Clicks
 * report to NetLogic.PublicDataUpdate, whose second argument is 2 for sharing and 1 for inviting
 * in every call here; the claim handlers check ShareReceiveState first. The two gift buttons open
 * the bag content frame filled with the items of a gift template read from the game defines.
 */
using UnityEngine;
using System.Collections.Generic;


public class FaceBookShareFrame : IFrame
{
    //UI代理
    public UISprite bk_share;
    public UILabel title_share;

    public UIEventListener btn_ShareObtain;	
    public UIEventListener btn_Share;	
    public UISprite bk_Invite;    
    public UILabel title_Invite;
    public UIEventListener btn_InviteObtain;			
    public UIEventListener btn_InviteFriends;			
    public UIEventListener btn_RuleDesc;			
    public UIEventListener btn_Close;

    public UIEventListener btn_ShareGift;
    public UIEventListener btn_InviteFriGift;

    /// <summary>
    /// Refresh happens on activation; while the panel is up, the GlobalTools events can also push
    /// new claim states into the buttons.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            RefreshInviteBtn();
            RefreshShareBtn();
        }
    }

    void Start()
    {
        btn_ShareObtain.onClick += ShareObtainGift;
        btn_Share.onClick += Share;
        btn_InviteObtain.onClick += InviteObtainGift;
        btn_InviteFriends.onClick += InviteFriends;
        btn_RuleDesc.onClick += ShowRules;
        btn_Close.onClick += CloseWindow;
        btn_ShareGift.onClick += ShowSharePack;
        btn_InviteFriGift.onClick += ShowInvitePack;
        GlobalTools.Instance.onRefershFBShare += RefreshShareBtn;
        GlobalTools.Instance.onRefreshFBinivte += RefreshInviteBtn;
    }


    void Update()
    {

    }
    
    //点击领取分享奖励
    private void ShareObtainGift(GameObject go)
    {
        //领取状态 0:未达标,1:未领取,2:已领取
        if (ShareReceiveState.Instance.bShareFB == 0)
        {
            UIFontEffectManager.AddFontEffect("FBnotShare",null, true, 3.0f, 0.2f, 0f, 0.3f, 0f,false);
        }
        else if(Game.Instance.NetWorkOk())
        {
            // First argument 6 is used for both claim requests, 5 for both share and invite
            // clicks.
            NetLogic.Instance.PublicDataUpdate(6, 2);
        }
    }

    //点击分享
    private void Share(GameObject go)
    {
        NetLogic.Instance.PublicDataUpdate(5, 2);
        string strKFTitle = Localization.instance.Get("Seltenor_Kora_Fb_Name");
        string strKFTitleMsg = Localization.instance.Get("Seltenor_Kora_Fb_Caption");
        string strKFTitleAddtion = Localization.instance.Get("Seltenor_Kora_Fb_Description");
        string strKFTutleURL = Localization.instance.Get("Seltenor_Kora_Fb_Link");
        string strKFPic = Localization.instance.Get("Seltenor_Kora_Fb_Picture");

        string strKAndroidFTitle = Localization.instance.Get("Seltenor_Kora_Android_Fb_Name");
        string strKAndroidFbTitleMsg = Localization.instance.Get("Seltenor_Kora_Android_Fb_Caption");
        string strKAndroidFbTitleAddtion = Localization.instance.Get("Seltenor_Kora_Android_Fb_Description");
        string strKAndroidTutleURL = Localization.instance.Get("Seltenor_Kora_Android_Fb_Link");
        string strKAndroidPic = Localization.instance.Get("Seltenor_Kora_Android_Fb_Picture");

        switch (Game.Instance.m_Publish)
        {
            case PUBLISH_VERSION.SELTENOR_IOS:
            case PUBLISH_VERSION.SELTENOR_KORA:
                break;
            case PUBLISH_VERSION.SELTENOR_ANDROID:
            case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
                break;
        }
    }

    //收回邀请奖励
    private void InviteObtainGift(GameObject go)
    {
        //领取状态 0:未达标,1:未领取,2:已领取
        if (ShareReceiveState.Instance.bInviteFB == 0)
        {
            UIFontEffectManager.AddFontEffect("FbnotInivte", null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false);
        }
        else if(Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PublicDataUpdate(6, 1);
        }
    }

    //点击邀请好友
    private void InviteFriends(GameObject go)
    {        
       NetLogic.Instance.PublicDataUpdate(5, 1);

        string strKFInfo = Localization.instance.Get("Seltenor_Kora_Fb_InviteFriendStr");
        string strKAndroidFInfo = Localization.instance.Get("Seltenor_Kora_Android_Fb_InviteFriendStr");

        switch (Game.Instance.m_Publish)
        {
            case PUBLISH_VERSION.SELTENOR_KORA:
               break;

            case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
                break;
        }      
    }

    private void ShowRules(GameObject go)
    { 
    }

    private void ShowSharePack(GameObject go)
    {
        // The frame is filled in OnShowBagShare, which is passed to ShowUI as its callback.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBagShare);
    }

    private void OnShowBagShare()
    {
        // Define coefficient 5 holds the gift template for sharing; the invite pack uses 6.
        int m_nBagTempId = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 5);
        List<InvGameItem> giftData = GiftManager.MyGiftManager.GetItems(m_nBagTempId);
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        frame.Set(giftData);
    }

    private void ShowInvitePack(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBagInvite);
    }

    private void OnShowBagInvite()
    {
        int m_nBagTempId = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 6);
        List<InvGameItem> giftData = GiftManager.MyGiftManager.GetItems(m_nBagTempId);
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        frame.Set(giftData);
    }

    //关闭按钮
    private void CloseWindow(GameObject go)
    {
      // Hides every frame CommonUIManager shows, not just this one.
      CommonUIManager.Instance.HideAll();
    }

    public void RefreshShareBtn()
    {
        UTools.__LogInfo("FBShare=======================:"+ShareReceiveState.Instance.bShareFB.ToString());
        // States 0 and 1 draw the same opaque Obtain label, but only 1 turns the claim collider
        // on; in state 0 the collider keeps its earlier setting and ShareObtainGift refuses the
        // click. State 2 dims the background to 0.15 alpha, shows Obtained and turns clicks off.
        // Other values change nothing.
        switch (ShareReceiveState.Instance.bShareFB)
        {
           case 0:
                {
                    Color color = bk_share.color;
                    color.a = 1f;
                    bk_share.color = color;
                    title_share.text = Localization.Localize("Obtain");
                }
                break;
            //未领取
            case 1:
                {
                    btn_ShareObtain.collider2D.enabled = true;
                    Color color = bk_share.color;
                    color.a = 1f;
                    bk_share.color = color;
                    title_share.text = Localization.Localize("Obtain");
                }                
                break;
            //已领取
            case 2:
                {
                    btn_ShareObtain.collider2D.enabled = false;
                    Color color = bk_share.color;
                    color.a = 0.15f;
                    bk_share.color = color;
                    title_share.text = Localization.Localize("Obtained");
                } 
                break;
        }

        // Once the share count reaches 7 the share button stops taking clicks; nothing in this
        // frame turns it back on.
        if (ShareReceiveState.Instance.bShareFBCount >=7)
        {
            btn_Share.collider2D.enabled = false;
        }
    }

    public void RefreshInviteBtn()
    {
        UTools.__LogInfo("Invite===================:"+ShareReceiveState.Instance.bInviteFB.ToString());
        // Same state handling as RefreshShareBtn for the invite claim button, with no count limit.
        switch (ShareReceiveState.Instance.bInviteFB)
        {
            case 0:
                {
                    Color color = bk_Invite.color;
                    color.a = 1f;
                    bk_Invite.color = color;
                    title_Invite.text = Localization.Localize("Obtain");
                }
                break;
            //未领取
            case 1:
                {
                    btn_InviteObtain.collider2D.enabled = true;
                    Color color = bk_Invite.color;
                    color.a = 1f;
                    bk_Invite.color = color;
                    title_Invite.text = Localization.Localize("Obtain");
                }
                break;
            //已领取
            case 2:
                {
                    btn_InviteObtain.collider2D.enabled = false;
                    Color color = bk_Invite.color;
                    color.a = 0.15f;
                    bk_Invite.color = color;
                    title_Invite.text = Localization.Localize("Obtained");
                }
                break;
        }  
    }

    /// <summary>
    /// Drop the GlobalTools subscriptions so the singleton does not keep calling into a destroyed
    /// frame.
    /// </summary>
    void OnDestroy()
    {
        GlobalTools.Instance.onRefershFBShare -= RefreshShareBtn;
        GlobalTools.Instance.onRefreshFBinivte -= RefreshInviteBtn;
    }
}
