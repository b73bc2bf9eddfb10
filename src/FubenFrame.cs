/*
 * Drives a copy-selection window with six modes (single, hero, multi, limited, demon square, demon
 * gallery). SetType records the mode in the static m_fubenType, asks CopyManager or Game for data
 * and fills the left group panel. When a group page is shown, groupPannel calls the mode's page
 * handler. That handler fills the right copy panel and selects its first slot, whose select
 * handler writes the detail labels in infors. Two flags, reLeftToEnd and reRigthToEnd, defer
 * scrolling and target selection to LateUpdate, after the panels are rebuilt. CopyManager events
 * feed refreshes, the wait timer and clean-out results back in.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The three buttons, the detail labels and both panels are shared by all modes, so each Show
/// method re-keys and re-shows them every time the mode changes.
/// </summary>
public class FubenFrame : IFrame
{
    public UILocalize loc_Title;
    public UILocalize loc_gp;
    /// <summary>
    /// Detail label slots: 0 is the output or stamina line, 1 the count limit, 2 the level need and
    /// 3 the description. Slot 4 holds the wait timer or the fastest-pass record, and slot 5 holds
    /// the buy count or the material drop, depending on the mode.
    /// </summary>
    public UILocalize[] infors;
    /// <summary>
    /// Shown only while slot 4 has something to say: during a multi-player sign-up wait, or when a
    /// hero copy has a fastest-pass record.
    /// </summary>
    public GameObject blackOnforRoot;
    public UILocalize loc_copyTitle;
    /// <summary>
    /// Button slots: 0 resets elite copies, 1 enters, signs up, stops or buys, and 2 sweeps,
    /// creates or enters. Which meaning applies depends on m_fubenType at click time.
    /// </summary>
    public UIEventListener[] btns;
    public UILocalize[] btn_text;
    /// <summary>
    /// Left panel of copy groups; its OnPage callback is swapped to the current mode's page handler
    /// by each Show method.
    /// </summary>
    public UIDyGridPannel groupPannel;
    /// <summary>
    /// Right panel of copies for one group; its children carry UIFuben and UICheckbox, and the
    /// checked child is the current selection.
    /// </summary>
    public UIDynamicListDragPannel copyPannel;
    bool repostion = false;
    bool reSelect = false;
    /// <summary>
    /// Group of the page last shown in hero mode; the reset cost, reset count and reset request all
    /// use it. The other page handlers pass it through without updating it.
    /// </summary>
    private int groupId = -1;

    /// <summary>
    /// Recovery countdown label for demon square; UpdateTime writes it only while it is active, and
    /// only the demon square select handler activates it.
    /// </summary>
    public UILabel lb_Time;

    /// <summary>
    /// Holds the last non-null parameter array given to OnMutiSelect, so a call with null can take
    /// it back once.
    /// </summary>
    int[] SelectParam;
    /// <summary>
    /// Set when the group panel was just rebuilt; LateUpdate clears it and scrolls the group panel
    /// to the target group or to the end. The set in each Show method is wrapped in Game's mutex.
    /// </summary>
    bool reLeftToEnd = false;
    /// <summary>
    /// Set by every page handler after refilling the copy panel; LateUpdate clears it, resets the
    /// panel and checks the target copy or the first slot.
    /// </summary>
    bool reRigthToEnd = false;

    /// <summary>
    /// Static, so the last chosen mode outlives this instance and is what the button, refresh and
    /// timer handlers switch on.
    /// </summary>
    public static FubenFrameType m_fubenType = FubenFrameType.SINGLE_MAN;
    /// <summary>
    /// Reused one-element list of the selected copy for the clean-out check; the click handlers
    /// clear it first, so at most one ID is sent per click.
    /// </summary>
    private List<int> cleanCopyList = new List<int>();
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// The integer frame parameter is cast straight to FubenFrameType, so callers must pass one of
	/// that enum's values.
	/// </summary>
	public override void SetParam (int param)
	{
		base.SetParam (param);
		SetType ((FubenFrameType)param);
	}

    /// <summary>
    /// Each mode refreshes CopyManager data and then shows its panel. The exception is single and
    /// hero mode while online: there the hourglass is shown and copy info is requested, and drawing
    /// waits for OnRefresh, which runs from onRefreshCopy.
    /// </summary>
    public void SetType(FubenFrameType type)
    {
        lb_Time.gameObject.SetActive(false);
        m_fubenType = type;
        switch (type)
        {
            case FubenFrameType.SINGLE_MAN:
                // Online, the panel is drawn later by OnRefresh when the server answers; offline,
                // it is drawn at once from local data.
                if (Game.Instance.NetWorkOk())
                {
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                    Game.Instance.GetCopyInfo(true);
                }
                else
                {
                    ShowSingleMan();
                }
                break;
            case FubenFrameType.Muti_MAN:
                {
                    CopyManager.MyCopyManager.UpdateCopy();
                    ShowMutiMan();
                }
                break;
		case FubenFrameType.LIMIT_COPY:
				{
					CopyManager.MyCopyManager.UpdateCopy();
					ShowLimitMan();
				}
				break;
            case FubenFrameType.DEMON_SQUARE:
                {
                    CopyManager.MyCopyManager.UpdateCopy();
                    CopyManager.MyCopyManager.ApplyDemonSquareInfo();
                    ShowDemonSquare();
                }
                break;
            // Unlike hero mode, demon gallery both requests fresh copy and hero-copy info and
            // draws immediately. If newer data arrives, OnRefresh has no case for this mode and
            // will not redraw it.
            case FubenFrameType.DEMON_GALLERY:
                {
                    CopyManager.MyCopyManager.UpdateCopy();
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                    Game.Instance.GetCopyInfo(true);
                    Game.Instance.GetHeroCopyInfo();
                    ShowDemonGallery();
                }
                break;
            case FubenFrameType.SINGLE_HERO:
                if (Game.Instance.NetWorkOk())
                {
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                    Game.Instance.GetCopyInfo(true);
                    Game.Instance.GetHeroCopyInfo();
                }
                else
                {
                    ShowSingleManHero();
                }
                break;
        }
        
        reSelect = true;
    }
	
	
	
	
	private void OnClose(GameObject go)
	{
		CommonUIManager.Instance.HideAll();
	}

	
	
	
	
	
    /// <summary>
    /// Button and CopyManager handlers are subscribed here and removed in OnDestroy. onRefreshCopy
    /// and onRefreshMultiCopy are added in OnLoad instead, but OnDestroy removes them too.
    /// </summary>
    protected override void Start()
    {
        Hero.onAttrDataChanged += OnAttrDataChanged;
        btns[0].onClick += OnClick0;
        btns[1].onClick += OnClick1;
        btns[2].onClick += OnClick2;
        CopyManager.MyCopyManager.onApplyMultiGame += onApplyMultiGame;
        CopyManager.MyCopyManager.onRequestCleanOut += onRequestCleanOut;
        CopyManager.MyCopyManager.onRefreshDemonCopy += UpdateTime;
        base.Start();
    }
	
	
	
	
	
	
    /// <summary>
    /// Every handler added in Start and OnLoad is removed here, so CopyManager and Hero keep no
    /// references to a destroyed frame.
    /// </summary>
    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        btns[0].onClick -= OnClick0;
        btns[1].onClick -= OnClick1;
        btns[2].onClick -= OnClick2;
        CopyManager.MyCopyManager.onApplyMultiGame -= onApplyMultiGame;
        CopyManager.MyCopyManager.onRequestCleanOut -= onRequestCleanOut;
        CopyManager.MyCopyManager.onRefreshCopy -= OnRefresh;
        CopyManager.MyCopyManager.onRefreshMultiCopy -= OnRefreshMulti;
        CopyManager.MyCopyManager.onRefreshDemonCopy -= UpdateTime;
    }
	
	
	
	
	private void OnStopApply(GameObject go)
	{
		CopyManager.MyCopyManager.StartMultiCopy();
	}
	
	
	
	
	
    /// <summary>
    /// Runs each frame from Update in multi and limited mode, and also on CopyManager's apply
    /// event. It toggles the wait display and flips button 1 between stop and sign-up.
    /// </summary>
    private void onApplyMultiGame()
    {
        // A sign-up counts as pending only when CopyManager is applying, the apply is not for
        // demon square, and a start time is recorded. OnClick1 and the multi and limited Show
        // methods test the same three conditions.
        if (CopyManager.MyCopyManager.m_bIsApplying && !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare && CopyManager.MyCopyManager.m_bStartApplyTime != 0)
        {
            if (!blackOnforRoot.gameObject.activeSelf)
            {
                blackOnforRoot.gameObject.SetActive(true);
            }
            
            RefreshTime();
            btn_text[1].Key = "btn_Stop";
        }
        else
        {
            if (blackOnforRoot.gameObject.activeSelf)
            {
                blackOnforRoot.gameObject.SetActive(false);
            }
            btn_text[1].Key = "SignUp";

        }
    }
    
	
	
	
	
    /// <summary>
    /// A start time of 0 means no wait is recorded, and the label is then left as it was.
    /// </summary>
    private void RefreshTime()
    {
        float ti = CopyManager.MyCopyManager.m_bStartApplyTime;
        if (ti != 0)
        {
            // Elapsed seconds are truncated to int. For example, Time.time 125.4 with start 50
            // gives 75 seconds, shown as 0 hours, 1 minute, 15 seconds.
            System.TimeSpan t = new TimeSpan(0, 0, (int)(Time.time - ti));
            string name = CopyManager.MyCopyManager.GetCopyName(CopyManager.MyCopyManager.m_nMultiGameCopyID);
	    name = Localization.instance.Get(name);
            infors[4].RepacleText = new string[] { name, t.Hours.ToString(), t.Minutes.ToString(), t.Seconds.ToString() };
            infors[4].Key = "MutiFubenWaitTime";
	
	    if(!infors[4].gameObject.activeSelf)
		    infors[4].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Only multi and limited mode need per-frame text; the other modes change labels only on
    /// selection or refresh.
    /// </summary>
    private void UpdateText()
    {
        switch (m_fubenType)
        {
            case FubenFrameType.Muti_MAN:
            case FubenFrameType.LIMIT_COPY:
                onApplyMultiGame();
                break;
        }
    }
    /// <summary>
    /// Scans the copy panel for the first checked checkbox and returns its copy ID, or -1 when
    /// nothing is checked. That -1 is passed as is to EnterCopy, the clean-out check and the
    /// multi-game apply calls.
    /// </summary>
    private int SelectId
    {
        get
        {
            int select = -1;
            UIFuben[] fubenArray = copyPannel.gameObject.GetComponentsInChildren<UIFuben>();
            foreach (UIFuben f in fubenArray)
            {
                UICheckbox check = f.gameObject.GetComponent<UICheckbox>();
                if (check.isChecked)
                {
                    select = f.CopyId;
                    break;
                }
            }
            return select;
        }
    }

    /// <summary>
    /// Same scan as SelectId but returns the component itself, or null. Every select handler uses
    /// it and returns early on null.
    /// </summary>
    private UIFuben SelectFuben
    {
        get
        {
            UIFuben[] fubenArray = copyPannel.gameObject.GetComponentsInChildren<UIFuben>();
            foreach (UIFuben f in fubenArray)
            {
                UICheckbox check = f.gameObject.GetComponent<UICheckbox>();
                if (check.isChecked)
                {
                    return f;
                }
            }
            return null;
        }
    }
    

    /// <summary>
    /// Only hero mode reacts; the reset cost for the current groupId decides between the confirm
    /// box and a no-reset notice.
    /// </summary>
    private void OnClick0(GameObject go)
    {
        cleanCopyList.Clear();
        switch (m_fubenType)
        {
            case FubenFrameType.SINGLE_HERO:
                {
                    // A cost of 0 or less means nothing needs resetting. Otherwise the message box
                    // shows the cost, the resets used and the maximum, and it calls
                    // OnResetEliteCopyStatus if confirmed.
                    int tns = CopyManager.MyCopyManager.GetResetEliteCopyMoney(groupId);

                    if (tns > 0)
                    {
                        MessageBox.Show("tip", "FubenResetTip", new string[] { tns.ToString(), CopyManager.MyCopyManager.GetResetEliteCopyTime(groupId).ToString(), CopyManager.MyCopyManager.ResetEliteCopyMaxTime.ToString() }, null, OnResetEliteCopyStatus);
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("NoNeedReset", null);
                    }
                    break;
                }
        }
    }
    
	
	
	
	/// <summary>
	/// Button 2 enters in gallery mode, asks for a clean-out check in the two single modes, and
	/// creates a game in multi, demon square and limited mode.
	/// </summary>
	private void OnClick2(GameObject go)
    {
        cleanCopyList.Clear();
        switch (m_fubenType)
        {
            case FubenFrameType.DEMON_GALLERY:
                CopyManager.MyCopyManager.EnterCopy(SelectId, true);
                break;
            case FubenFrameType.SINGLE_MAN:
                if (Hero.MyHero.EnableSaoDang())
                {
                    // The sweep result comes back through onRequestCleanOut, which opens the
                    // detail frame only if CopyManager reports a copy that can be swept.
                    cleanCopyList.Add(SelectId);
                    CopyManager.MyCopyManager.GetCopyCanCleanout(cleanCopyList);
                }
                else
                {
                    object[] obj = new object[] { "CleanoutFail", null, true };

                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, obj);
                }
                break;
            case FubenFrameType.SINGLE_HERO:
                if (Hero.MyHero.EnableSaoDang())
                {
                    // Hero sweeps also need VIP level 6 or higher; below that the click does
                    // nothing and shows no message.
                    if (Hero.MyHero.myRoleData.mVIPLevel >= 6)
                    {
                        cleanCopyList.Add(SelectId);
                        CopyManager.MyCopyManager.GetCopyCanCleanout(cleanCopyList);
                    }
                }
                else
                {
                    object[] obj = new object[] { "CleanoutFail", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, obj);
                }
                break;
            case FubenFrameType.Muti_MAN:
            case FubenFrameType.DEMON_SQUARE:
		    case FubenFrameType.LIMIT_COPY:
                CopyManager.MyCopyManager.ApplyCreateMultiGame(SelectId);
                break;
        }
    }
    
	
	
	
	/// <summary>
	/// Callback of the reset confirm box; it resets the group in groupId at the time of
	/// confirmation.
	/// </summary>
	private void OnResetEliteCopyStatus(object[] args)
    {
        CopyManager.MyCopyManager.ResetEliteCopyStatus(groupId);
    }
    
	
	
	
	
    /// <summary>
    /// In multi and limited mode the same button either stops a pending sign-up or signs up for the
    /// selected copy, using the pending test from onApplyMultiGame.
    /// </summary>
    private void OnClick1(GameObject go)
    {
        switch (m_fubenType)
        {
            case FubenFrameType.SINGLE_MAN:
            case FubenFrameType.SINGLE_HERO:
                CopyManager.MyCopyManager.EnterCopy(SelectId, true);
                break;
            case FubenFrameType.Muti_MAN:
		    case FubenFrameType.LIMIT_COPY:
                if (CopyManager.MyCopyManager.m_bIsApplying && !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare && CopyManager.MyCopyManager.m_bStartApplyTime != 0)
                {
                    CopyManager.MyCopyManager.StopApplyJoin();
                }
                else
                {
                    CopyManager.MyCopyManager.ApplyJoinMultiGame(SelectId);
                }
                break;
            case FubenFrameType.DEMON_SQUARE:
                CopyManager.MyCopyManager.ApplyBuyDemonTime();

                break;
        }
    }
	
	
	
	
	
	
	
    /// <summary>
    /// Ignores which attribute changed and always redraws current over maximum stamina as the sum
    /// of two pools. For example, 40 + 10 over 100 + 20 shows 50 and 120.
    /// </summary>
    private void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        loc_gp.RepacleText = new string[] { (Hero.MyHero.GamePoint01 + Hero.MyHero.GamePoint02).ToString(), (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02).ToString() };
        loc_gp.Key = "fubenGP";
    }
    /// <summary>
    /// All buttons start hidden, so none shows until a Show method picks the set for the mode.
    /// </summary>
    public override void OnLoad()
    {
        foreach(UIEventListener e in btns)
        {
            e.gameObject.SetActive(false);
        }
        base.OnLoad();

		CopyManager.MyCopyManager.onRefreshCopy += OnRefresh;
		CopyManager.MyCopyManager.onRefreshMultiCopy += OnRefreshMulti;
		
        // Starts a one-second repeat of UpdateTime for the demon square countdown; UpdateTime
        // filters itself by mode and label state.
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

	
	
	
    /// <summary>
    /// Passes null so OnMutiSelect redraws the checked copy after multi-copy data changes.
    /// </summary>
    private void OnRefreshMulti()
    {
            OnMutiSelect(null);
    }
	
	
	
	
    /// <summary>
    /// Ignored while the frame is inactive. Otherwise it hides the hourglass started by SetType,
    /// re-shows the object and redraws the panel for the current mode.
    /// </summary>
    private void OnRefresh()
    {
        if (!bActive)
        {
            return;
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        // OnActive hides the object when the frame opens, so this call is what makes the online
        // single and hero modes visible.
        gameObject.SetActive(true);
        switch (m_fubenType)
        {
            case FubenFrameType.SINGLE_MAN:
                ShowSingleMan();
                break;
            case FubenFrameType.Muti_MAN:
                ShowMutiMan();
                break;
		case FubenFrameType.LIMIT_COPY:
				ShowLimitMan();
				break;
            case FubenFrameType.SINGLE_HERO:
                ShowSingleManHero();
                break;
            case FubenFrameType.DEMON_SQUARE:
                ShowDemonSquare();
                break;
        }
        
        
        reSelect = true;
    }
	
	
	
	
    /// <summary>
    /// Group and copy lookups in this mode all use category 2. Button 1 enters and button 0 stays
    /// hidden, although OnClick0 is wired for reset in this mode.
    /// </summary>
    private void ShowSingleManHero()
    {
        loc_Title.Key = "SingleManHero";
        btns[0].gameObject.SetActive(false);
        btns[1].gameObject.SetActive(true);
        btns[2].gameObject.SetActive(false);
        UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            Color clr = w.color;
            // Button 2 is drawn at full alpha only with VIP level 1 or more and sweeping enabled;
            // otherwise it is faded to 0.15.
            clr.a = (Hero.MyHero.myRoleData.mVIPLevel >= 1 && Hero.MyHero.EnableSaoDang()) ? 1 : 0.15f;
            w.color = clr;
        }
        btn_text[0].Key = "FubenReset";
        btn_text[1].Key = "Enter";
        btn_text[2].Key = "btn_SaoDang";

        // One grid cell is created per group ID, and cell i is bound to groupIDs[i], so both lists
        // have the same length.
        List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(2);
        groupPannel.Create(groupIDs.Count);
        List<GameObject> fubenGrids = groupPannel.Childs;

        for (int i = 0; i < fubenGrids.Count; i++)
        {
            GameObject go = fubenGrids[i];
            UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
            fg.SetGroup(groupIDs[i], 2);
        }
        groupPannel.OnPage = OnSingleHeroPage;
        // The flag write is wrapped in Game's mutex; LateUpdate uses the same lock when it clears
        // the flag.
        Game.EnterMutex();
        reLeftToEnd = true;
        Game.RealseMutex();
    }
	
	
	
	
	
    /// <summary>
    /// Single mode uses category 1 for all lookups. Sweeping is button 2 and is faded to 0.15 when
    /// EnableSaoDang is false, though it stays clickable and OnClick2 then shows a failure notice.
    /// </summary>
    private void ShowSingleMan()
    {
        loc_Title.Key = "SingleManFuben";
        btns[0].gameObject.SetActive(false);
        btns[1].gameObject.SetActive(true);
        btns[2].gameObject.SetActive(true);
        UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            Color clr = w.color;
            clr.a = (Hero.MyHero.EnableSaoDang()) ? 1 : 0.15f;
            w.color = clr;
        }
        btn_text[1].Key = "Enter";
        btn_text[2].Key = "btn_SaoDang";
        List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(1);
        groupPannel.Create(groupIDs.Count);
        List<GameObject> fubenGrids = groupPannel.Childs;

        for(int i = 0; i < fubenGrids.Count; i++)
        {
            GameObject go = fubenGrids[i];
            UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
            fg.SetGroup(groupIDs[i], 1);
        }
        groupPannel.OnPage = OnSingleNormalPage;
        Game.EnterMutex();
        reLeftToEnd = true;
        Game.RealseMutex();
    }
	
	
	
	
    /// <summary>
    /// Fills the copy panel for group page i in hero mode and remembers that group in groupId for
    /// the reset buttons.
    /// </summary>
    private void OnSingleHeroPage(int i)
    {
        List<GameObject> groupPannelList = groupPannel.Childs;

        if (groupPannelList.Count < i)
        {
            copyPannel.Create(0);
            return;
        }
        GameObject go = (GameObject)groupPannelList[i];
        UIFubenGroup fg = go.GetComponent<UIFubenGroup>();

        int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 2);

        groupId = fg.GroupID;
        copyPannel.Create(fubenNum);
        List<GameObject> copyList = copyPannel.Childs;
        int fubenGridIndex = 0;

        UIFuben.FirstCanEnter = false;
        // Slots are filled in reverse copy order. With 3 copies, slot 0 gets copy index 2, slot 1
        // index 1 and slot 2 index 0, so the first slot shows the last copy.
        for (int copyIndex = copyList.Count - 1; copyIndex >= 0; copyIndex--)
        {
            GameObject go1 = (GameObject)copyList[fubenGridIndex];

            UIFuben fuben = go1.GetComponent<UIFuben>();

            int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 2, copyIndex);
            fuben.SetFuBen(copyID, 2, groupId,copyIndex);
            UICheckbox check = go1.GetComponent<UICheckbox>();
            check.eventReceiver = gameObject;
            check.alwysFunctionName = "OnSingleHeroSelect";
            int[] p = new int[] { fg.GroupID, copyID, copyIndex }; ;
            check.alwyasParam = p;
            check.Start();

            // Only the first slot is drawn into the detail labels here; the other slots draw
            // theirs when their checkbox fires OnSingleHeroSelect.
            if (fubenGridIndex == 0)
            {
                OnSingleHeroSelect(p);
            }


            fubenGridIndex++;
        }
        reRigthToEnd = true;
    }

    /// <summary>
    /// Same fill as the hero page but with category 7 and the gallery select handler, and without
    /// updating groupId.
    /// </summary>
    private void OnDemonGalleryPage(int i)
    {
        List<GameObject> groupPannelList = groupPannel.Childs;

        if (groupPannelList.Count < i)
        {
            copyPannel.Create(0);
            return;
        }
        GameObject go = (GameObject)groupPannelList[i];
        UIFubenGroup fg = go.GetComponent<UIFubenGroup>();

        int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 7);

        copyPannel.Create(fubenNum);
        List<GameObject> copyList = copyPannel.Childs;
        int fubenGridIndex = 0;

        UIFuben.FirstCanEnter = false;
        for (int copyIndex = copyList.Count - 1; copyIndex >= 0; copyIndex--)
        {
            GameObject go1 = (GameObject)copyList[fubenGridIndex];

            UIFuben fuben = go1.GetComponent<UIFuben>();

            int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 7, copyIndex);
            fuben.SetFuBen(copyID, 7, groupId, copyIndex);
            UICheckbox check = go1.GetComponent<UICheckbox>();
            check.eventReceiver = gameObject;
            check.alwysFunctionName = "OnDeamonGallerySelect";
            int[] p = new int[] { fg.GroupID, copyID, copyIndex }; ;
            check.alwyasParam = p;
            check.Start();

            if (fubenGridIndex == 0)
            {
                OnDeamonGallerySelect(p);
            }


            fubenGridIndex++;
        }
        reRigthToEnd = true;
    }
    
	
	
	
    /// <summary>
    /// Same fill with category 6, wiring each slot to the demon square select handler.
    /// </summary>
    private void OnDemonSquarePage(int i)
    {
        List<GameObject> groupPannelList = groupPannel.Childs;

        if (groupPannelList.Count < i)
        {
            copyPannel.Create(0);
            return;
        }
        GameObject go = (GameObject)groupPannelList[i];
        UIFubenGroup fg = go.GetComponent<UIFubenGroup>();

        int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 6);

        copyPannel.Create(fubenNum);
        List<GameObject> copyList = copyPannel.Childs;
        int fubenGridIndex = 0;

        UIFuben.FirstCanEnter = false;
        for (int copyIndex = copyList.Count - 1; copyIndex >= 0; copyIndex--)
        {
            GameObject go1 = (GameObject)copyList[fubenGridIndex];

            UIFuben fuben = go1.GetComponent<UIFuben>();

            int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 6, copyIndex);
            fuben.SetFuBen(copyID, 6, groupId, copyIndex);
            UICheckbox check = go1.GetComponent<UICheckbox>();
            check.eventReceiver = gameObject;
            check.alwysFunctionName = "OnDeamonSqureSelect";
            int[] p = new int[] { fg.GroupID, copyID, copyIndex }; ;
            check.alwyasParam = p;
            check.Start();

            if (fubenGridIndex == 0)
            {
                OnDeamonSqureSelect(p);
            }


            fubenGridIndex++;
        }
        reRigthToEnd = true;
    }
	
	
	
	
    /// <summary>
    /// Same fill with category 3; slots call OnMutiSelect, which also serves limited mode.
    /// </summary>
    private void OnMutiPage(int i)
    {
        List<GameObject> groupPannelList = groupPannel.Childs;

        if (groupPannelList.Count < i)
        {
            copyPannel.Create(0);
            return;
        }
        GameObject go = (GameObject)groupPannelList[i];
        UIFubenGroup fg = go.GetComponent<UIFubenGroup>();

        int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 3);

        copyPannel.Create(fubenNum);
        List<GameObject> copyList = copyPannel.Childs;
        int fubenGridIndex = 0;

        UIFuben.FirstCanEnter = false;
        for (int copyIndex = copyList.Count - 1; copyIndex >= 0; copyIndex--)
        {
            GameObject go1 = (GameObject)copyList[fubenGridIndex];

            UIFuben fuben = go1.GetComponent<UIFuben>();

            int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 3, copyIndex);
            fuben.SetFuBen(copyID, 3, groupId, copyIndex);
            UICheckbox check = go1.GetComponent<UICheckbox>();
            check.eventReceiver = gameObject;
            check.alwysFunctionName = "OnMutiSelect";
            int[] p = new int[] { fg.GroupID, copyID, copyIndex }; 
            check.alwyasParam = p;
            check.Start();

            if (fubenGridIndex == 0)
            {
                OnMutiSelect(p);
            }


            fubenGridIndex++;
        }
        reRigthToEnd = true;
    }
	
	
	
	
	
	
	
	
	/// <summary>
	/// Same fill with category 11. Limited copies share OnMutiSelect with multi mode because both
	/// show buy counts and the sign-up timer.
	/// </summary>
	private void OnLimitPage(int i)
	{
		List<GameObject> groupPannelList = groupPannel.Childs;
		
		if (groupPannelList.Count < i)
		{
			copyPannel.Create(0);
			return;
		}
		GameObject go = (GameObject)groupPannelList[i];
		UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
		
		int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 11);
		
		copyPannel.Create(fubenNum);
		List<GameObject> copyList = copyPannel.Childs;
		int fubenGridIndex = 0;
		
		UIFuben.FirstCanEnter = false;
		for (int copyIndex = copyList.Count - 1; copyIndex >= 0; copyIndex--)
		{
			GameObject go1 = (GameObject)copyList[fubenGridIndex];
			
			UIFuben fuben = go1.GetComponent<UIFuben>();
			
			int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 11, copyIndex);
			fuben.SetFuBen(copyID, 11, groupId, copyIndex);
			UICheckbox check = go1.GetComponent<UICheckbox>();
			check.eventReceiver = gameObject;
			check.alwysFunctionName = "OnMutiSelect";
			int[] p = new int[] { fg.GroupID, copyID, copyIndex }; 
			check.alwyasParam = p;
			check.Start();
			
			if (fubenGridIndex == 0)
			{
				OnMutiSelect(p);
			}
			
			
			fubenGridIndex++;
		}
		reRigthToEnd = true;
	}
	
	
	
	
    /// <summary>
    /// Returns at once while reLeftToEnd is still set. So in single mode, page changes that fire
    /// while the group panel is still being positioned do not refill the copy panel.
    /// </summary>
    private void OnSingleNormalPage(int i)
    {
        if (reLeftToEnd)
        {
            return;
        }

        List<GameObject> groupPannelList = groupPannel.Childs;

        if (groupPannelList.Count < i)
        {
            copyPannel.Create(0);
            return;
        }
        GameObject go = (GameObject)groupPannelList[i];
        UIFubenGroup fg = go.GetComponent<UIFubenGroup>();

        int fubenNum = CopyManager.MyCopyManager.GetCopyNumInGroup(fg.GroupID, 1);

        copyPannel.Create(fubenNum);
        List<GameObject> copyList = copyPannel.Childs;
        int fubenGridIndex = 0;

        UIFuben.FirstCanEnter = false; 
        for (int copyIndex = copyList.Count - 1 ; copyIndex >=0; copyIndex--)
        {
            GameObject go1 = (GameObject)copyList[fubenGridIndex];

            UIFuben fuben = go1.GetComponent<UIFuben>();

            int copyID = CopyManager.MyCopyManager.GetCopyID(fg.GroupID, 1, copyIndex);
            fuben.SetFuBen(copyID, 1, groupId, copyIndex);
            UICheckbox check = go1.GetComponent<UICheckbox>();
            check.eventReceiver = gameObject;
            check.alwysFunctionName = "OnSingleNormalSelect";
            int[] p = new int[] { fg.GroupID, copyID, copyIndex }; ;
            check.alwyasParam = p;
            check.Start();

            if (fubenGridIndex == 0)
            {
                OnSingleNormalSelect(p);
            }


            fubenGridIndex++;
        }
        reRigthToEnd = true;
    }
    
	
	
	
	
    /// <summary>
    /// Gallery detail: fixed output key, remaining entry limit, level need and description, with
    /// the wait and buy slots hidden.
    /// </summary>
    private void OnDeamonGallerySelect(int[] param)
    {
        UIFuben f = SelectFuben;
        if (null == f)
        {
            return;
        }
        if (f.CopyId == 0)
        {
            return;
        }

        string name = CopyManager.MyCopyManager.GetCopyName(f.CopyId);

        loc_copyTitle.RepacleText = new string[] { (f.m_index + 1).ToString(), Localization.instance.Get(name) };
        loc_copyTitle.Key = "FubenName";
        infors[0].Key = "DemonGalleryOutPut";

        infors[1].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLimitTime(f.CopyId).ToString()};
        infors[1].Key = "fubenNumLimit";

        infors[2].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLevel(f.CopyId).ToString() };
        infors[2].Key = "fubenLVNeed";

        string desc = CopyManager.MyCopyManager.GetCopyDesc(f.CopyId);
        infors[3].RepacleText = new string[] { Localization.instance.Get(desc) };
        infors[3].Key = "fubenDes";

        infors[4].gameObject.SetActive(false);
        infors[5].gameObject.SetActive(false);
        
        blackOnforRoot.SetActive(false);
    }
	
	
	
	
    /// <summary>
    /// Runs every second and on CopyManager's demon refresh, but only writes when the countdown
    /// label is active and the mode is demon square.
    /// </summary>
    private void UpdateTime()
    {
        if (!lb_Time.gameObject.activeSelf)
            return;

        if (m_fubenType != FubenFrameType.DEMON_SQUARE)
            return;

        // Shows used over maximum as one preformatted string, for example 3 and 5 become "3/5".
        infors[1].RepacleText = new string[] { CopyManager.MyCopyManager.m_nDSTime.ToString()+"/"+CopyManager.MyCopyManager.m_nDSMaxTime };
        infors[1].Key = "fubenNumLimit";
        if (CopyManager.MyCopyManager.IsShowCD)
        {
            // The span to the recovery time is turned into text, parsed back as a DateTime and
            // formatted as minutes and seconds; a span of 00:04:07 shows as 04:07.
            TimeSpan span = CopyManager.MyCopyManager.m_DSRecoverTime - LocalTimeAdjustment.Localtimeadjustment.Now;
            
			lb_Time.text = Convert.ToDateTime(span.ToString()).ToString("mm:ss");
        }
        else
            lb_Time.text = string.Empty;
    }
	
	
	
	
    /// <summary>
    /// Activates the countdown label, which lets UpdateTime start writing to it, then fills the
    /// detail labels the same way as the gallery handler.
    /// </summary>
    private void OnDeamonSqureSelect(int[] param)
    {
        UIFuben f = SelectFuben;
        if (null == f)
        {
            return;
        }
        if (f.CopyId == 0)
        {
            return;
        }

        lb_Time.gameObject.SetActive(true);

        string name = CopyManager.MyCopyManager.GetCopyName(f.CopyId);

        loc_copyTitle.RepacleText = new string[] { (f.m_index + 1).ToString(), Localization.instance.Get(name) };
        loc_copyTitle.Key = "FubenName";
        infors[0].Key = "DemonSquareOutPut";

        infors[1].RepacleText = new string[] { CopyManager.MyCopyManager.m_nDSTime.ToString() + "/" + CopyManager.MyCopyManager.m_nDSMaxTime };
        infors[1].Key = "fubenNumLimit";

        infors[2].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLevel(f.CopyId).ToString() };
        infors[2].Key = "fubenLVNeed";

        string desc = CopyManager.MyCopyManager.GetCopyDesc(f.CopyId);
        infors[3].RepacleText = new string[] { Localization.instance.Get(desc) };
        infors[3].Key = "fubenDes";

        infors[4].gameObject.SetActive(false);
        infors[5].gameObject.SetActive(false);

		
        blackOnforRoot.SetActive(false);
    }
    
	
	
	
	
    /// <summary>
    /// When called with null (from OnRefreshMulti), it takes back and clears the array stored by
    /// the last non-null call. The labels themselves are always rebuilt from the checked UIFuben.
    /// </summary>
    private void OnMutiSelect(int[] param)
    {
        UIFuben f = SelectFuben;

        if (null == f)
        {
            return;
        }
        if (f.CopyId == 0)
        {
            return;
        }
        if (param != null)
        {
            SelectParam = param;
        }
        else
        {
            param = SelectParam;
            SelectParam = null;
        }

        string name = CopyManager.MyCopyManager.GetCopyName(f.CopyId);

        //show fuben name
        loc_copyTitle.RepacleText = new string[] { (f.m_index + 1).ToString(), Localization.instance.Get(name) };
        loc_copyTitle.Key = "FubenName";
		
        string color;
		string itemName= CopyManager.MyCopyManager.GetCopyAwardItem(f.CopyId, out color);
		infors[0].RepacleText = new string[]{"[" + color + "]" + Localization.instance.Get(itemName) + "[-]"};
		infors[0].Key = "MaterialOut";

        //num limit
        infors[1].RepacleText = new string[] { Hero.MyHero.myRoleData.m_SingleCopyStatus[f.CopyId].m_nLeftTime.ToString() };
        infors[1].Key = "fubenNumLimit";

        //level need
        infors[2].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLevel(f.CopyId).ToString() };
        infors[2].Key = "fubenLVNeed";

        //fuben desc
        string desc = CopyManager.MyCopyManager.GetCopyDesc(f.CopyId);
        infors[3].RepacleText = new string[] { Localization.instance.Get(desc) };
        infors[3].Key = "fubenDes";

        infors[4].gameObject.SetActive(false);
        infors[5].gameObject.SetActive(true);
        infors[5].RepacleText = new string[] { Hero.MyHero.myRoleData.m_SingleCopyStatus[f.CopyId].m_nBuyTime.ToString(),Hero.MyHero.myRoleData.m_SingleCopyStatus[f.CopyId].m_nMaxBuyTime.ToString() };
        infors[5].Key = "BuyTimes";
        blackOnforRoot.SetActive(false);
    }
	
	
	
	
	
    /// <summary>
    /// Hero detail: stamina cost, unlimited count, level, description and material drop. Slot 4
    /// shows the fastest clear when one is recorded.
    /// </summary>
    private void OnSingleHeroSelect(int[] param)
    {
        UIFuben f = SelectFuben;
        if (null == f)
        {
            return;
        }
        if (f.CopyId == 0)
        {
            return;
        }

        string name = CopyManager.MyCopyManager.GetCopyName(f.CopyId);

        loc_copyTitle.RepacleText = new string[] { (f.m_index + 1).ToString(), Localization.instance.Get(name) };
        loc_copyTitle.Key = "FubenName";

        infors[0].RepacleText = new string[] { CopyManager.MyCopyManager.CopyNeedGamePoint(f.CopyId).ToString() };
        infors[0].Key = "fubenNeedGP";

        infors[1].RepacleText = new string[] { Localization.instance.Get("unlimit") };
        infors[1].Key = "fubenNumLimit";

        infors[2].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLevel(f.CopyId).ToString() };
        infors[2].Key = "fubenLVNeed";

        string desc = CopyManager.MyCopyManager.GetCopyDesc(f.CopyId);
        infors[3].RepacleText = new string[] { Localization.instance.Get(desc) };
        infors[3].Key = "fubenDes";

        infors[5].gameObject.SetActive(true);
		string color;
		string itemName= CopyManager.MyCopyManager.GetCopyAwardItem(f.CopyId, out color);
		infors[5].RepacleText = new string[]{"[" + color + "]" + Localization.instance.Get(itemName) + "[-]"};
		infors[5].Key = "MaterialOut";
		
        string playerName = string.Empty;
        int costTime = 0;
        // The fastest-clear lookup uses param[1], the copy ID from the calling slot or from
        // UpdateLeftDetial, not the checked UIFuben.
        CopyManager.MyCopyManager.GetFastestPlayer(param[1], ref playerName, ref costTime);
		if (!string.IsNullOrEmpty(playerName))
		{
			blackOnforRoot.SetActive(true);
            // Seconds become minutes and seconds; hours are dropped. For example, 95 seconds shows
            // as 1 minute 35.
            TimeSpan span = new TimeSpan(0, 0, costTime);
            infors[4].RepacleText = new string[] { playerName, span.Minutes.ToString(), span.Seconds.ToString() };
            infors[4].Key = "FubenFastPass";
		}
		else
		{
			blackOnforRoot.SetActive(false);
		}
    }
	
	
	
	
	
    /// <summary>
    /// Same layout as the hero detail, but slot 4 is always hidden because no fastest-clear record
    /// is shown in this mode.
    /// </summary>
    private void OnSingleNormalSelect(int[] param)
    {
        UIFuben f = SelectFuben;
        if (null == f)
        {
            return;
        }
        if (f.CopyId == 0)
        {
            return;
        }

        string name = CopyManager.MyCopyManager.GetCopyName(f.CopyId);

        loc_copyTitle.RepacleText = new string[] { (f.m_index + 1).ToString(), Localization.instance.Get(name) };
        loc_copyTitle.Key = "FubenName";

        infors[0].RepacleText = new string[] { CopyManager.MyCopyManager.CopyNeedGamePoint(f.CopyId).ToString() };
        infors[0].Key = "fubenNeedGP";

        infors[1].RepacleText = new string[] { Localization.instance.Get("unlimit") };
        infors[1].Key = "fubenNumLimit";

        infors[2].RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLevel(f.CopyId).ToString() };
        infors[2].Key = "fubenLVNeed";

        string desc = CopyManager.MyCopyManager.GetCopyDesc(f.CopyId);
        infors[3].RepacleText = new string[] { Localization.instance.Get(desc) };
        infors[3].Key = "fubenDes";

        infors[5].gameObject.SetActive(true);
		string color;
		string itemName= CopyManager.MyCopyManager.GetCopyAwardItem(f.CopyId, out color);
		infors[5].RepacleText = new string[]{"[" + color + "]" + Localization.instance.Get(itemName) + "[-]"};
		infors[5].Key = "MaterialOut";

        infors[4].gameObject.SetActive(false);
        
        blackOnforRoot.SetActive(false);
    }
	
	
	
	
	
	
    /// <summary>
    /// Button 1 buys more attempts and button 2 creates a game; both are drawn at full alpha with
    /// category 6 groups.
    /// </summary>
    private void ShowDemonSquare()
    {
        gameObject.SetActive(true);
        loc_Title.Key = "DemonSquare";
        btns[0].gameObject.SetActive(false);
        btns[1].gameObject.SetActive(true);
        btns[2].gameObject.SetActive(true);
        btn_text[2].Key = "Create";
        btn_text[1].Key = "BuyNum";
        UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            Color clr = w.color;
            clr.a = 1;
            w.color = clr;
        }

        List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(6);
        groupPannel.Create(groupIDs.Count);
        List<GameObject> fubenGrids = groupPannel.Childs;

        for (int i = 0; i < fubenGrids.Count; i++)
        {
            GameObject go = fubenGrids[i];
            UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
            fg.SetGroup(groupIDs[i], 6);
        }
        groupPannel.OnPage = OnDemonSquarePage;
        Game.EnterMutex();
        reLeftToEnd = true;
        Game.RealseMutex();
    }

    /// <summary>
    /// Only button 2 is shown and it enters the copy; category 7 groups fill the left panel.
    /// </summary>
    private void ShowDemonGallery()
    {
        gameObject.SetActive(true);
        loc_Title.Key = "SoulAisle";
        btns[0].gameObject.SetActive(false);
        btns[1].gameObject.SetActive(false);
        btns[2].gameObject.SetActive(true);
        btn_text[2].Key = "Enter";
        UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            Color clr = w.color;
            clr.a = 1;
            w.color = clr;
        }
        
        List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(7);
        groupPannel.Create(groupIDs.Count);
        List<GameObject> fubenGrids = groupPannel.Childs;

        for (int i = 0; i < fubenGrids.Count; i++)
        {
            GameObject go = fubenGrids[i];
            UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
            fg.SetGroup(groupIDs[i], 7);
        }
        groupPannel.OnPage = OnDemonGalleryPage;
        Game.EnterMutex();
        reLeftToEnd = true;
        Game.RealseMutex();
    }

	
	
	
    /// <summary>
    /// The countdown label is hidden first, so UpdateTime stops writing when switching here from
    /// demon square. Button 1's text starts from the current sign-up state.
    /// </summary>
    private void ShowMutiMan()
    {
        lb_Time.gameObject.SetActive(false);
        gameObject.SetActive(true);
        loc_Title.Key = "MutiPlayerFubenTitle";
        btns[0].gameObject.SetActive(false);
        btns[1].gameObject.SetActive(true);
        btns[2].gameObject.SetActive(true);
        if (CopyManager.MyCopyManager.m_bIsApplying && !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare && CopyManager.MyCopyManager.m_bStartApplyTime != 0)
        {
            btn_text[1].Key = "btn_Stop";
        }
        else
        {
            btn_text[1].Key = "SignUp";
        }
        btn_text[2].Key = "Create";
        UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            Color clr = w.color;
            clr.a = 1;
            w.color = clr;
        }

        List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(3);
        groupPannel.Create(groupIDs.Count);
        List<GameObject> fubenGrids = groupPannel.Childs;

        for (int i = 0; i < fubenGrids.Count; i++)
        {
            GameObject go = fubenGrids[i];
            UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
            fg.SetGroup(groupIDs[i], 3);
        }
        groupPannel.OnPage = OnMutiPage;
        Game.EnterMutex();
        reLeftToEnd = true;
        Game.RealseMutex();
    }
	
	
	
	
	
	
	/// <summary>
	/// Matches ShowMutiMan with category 11 and its own title, but leaves the countdown label as
	/// SetType set it.
	/// </summary>
	private void ShowLimitMan()
	{
		gameObject.SetActive(true);
		loc_Title.Key = "LimitFubenTitle";
		btns[0].gameObject.SetActive(false);
		btns[1].gameObject.SetActive(true);
		btns[2].gameObject.SetActive(true);
		if (CopyManager.MyCopyManager.m_bIsApplying && !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare && CopyManager.MyCopyManager.m_bStartApplyTime != 0)
		{
			btn_text[1].Key = "btn_Stop";
		}
		else
		{
			btn_text[1].Key = "SignUp";
		}
		btn_text[2].Key = "Create";
		UIWidget[] widgets = btns[2].gameObject.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets)
		{
			Color clr = w.color;
			clr.a = 1;
			w.color = clr;
		}
		
		List<int> groupIDs = CopyManager.MyCopyManager.getCopyGroup(11);
		groupPannel.Create(groupIDs.Count);
		List<GameObject> fubenGrids = groupPannel.Childs;
		
		for (int i = 0; i < fubenGrids.Count; i++)
		{
			GameObject go = fubenGrids[i];
			UIFubenGroup fg = go.GetComponent<UIFubenGroup>();
			fg.SetGroup(groupIDs[i], 11);
		}
		groupPannel.OnPage = OnLimitPage;
		Game.EnterMutex();
		reLeftToEnd = true;
		Game.RealseMutex();
	}
    
	
	
	
	
    /// <summary>
    /// Builds the select parameter from the current groupId and forwards it to the detail handler
    /// for the mode. Demon square and gallery have no case, so LateUpdate leaves their detail to
    /// the page handlers.
    /// </summary>
    private void UpdateLeftDetial(int copyId, int index)
    {
        int[] intArray = new int[] { groupId, copyId, index };
        switch (m_fubenType)
        {
            case FubenFrameType.Muti_MAN:
		        case FubenFrameType.LIMIT_COPY:
                    OnMutiSelect(intArray);
                    break;
            case FubenFrameType.SINGLE_HERO:
                OnSingleHeroSelect(intArray);
                break;
            case FubenFrameType.SINGLE_MAN:
                OnSingleNormalSelect(intArray);
                break;
        }
    }
	
	
	
	
	
	
    /// <summary>
    /// Runs after the panels have been rebuilt in the same frame, so the scroll and selection act
    /// on the new children.
    /// </summary>
    private void LateUpdate()
    {
        if (reLeftToEnd)
        {
            Game.EnterMutex();
            reLeftToEnd = false;
            Game.RealseMutex();
            int copyId = -1;
            IFrame drawFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_DRAWING_FRAME);
            bool hasTranscript = false;
            // A copy requested through the item-source path wins. The mission copy is used only
            // when no such copy ID is set.
            if (ItemProduceManager.MyItemProduceManager.m_nWayCopyID > 0)
            {
                hasTranscript = true;
                copyId = ItemProduceManager.MyItemProduceManager.m_nWayCopyID;
            }
            else if (MissionPlane.Instance.MissionCopyInfo(ref copyId))
            {
                hasTranscript = true;
            }
            if (hasTranscript)
            {
                int groupID = CopyManager.MyCopyManager.GetCopyGroupID(copyId);
                List<GameObject> childs = groupPannel.Childs;
                // If no group matches the target, the last cell is the default.
                int gridIndex = childs.Count-1;
                for (int i = 0; i < childs.Count; i++)
                {
                    UIFubenGroup ff = childs[i].GetComponent<UIFubenGroup>();
                    if (ff.GroupID == groupID)
                    {
                        gridIndex = i;
                        break;
                    }
                }
                // SpringTo takes an offset from the current cell; for example, current 1 and
                // target 4 springs by 3.
                groupPannel.SpringTo(gridIndex - groupPannel.curGridIndex);
            }

            else
            {
                // With no target copy, the group panel scrolls to its end.
                groupPannel.ToEnd();
            }


            
        }
        // Handles the right panel: resets its position, then checks the target copy if it is
        // present, or else the first slot.
        if (reRigthToEnd)
        {
            reRigthToEnd = false;
            copyPannel.ResetPosition();
            int copyId = -1;

            bool selected = false;
            IFrame drawFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_DRAWING_FRAME);
            bool hasCopy = false;
            bool mission = false;
            // mission is true only for the item-source path, which picks the material tip; a
            // mission copy gets the current-copy tip instead.
            if (ItemProduceManager.MyItemProduceManager.m_nWayCopyID > 0)
            {
                hasCopy = true;
                copyId = ItemProduceManager.MyItemProduceManager.m_nWayCopyID;
                mission = true;
            }
            else if(MissionPlane.Instance.MissionCopyInfo(ref copyId))
            {
                hasCopy = true;
            }
            if (hasCopy)
            {
                List<GameObject> childs = copyPannel.Childs;
                for (int i = 0; i < childs.Count; i++)
                {
                    UIFuben ff = childs[i].GetComponent<UIFuben>();
                    // Only the first child with the target copy ID is checked and marked; the loop
                    // stops there.
                    if (ff.CopyId == copyId)
                    { 
                        childs[i].GetComponent<UICheckbox>().isChecked = true;
                        ff.CurFuben = true;
                        if (mission)
                        {
                            ff.missionText.Key = "CurMaterialTip";
                        }
                        else
                        {
                            ff.missionText.Key = "CurFubenTip";
                        }
                        selected = true;
                        UpdateLeftDetial(copyId, i);
                        break;
                    }
                }

            }
            // Fallback: the first slot is checked and detailed. Its copy index is Count - 1
            // because the page handlers fill slots in reverse order.
            if (!selected)
            {
                List<GameObject> childs = copyPannel.Childs;
                if (childs.Count > 0)
                {
                    GameObject selectGo = childs[0];
                    selectGo.GetComponent<UICheckbox>().isChecked = true;

                    UIFuben ff = childs[0].GetComponent<UIFuben>();
                    UpdateLeftDetial(ff.CopyId, childs.Count-1);
                }

            }
            
        }
        


    }

    /// <summary>
    /// Keeps the multi-player wait text ticking every frame through UpdateText.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        UpdateText();
    }
	
	
	
	
	
	
	
    /// <summary>
    /// Both panels are emptied on open and on close, so no stale cells survive a mode change.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        groupPannel.Create(0);

        copyPannel.Create(0);

        if (active)
        {
            // On open the object stays hidden until OnRefresh or a Show method that reactivates
            // it. Offline, local copy data is refreshed first, and the stamina label is drawn
            // right away.
            gameObject.SetActive(false);
            if (Game.Instance.NetWorkOk())
            {
            }
            
            else
            {
                CopyManager.MyCopyManager.UpdateCopy();
            }
            OnAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
        }
		else
		{
			// Clearing the item-source copy on close stops the next opening from jumping to an old
			// target in LateUpdate.
			ItemProduceManager.MyItemProduceManager.m_nWayCopyID = 0;
		}
    }

    /// <summary>
    /// Answer to the sweep check from OnClick2; the detail frame opens only when CopyManager's
    /// clean-out list has at least one entry.
    /// </summary>
    void onRequestCleanOut()
    {
        if (CopyManager.m_CopyCanCleanout.Count > 0)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_DETIAL_FRAME);
        }
    }
}
