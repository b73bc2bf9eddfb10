/*
 * Runs the main city HUD. It shows the hero's name, icon, level, HP bar, combined game-point bar,
 * gem and gold counts, VIP tag and fight power, along with level-gated menu buttons and badge
 * counters. OnLoad and Start hook button clicks and manager events, record the menu grids'
 * starting positions and collapse the menu, and OnDestroy unhooks most of those handlers. Most
 * events lead into UpdateBtn, which recomputes which buttons are visible and sets repositionBtn so
 * that FixedUpdate lays out the button table once. FixedUpdate also polls the multiplayer label,
 * the mail count and the VIP gift count on every physics step, and m_ShowMenu switches the bottom
 * area between the chat bar and two tweened menu grids.
 */
using System;
using UnityEngine;

public class MainFrame : IFrame
{
    /// <summary>
    /// Static handle assigned in Awake so other code can reach the live frame; it holds whichever
    /// MainFrame awoke last.
    /// </summary>
    public static MainFrame MyFrame;

    public UILabel lb_lv;

    public UISprite icon;

    public UILabel lb_Name;

    public UISlider2 sd2HP;

    public UISlider2 sd2MP;

    public UILabel lb_Dimand;

    public UILabel lb_God;

    public UILabel lb_VIP;

    public UILabel LB_fp;

    public UIEventListener btn_MutiPlayerFuben;


    /// <summary>
    /// Localized text on the multiplayer button; UpdateMuti swaps its key between the applying text
    /// and the idle text.
    /// </summary>
    public UILocalize loc_MutiPlayer;

    public TargetInfor target;

    public UIEventListener btn_ScailTask;
    public UIEventListener btn_scailMenu;
    public GameObject Go_Task;
    public GameObject go_infor;
    /// <summary>
    /// Each entry pairs a button with a level; UpdateBtn keeps the button active only while the
    /// hero's level is at least that level.
    /// </summary>
    public OpenBtn[] m_OpenBtn;
    /// <summary>
    /// Laid out again by FixedUpdate whenever repositionBtn has been set.
    /// </summary>
    public UIGridInverse btn_table;
    public UIEventListener btn_Tournar;

    public UIEventListener btn_ObtainPhyisc;
    public UIEventListener btn_GetGem;
    public UIEventListener btn_Award;
    public GameObject go_SkillFx;

    public UISprite sprite_MessageNum;
    public UILabel lb_MessageNum;
    public GameObject go_MessageFx;
    public GameObject go_Message;
    public UIEventListener btn_RobTreasure;
    public UIEventListener btn_Message;

    public UISprite sprite_VipNum;
    public UILabel lb_VipNum;
    public UIEventListener btn_BuyPhysics;

    public GameObject btn_RechargeGift;

    /// <summary>
    /// Length in seconds of the menu open and close tweens; MenuRoataion is the Z angle in degrees
    /// the menu button turns to while the menu is open.
    /// </summary>
    public float MenuTime = 0.2f;
    public float MenuRoataion = 90f;

    public chatInforScript chatScript;

    /// <summary>
    /// The two grids that expand out of the menu button; OnLoad stores their starting local
    /// positions in MenuPos and upPos before collapsing them.
    /// </summary>
    public UIGridInverse gridMenu;
    public UIGridInverse gridUp;

    public UIEventListener btn_MenuScale;
    public UILabel lb_ServiceActionNum;
    public UISprite sp_ServiceActionNum;
    public UISprite sp_Wing;

    public GameObject go_PowerFulEffect;
    public GameObject btn_day13;
    /// <summary>
    /// UpdateFx reads element 0 directly, so the array needs at least one slot; OnMenuShowed walks
    /// every element.
    /// </summary>
    public GameObject[] go_Fxs;
    public GameObject go_ActionDoneBk;
    public GameObject go_ActionDoingBk;
    public UILabel lb_ActionDoingNum;
    public UISprite sp_RedAction;
    public UISprite sp_GreenAction;
    public UIEventListener btn_Action;

    public UIEventListener btn_day12;
    public GameObject spr_GuildSub;

    public UISprite sp_StoreSub;
    public GameObject go_StoreFx;

    public UIEventListener btn_monthcards;
    public GameObject tx_Gold;
    public UIEventListener btn_Share;
    public UIEventListener btn_FeedBack;

    public GameObject btn_FaceBookFriendInvite;


    /// <summary>
    /// Runs before Start, so MyFrame is set before any Start-time code looks for it.
    /// </summary>
    void Awake()
    {
        MyFrame = this;
    }

    /// <summary>
    /// Polled from FixedUpdate and only acts while the hero is in the city. An application counts
    /// as applying here only when it is not a demon-square one, and the key is compared before it
    /// is assigned so the Key setter runs only when the text actually has to change.
    /// </summary>
    void UpdateMuti()
    {

        if (Hero.MyHero.InCity)
        {
            if (CopyManager.MyCopyManager.m_bIsApplying && !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare)
            {
                if (loc_MutiPlayer.key != "btn_MutiPLFubenApplying")
                    loc_MutiPlayer.Key = "btn_MutiPLFubenApplying";
            }
            else if (loc_MutiPlayer.key != "btn_MutiPlFuben")
                loc_MutiPlayer.Key = "btn_MutiPlFuben";

        }


    }

    /// <summary>
    /// Subscribed to onShowUI in OnLoad; the branch for the city main frame id has an empty body,
    /// so the call has no effect.
    /// </summary>
    void OnUIActive(ID_FRAME id)
    {
        if (id == ID_FRAME.ID_REALLY_CITY_MAIN_FRAME)
        {
           

        }
    }

