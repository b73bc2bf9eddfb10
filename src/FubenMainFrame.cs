/*
 * Runs the dungeon-copy HUD: portrait and HP/MP bars, currency, VIP and fight-power labels,
 * shortcut buttons, a sliding task panel, a pop-out menu grid, the auto-fight button and a floor
 * counter. OnLoad binds button clicks and subscribes to Hero, GameSceneManager and GlobalTools
 * events, and Start adds the CopyManager floor event; OnDestroy removes each of these
 * subscriptions, but not the button click handlers. Attribute events go through OnAttrDataChanged,
 * which writes a label only when its text changes. Mission or level changes call UpdateBtn, which
 * sets a flag that the next FixedUpdate uses to re-lay out the open menu grid.
 */
using UnityEngine;
public class FubenMainFrame : IFrame
{
    public UISliderTip sliderTip;

    #region UI
    private bool m_ShowTask = true;
    //头像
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
    public GameObject go_LayerNum;
    public UILocalize loc_layerNum;
    public UIEventListener btn_Role;
    //聊天框
    private bool m_ShowMenu = false;
    /// <summary>
    /// Hidden while the menu grid is open and shown again when it closes, so the two never overlap.
    /// </summary>
    public chatInforScript chatScript;
    //菜单
    private Vector3 MenuPos;
    public UIGridInverse gridMenu;
    #endregion

    #region System_Function

