/*
 * Drives the HUD shown inside a copy: the hero's name, icon, level, HP, MP, currencies, VIP and
 * fight power, buttons that open other frames, a sliding task panel, a collapsible menu grid and a
 * screen recording toggle. OnLoad subscribes to Hero, GameSceneManager and GlobalTools events, all
 * of which OnDestroy removes. OnEnterScene sets the frame up for the current copy type. UpdateBtn
 * only raises repositionBtn, and FixedUpdate then repositions the menu grid on the next physics
 * step if the menu is open. Menu and task panel state live in m_ShowMenu and m_ShowTask, each
 * applied by its own Update method.
 */
using System;
using UnityEngine;

public class WorldBossFubenFrame : IFrame
{
    public UISliderTip sliderTip;
    public UIEventListener btn_Leaver;
    public UILabel lb_Name;
    public UISprite icon;
    public UILabel lb_lv;
    public UISlider2 sd2HP;
    public UISlider2 sd2MP;
    public UILabel lb_Dimand;
    public UILabel lb_God;
    public UILabel lb_VIP;
    public UILabel LB_fp;
    public UIEventListener[] btns;
    public UIEventListener btn_ScailTask;
    public GameObject Go_Task;
    public UIEventListener btn_scailMenu;
    public GameObject go_SkillFx;
    public UIEventListener btn_Refresh;
    public UIButtonScale btn_Auto;
    public GameObject[] go_NeedToHides;
    public GameObject myInfo;
    public UIEventListener btn_on_off;
    public GameObject btn_parent;
    public UIEventListener btn_StartREC;//开始录制
    public UIEventListener btn_Share;
    public UIEventListener btn_Role;
    /// <summary>
    /// True while recording; OnOK flips it and OnActive resets it to false.
    /// </summary>
    bool startRecord;
    /// <summary>
    /// 任务界面是否显示
    /// </summary>
    private bool m_ShowTask = true;
	
    /// <summary>
    /// 功能菜单是否显示
    /// </summary>
    private bool m_ShowMenu;
	
    /// <summary>
    /// 聊天面板
    /// </summary>
    public chatInforScript chatScript;