    /// <summary>
    /// Passing HP, which is not MISSION, makes the first refresh update fight power as well as the
    /// other stats.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);

        NetLogic.Instance.ChangeMapOk(CopyManager.MyCopyManager.m_nCurrentCopyID);

        // Forces a garbage collection immediately and then every 600 seconds; the method is
        // invoked by its name string, so renaming Collect would silently stop it.
        InvokeRepeating("Collect", 0, 10 * 60);

        btn_day12.onClick += OnClickBtnDay12;

        // The lambda is a new delegate each time, so it cannot be removed with -= later.
        btn_Action.onClick += delegate(GameObject a)
        {
            BranchMissionManager.MyManager.ApplyOpenBranchMissionUI();
        };

        //On Click Share Button
        if (null != btn_Share)
        {
            btn_Share.onClick += OnClickBtnShare;
        }

        if (null != btn_FeedBack)
        {
            btn_FeedBack.onClick += OnClickBtnFeedBack;
        }

        // UpdateFx is called once straight after subscribing, so the action button reflects
        // current mission counts before any completion event arrives.
        BranchMissionManager.MyManager.onCompleteBranceMission += UpdateFx;
        BranchMissionManager.MyManager.onOpenBranchMissionUI += OnOpenActionFrame;
        GuildManager.Instance.onRefreshGuildBtnSub += ShowGuildSub;
        ExchangeManager.MyExchangeManager.onFirstExchange += UpdateExchageFx;
        UpdateFx();
        btn_Award.gameObject.SetActive(false);

        // Login flags from the server: only the exact string "0" hides a button, and any other
        // value shows it. The sharing flag is also copied into SKBonjour.s_KamcordOpen.
        string faceBookState = LoginInfo.Instance.Get("FaceBookOpen");
        string kamcordState = LoginInfo.Instance.Get("KamcordOpen");
        SKBonjour.s_KamcordOpen = kamcordState;

        if (faceBookState == "0")
        {
            btn_FaceBookFriendInvite.SetActive(false);
        }
        else
        {
            btn_FaceBookFriendInvite.SetActive(true);
        }

        if (kamcordState == "0")
        {
            btn_Share.gameObject.SetActive(false);
        }
        else
        {
            btn_Share.gameObject.SetActive(true);
        }

