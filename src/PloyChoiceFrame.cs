/*
 * Drives the challenge-copy HUD: hero stat and currency labels, a collapsible role menu and task
 * panel, and a choice panel for picking front strategies before each turn. State comes in through
 * events on Hero, CopyManager, GameSceneManager and GlobalTools. These are subscribed partly in
 * Start and partly in OnLoad, and all are removed in OnDestroy. The choice panel opens only while
 * CopyManager's m_bTurnBegin is false. Collapsing the menu is tweened and finished in OnScailEnd,
 * and button-grid layout is deferred to FixedUpdate through the repositionBtn flag.
 */
using Protocol;
using System;
using UnityEngine;

public class PloyChoiceFrame : IFrame
{

    /// <summary>
    /// Whether the role menu grid is expanded; btn_scailMenu toggles it and HideMenu forces it
    /// false.
    /// </summary>
    private bool m_ShowMenu = false;
    /// <summary>
    /// Whether the task panel is slid in; OnEnterScene sets it false, so each new scene starts with
    /// the panel out of view.
    /// </summary>
    private bool m_ShowTask = true;

    public UILocalize loc_Title;
    public UILabel lb_MyPV;
    public UIEventListener btn_Rule;
    public UIEventListener btn_Close;
    public UIPloyChoiceSlot[] slots;
    public UILabel lb_Cost;
    public UIEventListener btn_Start;
    public UIEventListener btn_Open;
    public GameObject go_Choice;
    public UICheckbox[] checks;
    public UIEventListener btn_Leaver;
    public UILabel lb_Name;
    public UISprite icon;
    public UILabel lb_lv;
    public UISlider2 sd2HP;
    public UISlider2 sd2MP;
    public UILabel lb_VIP;
    public UILabel LB_fp;
    public UIEventListener[] btns;
    public UIEventListener btn_ScailTask;
    public GameObject Go_Task;
    public UIEventListener btn_scailMenu;
    public UILocalize loc_Speed;
    public GameObject go_SkillFx;
    public UIEventListener btn_Refresh;
    public UILabel lb_God;
    public UILabel lb_Dimand;
    public UIEventListener btn_Add;
    public UIEventListener btn_Role;
    /// <summary>
    /// Showing any frame other than ID_REALLY_FUBEN_MAIN_FRAME collapses the role menu.
    /// </summary>
    private void OnUIActive(ID_FRAME id)
    {
        if (id != ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME)
        {
            HideMenu();
        }
    }
    protected override void Start()
    {
        go_Choice.SetActive(false);
        GlobalTools.Instance.onShowUI += OnUIActive;
        // MenuPos must be captured before the grid is ever collapsed, because both expanding and
        // the collapse tween return the grid to this position.
        MenuPos = gridMenu.transform.localPosition;
        NGUITools.StopParticleSystem(gridMenu.gameObject);
        base.Start();
        // In a guider session this goes straight back to login; otherwise a confirmation box is
        // shown with OnLeave passed as its callback.
        btn_Leaver.onClick += delegate(GameObject go)
        {
            if (Game.Instance.IsGuider)
                Game.Instance.GoLogin(false);
            else
                MessageBox.Show("tip", "LeaveChallengeTip", null, null, OnLeave, null, false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
        };
        btn_scailMenu.onClick += OnScaleMenu;
        btn_ScailTask.onClick += OnScaleTask;

        Hero.OnStartMove += HideMenu;
        // Closing the choice panel re-shows btn_Open only when the turn has not begun; FixedUpdate
        // applies the same rule every step.
        btn_Close.onClick += delegate(GameObject go)
        {
            go_Choice.SetActive(false);
            if (!CopyManager.MyCopyManager.m_bTurnBegin)
                btn_Open.gameObject.SetActive(true);
        };
        // Before showing the panel, every slot's cost label is refreshed from
        // GetFrontStrategyNeedPoint. All checkboxes are cleared even when the turn has already
        // begun and the panel stays shut.
        btn_Open.onClick += delegate(GameObject go)
        {
            if (!CopyManager.MyCopyManager.m_bTurnBegin)
            {
                foreach (var item in slots)
                {
                    item.lb_Num.text = CopyManager.MyCopyManager.GetFrontStrategyNeedPoint().ToString();
                }
                go_Choice.SetActive(true);
            }
            foreach (var item in checks)
            {
                item.isChecked = false;
            }
        };

        btn_Start.onClick += delegate(GameObject go)
        {
            CopyManager.MyCopyManager.ApplyStartRound();
            go_Choice.SetActive(false);
        };
        CopyManager.MyCopyManager.onChallengeBattleInfoChanged += UpdateCur;
        foreach (var item in checks)
        {
            item.isChecked = false;
        }

        go_SkillFx.SetActive(false);

        btn_Rule.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENGE_DES_FRAME);
        };
        btn_Refresh.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
            CommonUIManager.Instance.Recheck = 13;
        };
        btn_Add.onClick += delegate(GameObject go)
        {
            CopyManager.MyCopyManager.ApplyBuyStrategyPoint();
        };

        // Fills the hero labels once at start; after this, OnAttrDataChanged runs only when Hero
        // raises onAttrDataChanged or a scene is entered.
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
    }

    /// <summary>
    /// Removes each of the eight event handlers added in Start and OnLoad.
    /// </summary>
    void OnDestroy()
    {
        Hero.OnStartMove -= HideMenu;
        CopyManager.MyCopyManager.onChallengeBattleInfoChanged -= UpdateCur;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        Hero.onMissionChanged -= UpdateBtn;
        GameSceneManager.onEnterScene -= OnEnterScene;
        Hero.onGotNewSkill -= onGotNewSkill;
        CopyManager.MyCopyManager.onRefreshChallengeInfo -= UpdateChallengeStatusDes;
        GlobalTools.Instance.onShowUI -= OnUIActive;
    }
    void onGotNewSkill()
    {
        // Resets go_SkillFx when a new skill is gained; OnShowSkill deactivates it on the next
        // click of the skill button.
        NGUITools.ResetGameObject(go_SkillFx);

    }
    void OnLeave(params object[] args)
    {
        Game.Instance.bIsChallenge = true;
        CopyManager.MyCopyManager.LeaveCopy();
    }
    /// <summary>
    /// Subscribes the remaining events and binds menu buttons by position: btns[0] and btn_Role
    /// open the role view, btns[1] skills, btns[2] the strength-level frames and btns[3] the
    /// package and insert frames, so btns needs at least four entries.
    /// </summary>
    public override void OnLoad()
    {
        Hero.onAttrDataChanged += OnAttrDataChanged;
        btns[0].onClick += OnShowRole;
        btn_Role.onClick += OnShowRole;
        btns[1].onClick += OnShowSkill;
        btns[2].onClick += OnShowSoul;
        btns[3].onClick += OnShowRefresh;
        Hero.onMissionChanged += UpdateBtn;
        GameSceneManager.onEnterScene += OnEnterScene;
        Hero.onGotNewSkill += onGotNewSkill;
        CopyManager.MyCopyManager.onRefreshChallengeInfo += UpdateChallengeStatusDes;
        base.OnLoad();
    }
    /// <summary>
    /// On each scene entry the task panel slides out, the choice panel and skill effect are hidden,
    /// and checkboxes are cleared. All other UI is hidden unless GameTipManager is still showing a
    /// tip after ShowQeque.
    /// </summary>
    public override void OnEnterScene()
    {
        UpdateBtn();
        m_ShowTask = false;
        UpdateTaskShow();

        go_SkillFx.SetActive(false);
        go_Choice.SetActive(false);
        foreach (var item in checks)
        {
            item.isChecked = false;
        }
        GameTipManager.instance.ShowQeque();
        if (!GameTipManager.instance.IsShow)
        {
            CommonUIManager.Instance.HideAll();
        }
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
    }
    /// <summary>
    /// Runs after the role frame is shown: it hides the frame's Package button, shows its Detail
    /// button and, when the package frame exists, refreshes that frame's hints.
    /// </summary>
    void OnShowRoleCallBack()
    {

        RoleFrame f = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
        f.btn_Package.gameObject.SetActive(false);
        f.btn_Detail.gameObject.SetActive(true);
        IFrame pacFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
        if (null != pacFrame)
        {
            PackageFrame pac = pacFrame as PackageFrame;
            pac.RefreshHint();
        }
    }

    void OnShowRole(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, OnShowRoleCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.Recheck = 0;
    }
    void OnShowSkill(GameObject go)
    {
        if (go_SkillFx.activeSelf)
        {
            go_SkillFx.SetActive(false);
        }
        SkillManager.MySkill.ApplyOpenSkillUI();
    }
    void OnShowSoulCallBack()
    {
        StrengthLevelFrame f = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame detial = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
        // Both ShowUI calls in OnShowSoul pass this callback. The null checks keep it from acting
        // while GetFrame returns null for either frame; once both exist, the detail frame shows
        // the slot that is active in the level frame.
        if (null != detial && null != f)
        {
            detial.ShowSlot(f.GetActiveSlot());
        }
    }
    void OnShowSoul(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnShowSoulCallBack);
        CommonUIManager.Instance.Recheck = 3;
    }
    void OnShowRefresh(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME);
        CommonUIManager.Instance.Recheck = 10;
    }
    void OnShowInsert(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME);
        CommonUIManager.Instance.Recheck = 10;
    }
    void OnScaleMenu(GameObject go)
    {
        // The menu toggles only while Hero.MyHero.EnableRoleMenu allows it; otherwise the click is
        // ignored and m_ShowMenu is unchanged.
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

    void UpdateTaskShow()
    {
        // Slides the task panel to x 160 when shown or x -100 when hidden over half a second, and
        // turns the toggle button 180 degrees while the panel is hidden.
        Vector3 pos = m_ShowTask ? new Vector3(160, 0, 0) : new Vector3(-100f, 0, 0);
        TweenPosition.Begin(Go_Task, 0.5f, pos);

        btn_ScailTask.transform.localRotation = m_ShowTask ? Quaternion.identity : Quaternion.Euler(0, 0, 180);
    }
    void ShowTask()
    {
        m_ShowTask = true;
        UpdateTaskShow();
    }

    void HideMenu()
    {
        m_ShowMenu = false;
        UpdateMenuShow();
    }
    Vector3 MenuPos;
    public chatInforScript chatScript;
    /// <summary>
    /// The chat view is hidden whenever the menu is expanded. Expanding snaps the grid back to
    /// MenuPos at full scale, then tweens it to the local origin over 0.2 seconds while the button
    /// turns -45 degrees. Collapsing tweens the grid back to MenuPos and leaves the shrinking to
    /// OnScailEnd.
    /// </summary>
    void UpdateMenuShow()
    {
        chatScript.gameObject.SetActive(!m_ShowMenu);
        if (m_ShowMenu)
        {
            gridMenu.Reposition();
            NGUITools.PlayParticleSystem(gridMenu.gameObject);
            gridMenu.transform.localPosition = MenuPos;
            gridMenu.transform.localScale = Vector3.one;
            TweenPosition.Begin(gridMenu.gameObject, 0.2f, Vector3.zero);
            TweenRotation.Begin(btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0, 0, -45));
        }
        else
        {
            NGUITools.StopParticleSystem(gridMenu.gameObject);
            // An inactive grid would not advance a tween, so in that case OnScailEnd is called
            // directly instead of through callWhenFinished.
            if (gridMenu.gameObject.activeInHierarchy)
            {
                var post = TweenPosition.Begin(gridMenu.gameObject, 0.2f, MenuPos);
                TweenRotation.Begin(btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0, 0, 0));
                // callWhenFinished holds a method name sent to eventReceiver, so renaming
                // OnScailEnd breaks the collapse unless this string changes too.
                post.eventReceiver = base.gameObject;
                post.callWhenFinished = "OnScailEnd";
            }
            else
                OnScailEnd(null);
        }
    }

    /// <summary>
    /// Finishes a collapse by moving the grid onto the menu button at zero scale, which hides it
    /// until the next expand resets its position and scale.
    /// </summary>
    void OnScailEnd(UITweener t)
    {
        gridMenu.transform.position = btn_scailMenu.transform.position;
        gridMenu.transform.localScale = Vector3.zero;
        btn_scailMenu.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Receives the atlas found for the hero's icon name and applies the atlas and sprite name
    /// together.
    /// </summary>
    void OnHeroIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Returns before touching any label while the hero has no role data yet.
        if (Hero.MyHero.myRoleData == null) return;
        if (lb_Name.text != Hero.MyHero.Name)
        {
            lb_Name.text = Hero.MyHero.Name;
        }
        if (icon.spriteName != Hero.MyHero.IconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnHeroIconLoaded);
        }
        lb_lv.text = Hero.MyHero.Level.ToString();
        sd2HP.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        sd2MP.Set(Hero.MyHero.MP, Hero.MyHero.MaxMP);

        string txtGem = string.Empty;
        // Amounts above 10,000,000 are shown in thousands with a K suffix: with integer values,
        // 12,345,678 gives "12345K", while exactly 10,000,000 is shown in full.
        if (Hero.MyHero.Gem > 10000000)
        {
            txtGem = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
            txtGem = Hero.MyHero.Gem.ToString();
        if (lb_Dimand.text != txtGem)
        {
            lb_Dimand.text = txtGem;
        }
        string txtGold = string.Empty;
        if (Hero.MyHero.Gold > 10000000)
        {
            txtGold = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
            txtGold = Hero.MyHero.Gold.ToString();
        if (lb_God.text != txtGold)
        {
            lb_God.text = txtGold;
        }

        // The VIP label's collider is enabled only for a VIP level above zero, so the label can be
        // clicked only when it shows text such as "VIP.3".
        if (Hero.MyHero.myRoleData.mVIPLevel > 0)
        {
            BoxCollider2D b = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            b.enabled = true;
            lb_VIP.text = "VIP." + Hero.MyHero.myRoleData.mVIPLevel.ToString();
        }
        else
        {
            BoxCollider2D b = lb_VIP.gameObject.GetComponent<BoxCollider2D>();
            b.enabled = false;
            lb_VIP.text = string.Empty;
        }
        LB_fp.text = Hero.MyHero.mFightPower.ToString();
        // A level change re-runs UpdateBtn, except in a guider session.
        if (!Game.Instance.IsGuider && type == Hero.E_ATTR_DATA.LEVEL)
        {
            UpdateBtn();
        }
    }

    /// <summary>
    /// Refreshes the mission buttons when role data exists, then sets repositionBtn so that
    /// FixedUpdate lays out the menu grid on its next step.
    /// </summary>
    void UpdateBtn()
    {
        if (Hero.MyHero.myRoleData != null)
        {
            MissionPlane.Instance.UpdateMisstionBtn();
        }
        CheckSluiceGo();
        repositionBtn = true;
    }
    bool repositionBtn = false;
    public UIGridInverse gridMenu;
    protected override void FixedUpdate()
    {
        // Several UpdateBtn calls before the next fixed step cause only one grid layout.
        if (repositionBtn)
        {
            repositionBtn = false;

            gridMenu.repositionNow = true;
        }
        // Keeps btn_Open visible exactly while the turn has not begun and the choice panel is
        // closed, calling SetActive only when the state differs.
        bool show = !CopyManager.MyCopyManager.m_bTurnBegin && !go_Choice.activeSelf;
        if (btn_Open.gameObject.activeSelf != show)
            btn_Open.gameObject.SetActive(show);
        base.FixedUpdate();

    }
    void UpdateChallengeStatusDes()
    {
        if (string.IsNullOrEmpty(CopyManager.MyCopyManager.FastName))
        {
            loc_Speed.Key = string.Empty;
        }
        else
        {
            // FastTime is read as seconds and shown as minutes and seconds: 125 becomes
            // "00:02:05", which is parsed as a clock time and formatted as "02:05", so any hours
            // are dropped.
            TimeSpan time = new TimeSpan(0, 0, CopyManager.MyCopyManager.FastTime);
            loc_Speed.RepacleText = new string[] { CopyManager.MyCopyManager.FastName, Convert.ToDateTime(time.ToString()).ToString("mm:ss") };
            loc_Speed.Key = "ChallengeStatusDes";
        }
    }
    /// <summary>
    /// Each activation refreshes the turn and point labels, slot costs, the fastest-clear line and
    /// the mission buttons.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            UpdateCur();
            foreach (var item in slots)
            {
                item.lb_Num.text = CopyManager.MyCopyManager.GetFrontStrategyNeedPoint().ToString();
            }

            UpdateChallengeStatusDes();
            UpdateBtn();
        }
    }

    /// <summary>
    /// Packs the checkboxes into a byte, with the first checkbox at bit 3 and each following one a
    /// bit lower. With checks 0 and 2 ticked, the value is 8 | 2 = 10, which is passed to
    /// SetFrontStrategy.
    /// </summary>
    void OnActivate(bool bCheck)
    {
        byte a = 0;
        int b = 3;
        for (int c = 0; c < checks.Length; c++)
        {
            if (checks[c].isChecked)
            {
                a |= (byte)(1 << b);
            }
            b--;
        }
        CopyManager.MyCopyManager.SetFrontStrategy(a);
    }

    void OnAutoFight(bool bCheck)
    {
        CopyManager.MyCopyManager.m_bAutoChallenge = bCheck;
    }

    void OnAutoRecover(bool bCheck)
    {
        CopyManager.MyCopyManager.m_bAutoRecover = bCheck;
    }

    void OnChangeSet(int[] args)
    {

    }

    void UpdateCur()
    {
        // The turn is shown one-based, so m_nCurrentTurn 0 is titled as turn 1. lb_Cost reads
        // needed points over available points, so 3 needed with 5 available shows "3/5".
        loc_Title.RepacleText = new string[] { (CopyManager.MyCopyManager.m_nCurrentTurn + 1).ToString() };
        loc_Title.Key = "PolyTitle";
        lb_MyPV.text = string.Format("{0}", CopyManager.MyCopyManager.m_nStrategyPoint);
        lb_Cost.text = string.Format("{0}/{1}", CopyManager.MyCopyManager.GetAllFrontStrategyNeedPoint(), CopyManager.MyCopyManager.m_nStrategyPoint);
    }
}