    /// <summary>
    /// Collapses the menu whenever GlobalTools reports that a frame other than
    /// ID_REALLY_FUBEN_MAIN_FRAME is being shown.
    /// </summary>
    void OnUIActive(ID_FRAME id)
    {
        if (id != ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME)
        {
            HideMenu();
        }
    }
    /// <summary>
    /// Draws the hero stats once and reports the current copy ID to the server through ChangeMapOk.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
        NetLogic.Instance.ChangeMapOk(CopyManager.MyCopyManager.m_nCurrentCopyID);
    }

    /// <summary>
    /// Removes the handlers added to the static Hero and GameSceneManager events and to
    /// GlobalTools, which would otherwise keep calling into a destroyed frame.
    /// </summary>
    void OnDestroy()
    {
        Hero.onGotNewSkill -= onGotNewSkill;
        Hero.OnStartMove -= HideMenu;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        Hero.onMissionChanged -= UpdateBtn;
        GameSceneManager.onEnterScene -= this.OnEnterScene;
        GlobalTools.Instance.onShowUI -= OnUIActive;
    }

    void onGotNewSkill()
    {
        NGUITools.ResetGameObject(go_SkillFx);
    }

    /// <summary>
    /// Runs as the confirmation callback of the leave message box; copy type 12 leaves through
    /// LeaveGuildMonsterBattle and returns before LeaveCopy, and every other type calls LeaveCopy.
    /// </summary>
    void OnLeave(object[] args)
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 12)
        {
            NetLogic.Instance.LeaveGuildMonsterBattle();
            return;
        }
        CopyManager.MyCopyManager.LeaveCopy();
    }



    /// <summary>
    /// 添加按钮监听
    /// </summary>
    public override void OnLoad()
    {

        btn_Role.onClick += OnShowRole;

        Hero.onAttrDataChanged += OnAttrDataChanged;

        // btns must hold at least four listeners; index 0 opens the role frame, just as btn_Role
        // does.
        btns[0].onClick += OnShowRole;
        btns[1].onClick += OnShowSkill;
        btns[2].onClick += OnShowSoul;
        btns[3].onClick += OnShowRefresh;


        //任务状态改变事件
        Hero.onMissionChanged += UpdateBtn;
        GameSceneManager.onEnterScene += this.OnEnterScene;
        GlobalTools.Instance.onShowUI += OnUIActive;

        // Leaving always asks for confirmation first, with OnLeave handed to MessageBox.Show as
        // its callback.
        btn_Leaver.onClick += (go) =>
        {
            MessageBox.Show("tip", "LeaveCopyTip", null, null, OnLeave, null);
        };
        btn_scailMenu.onClick += OnScaleMenu;
        btn_ScailTask.onClick += OnScaleTask;
        Hero.OnStartMove += HideMenu;

        go_SkillFx.SetActive(false);
        Hero.onGotNewSkill += onGotNewSkill;

        btn_Refresh.onClick += (go) =>
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME, null);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
            CommonUIManager.Instance.Recheck = 13;
        };

        // MenuPos keeps the grid's starting local position before any tween moves it, since both
        // opening and closing the menu tween relative to it; stopping the particles keeps the grid
        // quiet until the menu opens.
        MenuPos = gridMenu.transform.localPosition;
        NGUITools.StopParticleSystem(gridMenu.gameObject);

        base.OnLoad();

        btn_StartREC.onClick += OnClickBtnStartREC;
        btn_Share.onClick += OnClickBtnShare;
    }

    /// <summary>
    /// Starting a recording asks for confirmation with OnOK as the callback, while stopping one
    /// calls OnOK directly.
    /// </summary>
    void OnClickBtnStartREC(GameObject go)
    {
        if (!startRecord)
        {
            MessageBox.Show("tip", "Do not record more than 3 minute!!!", null, null, OnOK, null);
        }
        else
        {
            OnOK(null);
        }
    }

    void OnOK(object[] args)
    {
        startRecord = !startRecord;
        UpdateDes();
    }

    void UpdateDes()
    {
        
            // When the flag is true, this branch starts recording and shows the "kaishi" sprite;
            // when false, it stops recording and shows "tingzhi".
            if (startRecord == true)
            {
                btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "kaishi";
                SKBonjour.StartRecord();
            }
            else
            {
                btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "tingzhi";
                SKBonjour.StopRecord();
            }
    }

    void OnClickBtnShare(GameObject go)
    {
        SKBonjour.ShareVideo();
    }
 
    public override void OnEnterScene()
    {
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
        go_SkillFx.SetActive(false);
        UpdateBtn();
        m_ShowTask = false;
        UpdateTaskShow();


        // A story plays only when the copy has a config, the hero has a status entry for it whose
        // m_nCopyLevel[0] is at most 0, the copy type is 1 or 5 and m_nStory is not -1; OnEndStory
        // then hides the frames once the story ends instead of now.
        int copyid = CopyManager.MyCopyManager.m_nCurrentCopyID;
        bool storyend = true;
        if (CopyConfig.dic.ContainsKey(copyid))
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(copyid)
                    && Hero.MyHero.myRoleData.m_SingleCopyStatus[copyid].m_nCopyLevel[0] <= 0)
            {
                if (CopyConfig.dic[copyid].m_nCopyType == 1 || CopyConfig.dic[copyid].m_nCopyType == 5)
                {
                    if (CopyConfig.dic[copyid].m_nStory != -1)
                    {
                        storyend = false;
                        UIStoryManager.StartStory(CopyConfig.dic[copyid].m_nStory, OnEndStory);
                    }
                }
            }
        }
        GameTipManager.instance.ShowQeque();
        // A game tip that is showing also keeps the frames up; HideAll runs here only when neither
        // a story nor a tip is showing.
        if (GameTipManager.instance.IsShow) storyend = false;
        if (storyend) CommonUIManager.Instance.HideAll();

        // Copy type 8 asks for world boss info and resets damage to 0, rank to -1 and the player
        // list. Type 10 does the same resets after hiding go_NeedToHides (skipping null entries)
        // and asking for guild boss info, then fires onGetMyInfo. Types 12 and 14 ask the server
        // to create their monsters.
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 8)
        {
            WorldBossManager.MyWorldBossManager.ApplyMyWorldBossInfo();
            WorldBossManager.MyWorldBossManager.m_nMyDamage = 0;
            WorldBossManager.MyWorldBossManager.m_nMyRank = -1;
            WorldBossManager.MyWorldBossManager.m_PlayerInfo.Clear();
        }
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 10)
        {
            for (int i = 0; i < go_NeedToHides.Length; ++i)
            {
                if (null != go_NeedToHides[i])
                {
                    go_NeedToHides[i].SetActive(false);
                }
            }
            GuildManager.Instance.ApplyGuildBossInfo();
            WorldBossManager.MyWorldBossManager.m_nMyDamage = 0;
            WorldBossManager.MyWorldBossManager.m_nMyRank = -1;
            WorldBossManager.MyWorldBossManager.m_PlayerInfo.Clear();
            if (WorldBossManager.MyWorldBossManager.onGetMyInfo != null)
            {
                WorldBossManager.MyWorldBossManager.onGetMyInfo();
            }
        }
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 12)
        {
            NetLogic.Instance.CreateGuildMonster();
        }
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 14)
        {
            NetLogic.Instance.CreateGuildGuardMonster();
        }
    }

    /// <summary>
    /// 故事结束将所有界面隐藏
    /// </summary>
    void OnEndStory(int xx, object[] args)
    {
        CommonUIManager.Instance.HideAll();
    }
    #region Frames
    #region Role
    /// <summary>
    /// 显示人物角色界面
    /// </summary>
    void OnShowRoleCallBack()
    {
        // Runs after the role frame is shown: hides its package button, shows its detail button,
        // and refreshes the package frame's hints when that frame exists.
        RoleFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
        frame.btn_Package.gameObject.SetActive(false);
        frame.btn_Detail.gameObject.SetActive(true);

        IFrame fr = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
        if (fr != null)
        {
            PackageFrame pk = fr as PackageFrame;
            pk.RefreshHint();
        }
    }
    void OnShowRole(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, OnShowRoleCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        CommonUIManager.Instance.Recheck = 0;
    }
    #endregion 
    #region Skill
    /// <summary>
    /// 打开技能界面
    /// </summary>
    void OnShowSkill(GameObject go)
    {
        if (go_SkillFx.activeSelf)
{
            go_SkillFx.SetActive(false);
        }
        SkillManager.MySkill.ApplyOpenSkillUI();
    }
    #endregion
    #region Soul
    /// <summary>
    /// Used as the callback for both frames and acts only when both exist, then shows the strength
    /// frame's active slot in the detail frame.
    /// </summary>
    void OnShowSoulCallBack()
    {
        StrengthLevelFrame intensifier = CommonUIManager.Instance.GetFrame
            (ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame sldetial = CommonUIManager.Instance.GetFrame
            (ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
        if (null != sldetial && null != intensifier)
        {
            sldetial.ShowSlot(intensifier.GetActiveSlot());
        }
    }
    void OnShowSoul(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.Recheck = 10;
    }
    #endregion
    #region Refresh & Insert
    /// <summary>
    /// 显示洗石界面
    /// </summary>
    void OnShowRefresh(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME, null);
        CommonUIManager.Instance.Recheck = 10;
    }
    /// <summary>
    /// 显示镶嵌界面
    /// </summary>
    void OnShowInsert(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME, null);
        CommonUIManager.Instance.Recheck = 10;
    }
    #endregion
    #endregion

    #region  Scale (Menu & Task)
    /// <summary>
    /// 侧框收放
    /// </summary>
    void OnScaleMenu(GameObject go)
    {
        // The toggle is ignored while the hero's EnableRoleMenu check fails.
        if (!Hero.MyHero.EnableRoleMenu())
        {
            return;
        }
        m_ShowMenu = !m_ShowMenu;
        UpdateMenuShow();
    }
    void OnScaleTask(GameObject go)
    {
        m_ShowTask = !m_ShowTask;
        UpdateTaskShow();
    }

    void UpdateTaskShow()
    {
        // Shown places the task panel at x = -205 and hidden places it at x = 160, tweened over
        // 0.5 seconds; the toggle button turns 180 degrees while the panel is hidden.
        Vector3 endPos = m_ShowTask ? new Vector3(-205, 0, 0) : new Vector3(160, 0, 0);
        TweenPosition.Begin(Go_Task, 0.5f, endPos);

        btn_ScailTask.transform.localRotation = m_ShowTask ?
            Quaternion.identity : Quaternion.Euler(0, 0, 180);
    }


    /// <summary>
    /// 显示任务
    /// </summary>
    void ShowTask()
    {
        m_ShowTask = true;
        UpdateTaskShow();
    }

    /// <summary>
    /// 隐藏菜单
    /// </summary>
    void HideMenu()
    {
        // Also bound to Hero.OnStartMove, so moving the hero closes the menu.
        m_ShowMenu = false;
        UpdateMenuShow();
    }

    void UpdateMenuShow()
    {
        // The chat panel is hidden while the menu is open and shown again when it closes.
        chatScript.gameObject.SetActive(!m_ShowMenu);
        if (m_ShowMenu)
        {
            NGUITools.PlayParticleSystem(gridMenu.gameObject);
            gridMenu.Reposition();
            gridMenu.transform.localPosition = MenuPos;
            gridMenu.transform.localScale = Vector3.one;
            TweenPosition.Begin(gridMenu.gameObject, 0.2f, Vector3.zero);
            TweenRotation.Begin(btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0, 0, -45));
        }
        else if (gridMenu.gameObject.activeInHierarchy) 
        {
            // Closing tweens back to MenuPos and lets OnScailEnd finish the job; an inactive grid
            // would not play a tween, so the else branch calls OnScailEnd directly.
            TweenPosition tp = TweenPosition.Begin(gridMenu.gameObject, 0.2f, MenuPos);
            TweenRotation.Begin(btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0, 0, 0));
            tp.eventReceiver = gameObject;
            // The tween calls this method by its name string, so renaming OnScailEnd would break
            // the collapse without a compile error.
            tp.callWhenFinished = "OnScailEnd";
        }
        else
        {
            OnScailEnd(null);
        }
    }

    void OnScailEnd(UITweener t)
    {
        // Parks the grid on the menu button's world position at zero scale, so it looks folded
        // into the button until the next open snaps it back to MenuPos.
        gridMenu.transform.position = btn_scailMenu.transform.position;
        gridMenu.transform.localScale = Vector3.zero;
        btn_scailMenu.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    #endregion
    #region Refresh Props UI
    /// <summary>
    /// 加载完成后的图片
    /// </summary>
    void OnIconLoaded(UIAtlas at, string spName)
    {
        icon.atlas = at;
        icon.spriteName = spName;
    }
    /// <summary>
    /// 属性改变回调
    /// </summary>
    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Returns early until role data exists; each label below is assigned only when its text
        // changes.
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

            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnIconLoaded);
        }
        string lv = Hero.MyHero.Level.ToString();
        if (lb_lv.text != lv)
        {
            lb_lv.text = lv;
        }
        sd2HP.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        sd2MP.Set(Hero.MyHero.MP, Hero.MyHero.MaxMP);
        string dia = string.Empty;
        // Amounts above 10,000,000 are shown in thousands with a K suffix, so 12,000,000 becomes
        // 12000K while exactly 10,000,000 stays as it is; gold follows the same rule.
        if (Hero.MyHero.Gem > 10000000)
        {
            dia = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            dia = Hero.MyHero.Gem.ToString();
        }
        if (lb_Dimand.text != dia)
        {
            lb_Dimand.text = dia;
        }
        string god = string.Empty;
        if (Hero.MyHero.Gold > 10000000)
        {
            god = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
        {
            god = Hero.MyHero.Gold.ToString();
        }
        if (lb_God.text != god)
        {
            lb_God.text = god;
        }
        int lvv = Hero.MyHero.myRoleData.mVIPLevel;
        // A VIP level above 0 shows "VIP." plus the level and enables the label's BoxCollider2D;
        // otherwise the text is cleared and the collider disabled, but only if the label still had
        // text.
        if (lvv > 0)
        {
            BoxCollider2D b2d = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            b2d.enabled = true;
            string viplv = "VIP." + lvv.ToString();
            if (lb_VIP.text != viplv)
            {
                lb_VIP.text = viplv;
            }
        }
        else
        {
            if (!String.IsNullOrEmpty(lb_VIP.text))
            {
                BoxCollider2D b2d = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
                b2d.enabled = false;
                lb_VIP.text = string.Empty;
            }
        }
        string fp = Hero.MyHero.mFightPower.ToString();
        if (fp != LB_fp.text)
        {
            LB_fp.text = fp;
        }

        // Outside the guide, a level change also refreshes the mission buttons.
        if (!Game.Instance.IsGuider && type == Hero.E_ATTR_DATA.LEVEL)
        {
            UpdateBtn();
        }
    }


    /// <summary>
    /// 更新任务,升级后按钮更新
    /// </summary>
    void UpdateBtn()
    {
        // Only sets repositionBtn, so the grid is rearranged once in the next FixedUpdate however
        // many updates arrive before it.
        CheckSluiceGo();
        MissionPlane.Instance.UpdateMisstionBtn();
        repositionBtn = true;
    }
    #endregion
    bool repositionBtn;

    /// <summary>
    /// 中间层菜单面板
    /// </summary>
    public UIGridInverse gridMenu;

    /// <summary>
    /// 中间层菜单初始坐标
    /// </summary>
    Vector3 MenuPos;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            UpdateBtn();
           
            // Copy type 14 clears the point info, hides myInfo and fires onRefreshPlayerInfo; any
            // other type shows myInfo.
            if (CopyManager.MyCopyManager.m_nCurrentCopyType == 14)
            {
                WorldBossManager.MyWorldBossManager.m_PointInfo.Clear();
                myInfo.SetActive(false);
                if (WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo != null)
                {
                    WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo();
                }
            }
            else
            {
                myInfo.SetActive(true);
            }

			if(CopyManager.MyCopyManager.m_nCurrentCopyType == 12)
			{
	           btn_ScailTask.gameObject.SetActive(false);
	           Go_Task.SetActive(false);  
			}
			else
			{
			   btn_ScailTask.gameObject.SetActive(true);
	           Go_Task.SetActive(true);  
			}
            // Each activation starts with recording off and the record button hidden.
            startRecord = false;
            btn_StartREC.gameObject.SetActive(false);
        }
    }

    protected override void FixedUpdate()
    {
        // The flag is cleared even while the menu is closed, since opening the menu repositions
        // the grid itself in UpdateMenuShow.
        if (repositionBtn)
        {
            repositionBtn = false;
            if (m_ShowMenu)
            {
                //重排头部菜单列表
                gridMenu.Reposition();
            }
        }
        base.FixedUpdate();
    }
}