        btn_FeedBack.gameObject.SetActive(true);
    }

    //On Click FeedBack
    void OnClickBtnFeedBack(GameObject go)
    {
        SelvaNexSample.ShowCustomerServiceView();
    }

    //On Click Share Button
    void OnClickBtnShare(GameObject go)
    {
        // PlayerPrefs key "Recoreded" defaults to 0. With no recording flag, a 3-second floating
        // text keyed "NoPKRecored" is shown; with any non-zero value, the video share starts.
        int recoreded = UnityEngine.PlayerPrefs.GetInt("Recoreded", 0);

        if (recoreded == 0)
        {
            UIFontEffectManager.AddFontEffect("NoPKRecored", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
        else
        {
			SKBonjour.ShareVideo();
        }
    }

    void OnClickBtnFacebook(GameObject go)
    {
	}


    /// <summary>
    /// Body is empty; calling it changes nothing.
    /// </summary>
    public void SetStoreSub(bool bIsShow)
    {
    
    }

    /// <summary>
    /// Handler for BranchMissionManager.onOpenBranchMissionUI; opens the action frame with no
    /// callback.
    /// </summary>
    void OnOpenActionFrame()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTION_FRAME, null);
    }

    /// <summary>
    /// Picks one of three states from the mission manager's counts. Completed missions take
    /// priority: the red sprite shows and effect 0 plays. Otherwise, with missions in progress, the
    /// green sprite shows, effect 0 stops and the count is written to lb_ActionDoingNum. With
    /// neither, the green sprite shows and the effect stops. In every state both backgrounds and
    /// the count label object are hidden.
    /// </summary>
    void UpdateFx()
    {
        if (BranchMissionManager.MyManager.m_nCompletedMission > 0)
        {
            if (null != go_Fxs[0])
            {
                go_Fxs[0].SetActive(true);
            }

            if (null != go_ActionDoneBk)
            {
                go_ActionDoneBk.SetActive(false);
            }
            if (null != go_ActionDoingBk)
            {
                go_ActionDoingBk.SetActive(false);
            }


            if (null != lb_ActionDoingNum)
            {
                lb_ActionDoingNum.gameObject.SetActive(false);
            }


            if (null != sp_RedAction)
            {
                sp_RedAction.enabled = true;
            }

            if (null != sp_GreenAction)
            {
                sp_GreenAction.enabled = false;
            }
            
        }
        else if (BranchMissionManager.MyManager.m_nDoingMission > 0)
        {
            if (null != go_Fxs[0])
            {
                go_Fxs[0].SetActive(false);
            }

            if (null != go_ActionDoneBk)
            {
                go_ActionDoneBk.SetActive(false);
            }
            if (null != go_ActionDoingBk)
            {
                go_ActionDoingBk.SetActive(false);
            }
            if (null != lb_ActionDoingNum)
            {
                lb_ActionDoingNum.gameObject.SetActive(false);
            }
            // Text is still written here while the label object stays hidden by the step above.
            if (null != lb_ActionDoingNum)
            {
                lb_ActionDoingNum.text = BranchMissionManager.MyManager.m_nDoingMission.ToString();
            }


            if (null != sp_RedAction)
            {
                sp_RedAction.enabled = false;
            }

            if (null != sp_GreenAction)
            {
                sp_GreenAction.enabled = true;
            }
            
        }
        else
        {
            if (null != go_Fxs[0])
            {
                go_Fxs[0].SetActive(false);
            }

            if (null != go_ActionDoneBk)
            {
                go_ActionDoneBk.SetActive(false);
            }
            if (null != go_ActionDoingBk)
            {
                go_ActionDoingBk.SetActive(false);
            }
            if (null != lb_ActionDoingNum)
            {
                lb_ActionDoingNum.gameObject.SetActive(false);
            }


            if (null != sp_RedAction)
            {
                sp_RedAction.enabled = false;
            }

            if (null != sp_GreenAction)
            {
                sp_GreenAction.enabled = true;
            }


        }
    }

    /// <summary>
    /// Does nothing when Game reports the network as not ready.
    /// </summary>
    void OnClickBtnDay12(GameObject go)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.OpenJiangLiUI();
        }
    }

    void Collect()
    {
        System.GC.Collect();
    }

    /// <summary>
    /// Only activates the effect; calling it again while it is active does nothing.
    /// </summary>
    void OnShowMessageFx()
    {
        if (null != go_MessageFx && !go_MessageFx.activeSelf)
        {
            go_MessageFx.SetActive(true);
        }
    }

    /// <summary>
    /// The diamond store is opened together with the package frame.
    /// </summary>
    void OnShowDimandStore()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_DIMAND_STORE_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
    }

    /// <summary>
    /// OnDemonSquareCallBack runs after the fuben frame has been shown.
    /// </summary>
    void OnShowDemonSquare()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnDemonSquareCallBack);
    }

    void OnShowItemFuwen()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_AVATAR_FRAME, null);
        // Recheck is set to the item-fuwen frame id, not to either of the two frames opened above.
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_ITEMFUWEN_FRAME;
    }
    /// <summary>
    /// If no demon-square application is pending, the fuben frame is switched to DEMON_SQUARE. If
    /// one is pending, the hero triggers onCreateMultiGame when its role id equals the multi-game
    /// leader id and onJoinMultiGame otherwise; each event fires only if it has subscribers.
    /// </summary>
    void OnDemonSquareCallBack()
    {
        if (!CopyManager.MyCopyManager.m_bIsApplyingDemonSquare)
        {
            FubenFrame fuben = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
            if (fuben != null)
            {
                fuben.SetType(FubenFrameType.DEMON_SQUARE);
            }
        }
        else
        {
            if (CopyManager.MyCopyManager.m_nMultiGameLeaderID == Hero.MyHero.myRoleData.RoleID)
            {
                if (CopyManager.MyCopyManager.onCreateMultiGame != null)
                {
                    CopyManager.MyCopyManager.onCreateMultiGame();
                }
            }
            else
            {
                if (CopyManager.MyCopyManager.onJoinMultiGame != null)
                {
                    CopyManager.MyCopyManager.onJoinMultiGame();
                }
            }
        }
    }

    /// <summary>
    /// Removes the handlers attached in OnLoad and Start; handlers added as anonymous delegates are
    /// not listed here.
    /// </summary>
    void OnDestroy()
    {
        btn_MutiPlayerFuben.onClick -= ApplyMultiInfo;
        Hero.OnStartMove -= OnStartMove;
        btn_scailMenu.onClick -= OnScaleMenu;
        btn_ScailTask.onClick -= OnScaleTask;
        GameSceneManager.onEnterScene -= OnEnterScene;
        ExchangeManager.MyExchangeManager.onGetLoginGift -= UpdateBtn;
        Hero.onGotNewSkill -= onGotNewSkill;
        GlobalTools.Instance.onShowUI -= OnUIActive;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        Hero.onMissionChanged -= UpdateBtn;
        GiftManager.MyGiftManager.onCanGetGPReturn -= onCanGetGPReturn;
        PayGiftManager.MyPayGiftManager.onUpdateFirstPayState -= UpdateBtn;
        GlobalTools.onHideUIAll -= UpdateBtn;
        GlobalTools.Instance.onShowUI -= OnShowUI;
        ExchangeManager.MyExchangeManager.onTreasureOpenOrNot -= UpdateBtn;
        GiftManager.MyGiftManager.OnRefreshGemGift -= UpdateBtn;
        GambleManager.MyGambleManager.onEnable -= UpdateBtn;
        ActivityManager.MyActivityManager.onRefreshUI -= OnRefreshServiceAction;
        PeeragesManager.MyPeeragesManager.OnRefresh -= UpdateBtn;
		PayGiftManager.MyPayGiftManager.onUpdatePayGift -= UpdateBtn;
        GuildManager.Instance.onRefreshGuildBtnSub -= ShowGuildSub;
        ExchangeManager.MyExchangeManager.onFirstExchange -= UpdateExchageFx;
    }


    /// <summary>
    /// Same badge rule as the top of UpdateBtn: the count and its sprite show only for a positive
    /// GiftNum, and zero or a negative count hides both. The id argument is ignored.
    /// </summary>
    void OnRefreshServiceAction(int id)
    {
        int num = ActivityManager.MyActivityManager.GiftNum;
        if (num > 0)
        {
            lb_ServiceActionNum.text = num.ToString();
            sp_ServiceActionNum.enabled = true;
            lb_ServiceActionNum.enabled = true;
        }
        else
        {
            sp_ServiceActionNum.enabled = false;
            lb_ServiceActionNum.enabled = false;
        }

    }

    /// <summary>
    /// Any frame being shown triggers a full button refresh, whichever id it has.
    /// </summary>
    void OnShowUI(ID_FRAME id)
    {
        UpdateBtn();
    }

    /// <summary>
    /// Resetting the skill effect object replays it when a new skill is gained.
    /// </summary>
    void onGotNewSkill()
    {
        NGUITools.ResetGameObject(go_SkillFx);
    }




    /// <summary>
    /// Clears four tutorial hint keys; param is ignored.
    /// </summary>
    void OnHintFinish(object param)
    {

        UIHintManager.RemoeKey("5&Menu&Click");
        UIHintManager.RemoeKey("0&Role&Click");
        UIHintManager.RemoeKey("0&FirstEquip&Click");
        UIHintManager.RemoeKey("0&RoleEqup&Click");
    }

    /// <summary>
    /// Applies the loaded atlas and then rereads the hero's current icon name, so a name that
    /// changed during the load still ends up displayed.
    /// </summary>
    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {

        icon.atlas = atlas;
        icon.spriteName = Hero.MyHero.IconName;
    }
    /// <summary>
    /// Returns early until role data exists. Text fields are compared before assigning to avoid
    /// needless label updates. The MP bar shows game points 1 plus 2 against MaxGamePoint01 plus
    /// MaxGamePoint02.
    /// </summary>
    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return;
        }

        if (lb_Name.text != Hero.MyHero.Name)
        {
            lb_Name.text = Hero.MyHero.Name;
        }
        if (icon.spriteName != Hero.MyHero.IconName)
        {
            icon.spriteName = Hero.MyHero.IconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnAtlasLoaded);
        }
        lb_lv.text = Hero.MyHero.Level.ToString();
        sd2HP.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        sd2MP.Set(Hero.MyHero.AttrData.GetHeroGamePoint(1) + Hero.MyHero.AttrData.GetHeroGamePoint(2), Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02);
        string str_Dimand = string.Empty;
        // Only values above 10,000,000 are shortened: 20,000,000 divided by 1000 shows as 20000K,
        // while exactly 10,000,000 is shown in full. Gold below uses the same rule.
        if (Hero.MyHero.Gem > 10000000)
        {
            str_Dimand = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            str_Dimand = Hero.MyHero.Gem.ToString();
        }

        if (lb_Dimand.text != str_Dimand)
        {
            lb_Dimand.text = str_Dimand;
        }
        string str_God = string.Empty;
        if (Hero.MyHero.Gold > 10000000)
        {
            str_God = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
        {
            str_God = Hero.MyHero.Gold.ToString();
        }
        if (lb_God.text != str_God)
        {
            lb_God.text = str_God;
        }
        // The VIP label's BoxCollider2D is enabled only when the VIP level is above 0, so it only
        // takes clicks while it shows text. GetComponent is used without a null check, so the
        // label needs that collider.
        if (Hero.MyHero.myRoleData.mVIPLevel > 0)
        {
            BoxCollider2D tempCollider = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            tempCollider.enabled = true;
            lb_VIP.text = "VIP." + Hero.MyHero.myRoleData.mVIPLevel.ToString();
        }
        else
        {
            BoxCollider2D tempCollider = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            tempCollider.enabled = false;
            lb_VIP.text = string.Empty;
        }

        // MISSION changes leave the fight power text as it is.
        if (type != Hero.E_ATTR_DATA.MISSION)
        {
            LB_fp.text = Hero.MyHero.mFightPower.ToString();
        }

        // While Game.IsGuider is true the button refresh is skipped.
        if (!Game.Instance.IsGuider)
        {
            UpdateBtn();
        }
    }

    /// <summary>
    /// True while the menu grids are expanded; MenuPos and upPos hold the grids' starting local
    /// positions recorded in OnLoad.
    /// </summary>
    bool m_ShowMenu = false;
    Vector3 MenuPos;
    Vector3 upPos;
    void OnScaleMenu(GameObject go)
    {
        // Clicks are ignored while the hero reports the role menu as disabled.
        if (!Hero.MyHero.EnableRoleMenu())
            return;
        m_ShowMenu = !m_ShowMenu;

        UpdateMenuShow();
    }

    /// <summary>
    /// Runs after the role frame is shown. It hides its package button and shows its detail button,
    /// then refreshes the package frame's hints if that frame exists. The role frame cast is used
    /// without a null check.
    /// </summary>
    void OnShowRoleCallBack()
    {
        RoleFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
        frame.btn_Package.gameObject.SetActive(false);
        frame.btn_Detail.gameObject.SetActive(true);
        IFrame package_frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
        if (null != package_frame)
        {
            PackageFrame refresh_frame = package_frame as PackageFrame;
            refresh_frame.RefreshHint();
        }
    }
    /// <summary>
    /// Opens the role frame together with the package frame and sets Recheck to the role frame id.
    /// </summary>
    void OnShowRole()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, OnShowRoleCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_ROLE_FRAME;
    }
    /// <summary>
    /// A guildID of -1 means the hero is not in a guild, so the list request with argument 0 is
    /// sent instead of a guild info request. Both branches first raise onShaLou(true) if anything
    /// is subscribed.
    /// </summary>
    void OnShowGuild()
    {
        if (Hero.MyHero.RoleLoginData.guildID != -1)//有公会
        {
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
            GuildManager.Instance.GetGuildInfo(Hero.MyHero.RoleLoginData.guildID);

        }
        else
        {
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
            GuildManager.Instance.GetGuildList(0);    //0 请求申请列表 
        }
    }

    /// <summary>
    /// Public entry point that only runs OnShowGuild.
    /// </summary>
    public void ApplyGuidList()
    {

        OnShowGuild();
    }

    /// <summary>
    /// Body is empty; the flag passed with onRefreshGuildBtnSub has no effect.
    /// </summary>
    void ShowGuildSub(bool m_IsShow)
    {
    }

    void OnShowFashionArmoire()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FASHION_AVATAR_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FASHION_ARMOIRE_FRAME, null);
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_FASHION_ARMOIRE_FRAME;
    }

    void OnShowPet()
    {
        PetManager.MyPetManager.ApplyOpenPetUI();
    }

    /// <summary>
    /// When wings are locked, a 3-second floating text keyed "OpenWingDes" is shown. It receives
    /// the wing unlock level as its only argument, truncated to int from the scene coefficient.
    /// </summary>
    void OnShowWingFrame()
    {
        if (WingManager.MyWingManager.m_bIsOpen)
        {
            WingManager.MyWingManager.ApplyOpenWingUI();
        }
        else
        {
            int level = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WingOpenLv);
            string[] key = { level.ToString() };
            UIFontEffectManager.AddFontEffect("OpenWingDes", key, true, 3f, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20f, 20f);
        }
    }

    void OnShowSkill()
    {
        // Opening the skill UI turns off the new-skill effect started by onGotNewSkill.
        if (go_SkillFx.activeSelf)
        {
            go_SkillFx.SetActive(false);
        }
        SkillManager.MySkill.ApplyOpenSkillUI();
        NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.Skills);
    }

    /// <summary>
    /// Once the soul stone bag is shown, its exchange button is hidden and its catch-soul button is
    /// shown; nothing happens if the frame lookup fails.
    /// </summary>
    void OnActivateCatchSoulCallBack()
    {
        SoulStoneBagFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_BAG_FRAME) as SoulStoneBagFrame;
        if (null != frame)
        {
            frame.btn_ExchangeSoulStone.gameObject.SetActive(false);
            frame.btn_KeyCatchSoul.gameObject.SetActive(true);
        }
    }

    void OnActivateCatchSoul()
    {
        // Here Recheck is set before the frames are shown, unlike the other openers, which set it
        // afterwards.
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_CATCH_SOUL_FRAME;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CATCH_SOUL_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_STONE_BAG_FRAME, OnActivateCatchSoulCallBack);
    }

    /// <summary>
    /// Both ShowUI calls in OnShowSoul register this callback, so it may run twice. The null check
    /// means it only acts once both the strength frame and its detail frame exist, and the detail
    /// frame then shows the strength frame's active slot.
    /// </summary>
    void OnShowSoulCallBack()
    {
        StrengthLevelFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame frame1 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
        if (null != frame1 && null != frame)
        {
            frame1.ShowSlot(frame.GetActiveSlot());
        }
    }

    /// <summary>
    /// Same logic as OnShowSoulCallBack; it is registered on both frame openings in
    /// OnActiveLevelUp.
    /// </summary>
    void OnActiveLevelUpCallBack()
    {
        StrengthLevelFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame frame1 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
        if (null != frame1 && null != frame)
        {
            frame1.ShowSlot(frame.GetActiveSlot());
        }
    }

    void OnActiveLevelUp()
    {
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_STRENGHT_LEVEL_FRAME;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnActiveLevelUpCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnActiveLevelUpCallBack);
        NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.EquipmentStrengthen);
    }
    void OnShowSoul()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_STRENGHT_LEVEL_FRAME;
    }


    void OnShowInsert()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.Socket);
        CommonUIManager.Instance.Recheck = (int)ID_FRAME.ID_INSERT_FRAME;
    }

    /// <summary>
    /// Toggles the task panel between shown and hidden and starts the slide.
    /// </summary>
    void OnScaleTask(GameObject go)
    {
        m_ShowTask = !m_ShowTask;
        UpdateTaskShow();
    }
    bool m_ShowTask = true;
    /// <summary>
    /// Slides the task panel over 0.5 seconds to x = -110 when shown or x = 150 when hidden,
    /// keeping y = 70. The toggle button is turned 180 degrees while the panel is hidden.
    /// </summary>
    void UpdateTaskShow()
    {
        Vector3 target = m_ShowTask ? new Vector3(-110, 70, 0) : new Vector3(150, 70, 0);
        TweenPosition.Begin(Go_Task, 0.5f, target);
        btn_ScailTask.transform.localRotation = m_ShowTask ? Quaternion.identity : Quaternion.Euler(0, 0, 180);

    }

    void ShowTask()
    {
        m_ShowTask = true;
        UpdateTaskShow();
    }

    /// <summary>
    /// Collapses the menu at once with no tween by calling OnScailEnd directly; the chat bar is not
    /// touched.
    /// </summary>
    void HideMenu()
    {
        m_ShowMenu = false;
        OnScailEnd(null);                            
    }

    /// <summary>
    /// Places both grids at their open position with no tween and without hiding the chat bar.
    /// </summary>
    void ShowMenu()
    {
        m_ShowMenu = true;
        gridMenu.transform.localPosition = Vector3.zero;
        gridUp.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The chat bar is meant to be visible exactly when the menu is closed. Nothing happens unless
    /// the chat bar's state disagrees with m_ShowMenu, so repeated calls with the same flag are
    /// harmless.
    /// </summary>
    void UpdateMenuShow()
    {
        if (chatScript.gameObject.activeSelf != !m_ShowMenu)
        {
            chatScript.gameObject.SetActive(!m_ShowMenu);
            if (m_ShowMenu)
            {
                // Opening: the grids are laid out, their particles started, moved back to their
                // starting positions and scaled to 1, then tweened to local zero over MenuTime
                // while the menu button turns to MenuRoataion.
                gridMenu.Reposition();
                gridUp.Reposition();
                NGUITools.PlayParticleSystem(gridMenu.gameObject);
                NGUITools.PlayParticleSystem(gridUp.gameObject);
                gridMenu.transform.localPosition = MenuPos;
                gridUp.transform.localPosition = upPos;
                gridMenu.transform.localScale = Vector3.one;
                gridUp.transform.localScale = Vector3.one;
                TweenPosition tp = TweenPosition.Begin(gridMenu.gameObject, MenuTime, Vector3.zero);
                tp = TweenPosition.Begin(gridUp.gameObject, MenuTime, Vector3.zero);
                TweenRotation.Begin(btn_MenuScale.gameObject, MenuTime, Quaternion.Euler(0, 0, MenuRoataion));
            }
            else
            {
                NGUITools.StopParticleSystem(gridUp.gameObject);
                NGUITools.StopParticleSystem(gridMenu.gameObject);
                // Closing: if the grids are active in the hierarchy they tween back to their
                // starting positions and call OnScailEnd by name when finished, once per grid.
                // Otherwise they are collapsed immediately, since a tween on an inactive object
                // would not advance.
                if (gridMenu.gameObject.activeInHierarchy)
                {
                    TweenPosition tp = TweenPosition.Begin(gridMenu.gameObject, MenuTime, MenuPos);
                    tp.eventReceiver = gameObject;
                    tp.callWhenFinished = "OnScailEnd";
                    tp = TweenPosition.Begin(gridUp.gameObject, MenuTime, upPos);
                    tp.eventReceiver = gameObject;
                    tp.callWhenFinished = "OnScailEnd";
                    TweenRotation.Begin(btn_MenuScale.gameObject, MenuTime, Quaternion.Euler(0, 0, 0));
                }
                else
                {
                    OnScailEnd(null);
                }

                
            }
        }
    }

    /// <summary>
    /// Moves every effect in go_Fxs to local z = -20; t is ignored.
    /// </summary>
    void OnMenuShowed(UITweener t)
    {
        for (int i = 0; i < go_Fxs.Length; i++)
        {
            go_Fxs[i].gameObject.transform.localPosition = new Vector3(0, 0, -20);
        }
    }

    /// <summary>
    /// Puts both grids at the menu button's world position with zero scale, resets the button's
    /// rotation and zeroes every child's local position. It may run twice per close and does the
    /// same thing each time; t may be null.
    /// </summary>
    void OnScailEnd(UITweener t)
    {
        gridMenu.transform.position = btn_MenuScale.transform.position;
        gridUp.transform.position = btn_MenuScale.transform.position;
        gridMenu.transform.localScale = Vector3.zero;
        gridUp.transform.localScale = Vector3.zero;
        btn_MenuScale.transform.localRotation = Quaternion.Euler(0, 0, 0);
        for (int i = 0; i < gridMenu.transform.childCount; i++)
        {
            Transform trans = gridMenu.transform.GetChild(i);
            trans.localPosition = Vector3.zero;
        }
        for (int i = 0; i < gridUp.transform.childCount; i++)
        {
            Transform trans = gridUp.transform.GetChild(i);
            trans.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Opens the exchange frame with no callback.
    /// </summary>
    void OnShowExchange(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHAGE_FRAME, null);
    }


    /// <summary>
    /// Switches the hero's hang-on state to its opposite.
    /// </summary>
    void OnPractice(GameObject go)
    {
        if (Hero.MyHero.mHangOn)
        {
            Hero.MyHero.EndHangOn();
        }
        else
        {
            Hero.MyHero.BeginHangOn();
        }
    }
    /// <summary>
    /// Recomputes every HUD button from manager state and then asks FixedUpdate to lay out the
    /// button table again.
    /// </summary>
    public void UpdateBtn()
    {
        //服务活动数字
        int num = ActivityManager.MyActivityManager.GiftNum;
        if (num > 0)
        {
            lb_ServiceActionNum.text = num.ToString();
            sp_ServiceActionNum.enabled = true;
            lb_ServiceActionNum.enabled = true;
        }

        else
        {
            sp_ServiceActionNum.enabled = false;
            lb_ServiceActionNum.enabled = false;
        }
        //翅膀
        sp_Wing.spriteName = WingManager.MyWingManager.m_bIsOpen ? "wing" : "seal";

        //隐藏菜单按钮
        if (null != m_OpenBtn)
        {
            // Example: at hero level 20, a button with level 20 is activated and one with level 21
            // is deactivated. Entries with a null button are skipped.
            foreach (OpenBtn var in m_OpenBtn)
            {
                //如果玩家的level大于var.level则开启按钮
                if (Hero.MyHero.Level >= var.level)
                {
                    if (var.btn != null && !var.btn.activeSelf)
                    {
                        var.btn.SetActive(true);
                    }

                }
                //如果小于则关闭菜单按钮
                if (Hero.MyHero.Level < var.level)
                {
                    if (var.btn != null && var.btn.activeSelf)
                    {
                        var.btn.SetActive(false);
                    }

                }
            }

        }

        // Outside guide mode in the city, the MP bar sprite is reset to "xuetiao_green" and the
        // task panel is slid into view.
        if (Hero.MyHero.InCity && !Game.Instance.IsGuider)
        {
            //mp灰暗问题

            sd2MP.sp.spriteName = "xuetiao_green";
            ShowTask();
        }
        // These buttons depend on manager state and are only updated once role data exists.
        if (Hero.MyHero.myRoleData != null)
        {
            btn_ObtainPhyisc.gameObject.SetActive(GiftManager.MyGiftManager.IsCanGetGP);
            btn_GetGem.gameObject.SetActive(GiftManager.MyGiftManager.bGemGift);
            btn_Award.gameObject.SetActive(GambleManager.MyGambleManager.m_bOpen);

            btn_day13.SetActive(ActivityManager.MyActivityManager.m_bShowSplinterActivity);

            MissionPlane.Instance.UpdateMisstionBtn();

            // The recharge gift button is hidden only when the first-pay state is Gift_Got; every
            // other state shows it.
            if (PayGiftManager.MyPayGiftManager.m_FirstPayState == GiftStatus.Gift_Got)
            {
                btn_RechargeGift.gameObject.SetActive(false);
            }
            else
            {
                btn_RechargeGift.gameObject.SetActive(true);
            }
        }

        // Shown only while the treasure feature is open and some time remains; a remaining time of
        // 0 hides it.
        btn_DimandMachine.gameObject.SetActive(ExchangeManager.MyExchangeManager.m_bTreasureGodOpen 
			&& ExchangeManager.MyExchangeManager.m_nTreasurLeftTime > 0);

        btn_HaoLi.gameObject.SetActive(PayGiftManager.MyPayGiftManager.m_bshow);
        CheckSluiceGo();
        //如果玩家主动点击了菜单按钮,此时会进行缩放动作,如果刚好遇到血量濒临死亡,此时应该停止菜单缩放动作
        UpdateMenuShow();

        // Layout is deferred: FixedUpdate repositions btn_table once and clears this flag.
        repositionBtn = true;

        // Same rule as in Start: only the exact value "0" hides the share button.
        btn_Share.gameObject.SetActive(LoginInfo.Instance.Get("KamcordOpen") != "0");
    }

    /// <summary>
    /// The gold effect shows only while the hero's ExchangeTime is 0.
    /// </summary>
    public void UpdateExchageFx()
    {
        if (Hero.MyHero.ExchangeTime == 0)
        {
            tx_Gold.SetActive(true);
        }
        else
        {
            tx_Gold.SetActive(false);
        }

    }

    /// <summary>
    /// Called on scene entry through GameSceneManager.onEnterScene. If a death tip is pending, the
    /// power effect is replayed and that reason removed so it plays only once; otherwise the effect
    /// is hidden.
    /// </summary>
    public override void OnEnterScene()
    {
        if (GameTipManager.instance.IsContain(GameTipManager.TIP_RESON.DEATH))
        {
            NGUITools.ResetGameObject(go_PowerFulEffect);
            GameTipManager.instance.RemoveReson(GameTipManager.TIP_RESON.DEATH);
        }
        else
            go_PowerFulEffect.SetActive(false);

        go_SkillFx.SetActive(false);

        UpdateBtn();
        // The task panel opens only in the city outside guide mode; everywhere else it slides
        // away.
        if (Hero.MyHero.InCity && !Game.Instance.IsGuider)
        {
            m_ShowTask = true;
        }
        else
        {
            //隐藏任务和聊天栏
            m_ShowTask = false;
        }

        UpdateTaskShow();

        GameTipManager.instance.ShowQeque();


        //当在主城的时候，如果需要显示评论弹窗，就打开它
        if (Hero.MyHero.InCity && ExchangeManager.MyExchangeManager.m_bShowPraiseUI)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMMENT_FRAME, null);
        }

        // The challenge flag is cleared before the frame opens, so the frame appears once per
        // flag.
        if (Hero.MyHero.InCity && Game.Instance.bIsChallenge)
        {
            Game.Instance.bIsChallenge = false;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENGE_FRAME, null);
        }

        //检查是否需要打开副本
        if (Hero.MyHero.InCity && CopyManager.MyCopyManager.IsShowFubenUI)
        {
            CopyManager.MyCopyManager.IsShowFubenUI = false;
           
            
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnSingleNormalBack);
            CommonUIManager.Instance.HideTop();
        }
    }
    void OnSingleNormalBack()
    {
        FuBenFrameNew frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        if (frame != null)
        {
            frame.SetType(FubenFrameType.SINGLE_MAN);
        }
    }

    void ApplyMultiInfo(GameObject go)
    {
        CopyManager.MyCopyManager.ApplyMultiInfo();
    }

    /// <summary>
    /// MenuPos and upPos must be read before HideMenu at the end, because HideMenu moves the grids
    /// onto the menu button. The particles are stopped and m_ShowMenu cleared so that
    /// UpdateMenuShow later sees a closed menu.
    /// </summary>
    public override void OnLoad()
    {
        go_PowerFulEffect.SetActive(false);
        Hero.onAttrDataChanged += OnAttrDataChanged;
        Hero.onMissionChanged += UpdateBtn;
        GiftManager.MyGiftManager.onCanGetGPReturn += onCanGetGPReturn;
        // Buying physics and claiming the daily game points are anonymous handlers, so OnDestroy
        // cannot unhook them.
        btn_BuyPhysics.onClick += delegate(GameObject go) { VIPManager.MyVIPManager.ClickAddGamePoint(); };

        MenuPos = gridMenu.transform.localPosition;
        upPos = gridUp.transform.localPosition;
        NGUITools.StopParticleSystem(gridMenu.gameObject);
        NGUITools.StopParticleSystem(gridUp.gameObject);
        m_ShowMenu = false;
        btn_MutiPlayerFuben.onClick += ApplyMultiInfo;
        Hero.OnStartMove += OnStartMove;
        GlobalTools.Instance.onShowUI += OnUIActive;
        target.Init();
        btn_scailMenu.onClick += OnScaleMenu;
        btn_ScailTask.onClick += OnScaleTask;

        GameSceneManager.onEnterScene += OnEnterScene;
        btn_ObtainPhyisc.onClick += delegate(GameObject go) { GiftManager.MyGiftManager.GetDayGamePoint(); };



        ExchangeManager.MyExchangeManager.onGetLoginGift += UpdateBtn;
        Hero.onGotNewSkill += onGotNewSkill;
        go_SkillFx.SetActive(false);
        PayGiftManager.MyPayGiftManager.onUpdateFirstPayState += UpdateBtn;
        GlobalTools.onHideUIAll += UpdateBtn;
        GlobalTools.Instance.onShowUI += OnShowUI;
        ExchangeManager.MyExchangeManager.onTreasureOpenOrNot += UpdateBtn;
        GiftManager.MyGiftManager.OnRefreshGemGift += UpdateBtn;
        GambleManager.MyGambleManager.onEnable += UpdateBtn;
        ActivityManager.MyActivityManager.onRefreshUI -= OnRefreshServiceAction;
        PeeragesManager.MyPeeragesManager.OnRefresh -= UpdateBtn;
        PayGiftManager.MyPayGiftManager.onUpdatePayGift += UpdateBtn;

        // Opening month cards only raises OnOpenMonthCards when something is subscribed.
        btn_monthcards.onClick += delegate(GameObject go)
        {
            if (MonthCardManager.Instance.OnOpenMonthCards != null)
                MonthCardManager.Instance.OnOpenMonthCards();
        };

        HideMenu();
        base.OnLoad();
    }



    /// <summary>
    /// Any hero movement closes the menu and brings back the chat bar.
    /// </summary>
    void OnStartMove()
    {
        m_ShowMenu = false;
        UpdateMenuShow();
    }



    /// <summary>
    /// The bool result is ignored; the buttons are simply recomputed.
    /// </summary>
    void onCanGetGPReturn(bool r)
    {
        UpdateBtn();
    }

    void OnSpriteAniEnd()
    {
    }
    void OnMpNotEnough()
    {

    }

    /// <summary>
    /// Polled every FixedUpdate. The new-mail badge shows only for a positive count, and the text
    /// is compared before assigning.
    /// </summary>
    void UpdateMail()
    {
        if (MailBoxManager.MyMailBoxManager.NewMail > 0)
        {
            if (!lb_MessageNum.enabled)
                lb_MessageNum.enabled = true;
            if (lb_MessageNum.text != MailBoxManager.MyMailBoxManager.NewMail.ToString())
                lb_MessageNum.text = MailBoxManager.MyMailBoxManager.NewMail.ToString();
            if (!sprite_MessageNum.enabled)
                sprite_MessageNum.enabled = true;
        }
        else
        {
            lb_MessageNum.enabled = false;
            sprite_MessageNum.enabled = false;
        }
    }
    /// <summary>
    /// Polled every FixedUpdate. The VIP badge shows the number of claimable gifts when it is
    /// positive, and the enabled flags are only written when they actually change.
    /// </summary>
    void UpdateVip()
    {
        int num = VIPManager.MyVIPManager.GetVIPGiftCanGetNum();
        if (num > 0)
        {
            if (!lb_VipNum.enabled)
                lb_VipNum.enabled = true;
            if (!sprite_VipNum.enabled)
                sprite_VipNum.enabled = true;
            if (lb_VipNum.text != num.ToString())
                lb_VipNum.text = num.ToString();
        }
        else
        {
            if (lb_VipNum.enabled)
                lb_VipNum.enabled = false;
            if (sprite_VipNum.enabled)
                sprite_VipNum.enabled = false;
        }
    }

    /// <summary>
    /// Besides polling, this applies a layout requested by UpdateBtn exactly once; the menu grids
    /// are laid out too only while the menu is open.
    /// </summary>
    protected override void FixedUpdate()
    {
        UpdateMuti();
        UpdateMail();
        UpdateVip();
        if (repositionBtn)
        {
            btn_table.Reposition();
            repositionBtn = false;

            if (m_ShowMenu == true)
            {
                gridMenu.Reposition();
                gridUp.Reposition();
            }
        }
        base.FixedUpdate();
    }

    /// <summary>
    /// Each activation refreshes the buttons and the gold effect. The peer check runs on both
    /// activation and deactivation, and casting to object compares the reference itself, bypassing
    /// any overloaded == on the peer's type.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            UpdateBtn();
            UpdateExchageFx();
        }

        if ((object)PlatAccountPeer.Instance.peer != null)
        {
            PlatAccountPeer.Instance.DisconnectAll();
        }
    }

    /// <summary>
    /// When month cards can be claimed, the button is placed at x = 576 if the recharge gift button
    /// is active and at x = 492 otherwise, with y = -80 in both cases.
    /// </summary>
    private void UpdateMonthCards()
    {
        if (MonthCardManager.Instance.iscanobtaincards)
        {
            btn_monthcards.gameObject.SetActive(true);
            btn_monthcards.transform.localPosition = btn_RechargeGift.activeSelf ? new Vector3(576, -80, 0) : new Vector3(492, -80, 0);
        }
        else
        {
            btn_monthcards.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Set by UpdateBtn and cleared by FixedUpdate after it repositions btn_table.
    /// </summary>
    bool repositionBtn = false;
    public UIEventListener btn_DimandMachine;
    public UIEventListener btn_HaoLi;
    bool mAddAttr;
}