    /// <summary>
    /// Any other frame being shown closes the pop-out menu; the guide query runs for every show
    /// event, including this frame's own.
    /// </summary>
    private void OnUIActive(ID_FRAME id)
    {
        if (id != ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME)
            HideMenu();
        NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.Fuben);
    }

    /// <summary>
    /// OnAttrDataChanged refreshes every HUD field whatever type it gets, so passing HP here fills
    /// the whole portrait area at once.
    /// </summary>
    protected override void Start()
    {

        base.Start();
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
        NetLogic.Instance.ChangeMapOk(CopyManager.MyCopyManager.m_nCurrentCopyID);
        // Unlike the other subscriptions this one is added in Start; the direct call after it sets
        // the floor label for the floor already entered.
        CopyManager.MyCopyManager.OnRefreshFloor += OnEnterAionFloor;
        OnEnterAionFloor();
    }
    /// <summary>
    /// Each static or singleton event subscribed in OnLoad or Start is removed here so a destroyed
    /// frame is not called back.
    /// </summary>
    void OnDestroy()
    {
        Hero.onGotNewSkill -= onGotNewSkill;
        Hero.OnStartMove -= HideMenu;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        Hero.onMissionChanged -= UpdateBtn;
        GameSceneManager.onEnterScene -= this.OnEnterScene;
        GlobalTools.Instance.onShowUI -= OnUIActive;
        CopyManager.MyCopyManager.OnRefreshFloor -= OnEnterAionFloor;
    }

    /// <summary>
    /// Called from Hero.onGotNewSkill; the go_SkillFx hint it resets is turned off again by
    /// OnShowSkill and OnEnterScene.
    /// </summary>
    void onGotNewSkill()
    {
        NGUITools.ResetGameObject(go_SkillFx);
    }

    /// <summary>
    /// Confirm callback of the leave dialog opened by btn_Leaver; its arguments are ignored.
    /// </summary>
    void OnLeave(object[] args)
    {
        CopyManager.MyCopyManager.LeaveCopy();
    }
    /// <summary>
    /// btns must hold at least four listeners, or indexing btns[3] throws; btns[0] and btn_Role
    /// both open the role frame.
    /// </summary>
    public override void OnLoad()
    {
        btn_Role.onClick += OnShowRole;
        Hero.onAttrDataChanged += new Hero.OnAttrDataChanged(OnAttrDataChanged);
        btns[0].onClick += new UIEventListener.VoidDelegate(OnShowRole);

        btns[1].onClick += new UIEventListener.VoidDelegate(OnShowSkill);
        btns[2].onClick += new UIEventListener.VoidDelegate(OnShowSoul);
        btns[3].onClick += new UIEventListener.VoidDelegate(OnShowRefresh);
        Hero.onMissionChanged += UpdateBtn;
        GameSceneManager.onEnterScene += this.OnEnterScene;
        GlobalTools.Instance.onShowUI += OnUIActive;
        btn_Leaver.onClick += (obj) =>
        {
            // Leaving is not immediate: the copy is left only when the dialog invokes OnLeave.
            MessageBox.Show("tip", "LeaveCopyTip", null, null, OnLeave, null);
        };
        //更多按钮
        btn_scailMenu.onClick += OnScaleMenu;
        btn_ScailTask.onClick += OnScaleTask;
        Hero.OnStartMove += HideMenu;
        go_SkillFx.SetActive(false);
        Hero.onGotNewSkill += onGotNewSkill;

        btn_Refresh.onClick += (obj) =>
        {
            //打开装备界面
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
            // Each shortcut sets Recheck after opening its frames: 0 for role, 10 for strengthen
            // and insert, 13 here.
            CommonUIManager.Instance.Recheck = 13;
        };

        //菜单初始设置
        MenuPos = gridMenu.transform.localPosition;

        // MenuPos, captured just above, is the collapsed spot the grid starts from and returns to.
        // Its particles stay stopped until UpdateMenuShow opens it.
        NGUITools.StopParticleSystem(gridMenu.gameObject);
        // Without m_bShowFastPad the task panel and its toggle keep the active state they were
        // authored with.
        if (CopyManager.MyCopyManager.m_bShowFastPad)
        {

            btn_ScailTask.gameObject.SetActive(true);
            Go_Task.gameObject.SetActive(true);
        }
        base.OnLoad();
    }

    /// <summary>
    /// Runs the per-scene setup in order: refresh the HUD, clear the skill hint, rebuild buttons,
    /// slide the task panel out, maybe play the opening story, then settle whether other UI is
    /// hidden and request boss or timer data for special copy types.
    /// </summary>
    public override void OnEnterScene()
    {
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
        go_SkillFx.SetActive(false);
        UpdateBtn();

        m_ShowTask = false;
        UpdateTaskShow();
        int nMapID = CopyManager.MyCopyManager.m_nCurrentCopyID;

        bool bStory = true;
        CopyConfig conf;
        CopyStatus m_Status;
        // A story plays only when the copy's config and the player's status both exist,
        // m_nCopyLevel[0] is zero or less, the type is 1, 5, 13 or 99, and m_nStory is not -1.
        // Example: type 5 with m_nStory 3 and m_nCopyLevel[0] = 0 starts story 3.
        if (CopyConfig.dic.TryGetValue(nMapID, out conf) &&
       Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(nMapID, out m_Status) &&
       m_Status.m_nCopyLevel[0] <= 0)
        {
            if (conf.m_nCopyType == 1 || conf.m_nCopyType == 5 || conf.m_nCopyType == 99 || conf.m_nCopyType == 13)
            {
                if (conf.m_nStory != -1)
                {
                    // With a story running, HideAll is left to OnEndStory instead of being called
                    // now.
                    bStory = false;
                    UIStoryManager.StartStory(conf.m_nStory, OnEndStory);
                }
            }
        }
        // The queue is flushed before IsShow is read, so a tip it brings up also stops HideAll.
        GameTipManager.instance.ShowQeque();
        if (GameTipManager.instance.IsShow)
        {
            bStory = false;
        }
        if (bStory)
        {
            CommonUIManager.Instance.HideAll(false);
        }
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 8)
        {
            WorldBossManager.MyWorldBossManager.ApplyMyWorldBossInfo();
        }
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 10)
        {
            GuildManager.Instance.ApplyGuildBossInfo();
        }

        // Complete type 6 starts dijingLeftTime from the gold-drop speed coefficient, with 1
        // passed as the second argument.
        if (CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == 6)
        {
            //取出配置
            float flySpeed = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 1);
            CopyManager.MyCopyManager.dijingLeftTime = flySpeed;

        }
    }
    void OnEndStory(int xx, params object[] args)
    {
        CommonUIManager.Instance.HideAll(false);
    }
    #endregion
    #region 回调函数
    /// <summary>
    /// After the role frame opens it swaps Package for Detail. The role frame is cast without a
    /// null check, while the package frame is refreshed only if found.
    /// </summary>
    void OnShowRoleCallBack()
    {
        RoleFrame rf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
        rf.btn_Package.gameObject.SetActive(false);
        rf.btn_Detail.gameObject.SetActive(true);
        IFrame o = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
        if (null != o)
        {
            PackageFrame re = o as PackageFrame;
            re.RefreshHint();
        }
    }

    void OnShowRole(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, OnShowRoleCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.Recheck = 0;
    }

    /// <summary>
    /// The new-skill hint is cleared as soon as the skill UI is requested.
    /// </summary>
    void OnShowSkill(GameObject go)
    {
        if (go_SkillFx.activeSelf)
            go_SkillFx.SetActive(false);
        SkillManager.MySkill.ApplyOpenSkillUI();
    }

    /// <summary>
    /// Passed to both ShowUI calls, so it may run twice; it syncs the detail frame to the active
    /// slot only once both frames exist.
    /// </summary>
    void OnShowSoulCallBack()
    {
        StrengthLevelFrame szf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame szdf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
        if (null != szdf && null != szf)
        {
            szdf.ShowSlot(szf.GetActiveSlot());
        }
    }

    void OnShowSoul(GameObject go)
    {

        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.Recheck = 10;

    }


    /// <summary>
    /// Bound to btns[3]; opens the package and insert frames.
    /// </summary>
    void OnShowRefresh(GameObject go)
    {

        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME);
        CommonUIManager.Instance.Recheck = 10;

    }

    /// <summary>
    /// Opens the same frames with the same Recheck value as OnShowRefresh.
    /// </summary>
    void OnShowInsert(GameObject go)
    {

        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME);
        CommonUIManager.Instance.Recheck = 10;

    }
    void OnScaleMenu(GameObject go)
    {
        // When the hero disallows the role menu, the click leaves m_ShowMenu unchanged.
        if (!Hero.MyHero.EnableRoleMenu())
            return;
        m_ShowMenu = !m_ShowMenu;
        UpdateMenuShow();
    }
    void OnScaleTask(GameObject go)
    {
        m_ShowTask = !m_ShowTask;
        UpdateTaskShow();
    }
    /// <summary>
    /// The panel tweens over 0.5 s to x=160 when shown or x=-100 when hidden; the toggle is flipped
    /// 180 degrees while hidden.
    /// </summary>
    void UpdateTaskShow()
    {
        Vector3 to = m_ShowTask ? new Vector3(160, 0, 0) : new Vector3(-100, 0, 0);
        TweenPosition.Begin(Go_Task, 0.5f, to);

        btn_ScailTask.transform.localRotation = m_ShowTask ? Quaternion.identity : Quaternion.Euler(0, 0, 180);
    }

    void ShowTask()
    {
        m_ShowTask = true;
        UpdateTaskShow();
    }

    /// <summary>
    /// Bound to hero movement and to other frames opening; it goes through UpdateMenuShow so the
    /// closing tween still plays.
    /// </summary>
    void HideMenu()
    {
        m_ShowMenu = false;
        UpdateMenuShow();
    }
    /// <summary>
    /// Opening snaps the grid to MenuPos at full scale, then tweens it to the origin over 0.2 s
    /// while the button turns -45 degrees. Closing tweens back only if the grid is active in the
    /// hierarchy; otherwise it collapses at once.
    /// </summary>
    void UpdateMenuShow()
    {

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
            TweenPosition tp = TweenPosition.Begin(gridMenu.gameObject, 0.2f, MenuPos);
            TweenRotation.Begin(btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0, 0, 0));
            // The finish callback is looked up by name, so renaming OnScailEnd would leave the
            // grid open and visible.
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "OnScailEnd";
        }
        else
            OnScailEnd(null);
    }

    /// <summary>
    /// Collapses the grid onto the menu button in world space and scales it to zero, so it
    /// disappears until the next open resets scale to one.
    /// </summary>
    void OnScailEnd(UITweener t)
    {
        gridMenu.transform.position = btn_scailMenu.transform.position;
        gridMenu.transform.localScale = Vector3.zero;
        btn_scailMenu.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    #endregion
    #region 数据发生改变的通知

    /// <summary>
    /// Callback of the atlas lookup started in OnAttrDataChanged; it puts the found atlas and
    /// sprite on the portrait.
    /// </summary>
    void OnIconLoaded(UIAtlas at, string spName)
    {
        icon.atlas = at;
        icon.spriteName = spName;

    }

    /// <summary>
    /// Returns early while myRoleData is null. The type argument matters only for LEVEL, which also
    /// rebuilds the buttons.
    /// </summary>
    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (Hero.MyHero.myRoleData == null)
            return;
        if (lb_Name.text != Hero.MyHero.Name)
            lb_Name.text = Hero.MyHero.Name;
        if (icon.spriteName != Hero.MyHero.IconName)
        {
            // The name is stored before the lookup, so later calls see it match and do not start
            // another lookup.
            icon.spriteName = Hero.MyHero.IconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnIconLoaded);
        }
        string lb_lvNow = Hero.MyHero.Level.ToString();
        if (lb_lv.text != lb_lvNow)
            lb_lv.text = lb_lvNow;
        sd2HP.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        sd2MP.Set(Hero.MyHero.MP, Hero.MyHero.MaxMP);


        string dimdNow = string.Empty;
        // Amounts above 10,000,000 are shown in thousands: 20,000,000 shows as 20000K, while
        // exactly 10,000,000 is shown in full.
        if (Hero.MyHero.Gem > 10000000)
        {
            dimdNow = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            dimdNow = Hero.MyHero.Gem.ToString();
        }
        if (lb_Dimand.text != dimdNow)
            lb_Dimand.text = dimdNow;

        string godNow = string.Empty;
        if (Hero.MyHero.Gold > 10000000)
        {
            godNow = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
        {
            godNow = Hero.MyHero.Gold.ToString();
        }
        if (lb_God.text != godNow)
            lb_God.text = godNow;
        int vipLv = Hero.MyHero.myRoleData.mVIPLevel;
        // Level above zero enables the label's collider and shows "VIP.n"; otherwise the collider
        // is disabled and the text cleared, only if the text is not already empty.
        if (vipLv > 0)
        {
            BoxCollider2D box = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            box.enabled = true;
            string vip = "VIP." + vipLv.ToString();
            if (lb_VIP.text != vip)
                lb_VIP.text = vip;
        }
        else if (!string.IsNullOrEmpty(lb_VIP.text))
        {
            BoxCollider2D box = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            box.enabled = false;
            lb_VIP.text = string.Empty;
        }
        string fb = Hero.MyHero.mFightPower.ToString();
        if (fb != LB_fp.text)
        {
            LB_fp.text = fb;
        }
        //等级变化触发任务做个检查
        if (!Game.Instance.IsGuider && type == Hero.E_ATTR_DATA.LEVEL)
        {
            UpdateBtn();
        }
    }

    //隐藏按钮后，剩余的按钮不会自动重新排列，因此需要在下一次FixedUpdate中重新排列
    bool repositionBtn = false;

    /// <summary>
    /// The reposition is deferred to FixedUpdate because hiding buttons does not re-lay out the
    /// rest.
    /// </summary>
    void UpdateBtn()
    {
        CheckSluiceGo(); //主界面显示是否开启（走格子 副本按钮）
        MissionPlane.Instance.UpdateMisstionBtn();

        repositionBtn = true;
    }
    #endregion
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // bActive is read after base.OnActive, so buttons are rebuilt only when the frame becomes
        // active.
        if (bActive)
        {
            UpdateBtn();
        }
    }

    /// <summary>
    /// A closed grid is not repositioned, since UpdateMenuShow repositions it on opening. The auto
    /// button is shown only when auto fight is allowed, IsShowAutoFight is set and the room has no
    /// members; SetActive is called only when the state differs.
    /// </summary>
    protected override void FixedUpdate()
    {
        if (repositionBtn)
        {
            repositionBtn = false;

            if (m_ShowMenu)
                gridMenu.Reposition();
        }
        if (CopyManager.MyCopyManager.m_bIsCanAutoFight)
        {
            if (CopyManager.MyCopyManager.IsShowAutoFight)
            {
                if (MultiplayManager.Instance.MembersInRoom.Count > 0)//如果当前的状态是处于组队状态 则不显示按钮
                {
                    if (btn_Auto.gameObject.activeSelf)
                    {
                        btn_Auto.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!btn_Auto.gameObject.activeSelf)
                    {
                        btn_Auto.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (btn_Auto.gameObject.activeSelf)
                {
                    btn_Auto.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (btn_Auto.gameObject.activeSelf)
            {
                btn_Auto.gameObject.SetActive(false);
            }
        }
        base.FixedUpdate();
    }
    /// <summary>
    /// Only copy type 9 shows the counter, one-based: m_nCurrentFloor 0 shows 1. Other types leave
    /// go_LayerNum as it was. The replacement text is set before Key, so the new number is in place
    /// when the key is assigned.
    /// </summary>
    void OnEnterAionFloor()
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 9)
        {
            if (null != go_LayerNum)
            {
                go_LayerNum.SetActive(true);
                if (null != loc_layerNum)
                {
                    loc_layerNum.RepacleText = new string[]{
                            (CopyManager.MyCopyManager.m_nCurrentFloor+1).ToString()
                        };
                    loc_layerNum.Key = "LayerNum";
                }
            }
        }
    }
}
