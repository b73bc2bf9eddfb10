/*
 * Drives the in-dungeon HUD: hero name, icon, level, HP/MP, currencies and VIP level, plus a
 * collapsible role menu, a sliding task panel and a strategy-choice panel used between turns.
 * Start wires the leave, menu, choice, rule and refresh buttons and subscribes to GlobalTools,
 * Hero.OnStartMove and CopyManager battle-info events. OnLoad adds the Hero, scene, skill and
 * challenge-info subscriptions and the menu buttons. OnDestroy removes those event subscriptions.
 * CopyManager.m_bTurnBegin gates the choice panel, and collapsing the menu always ends in
 * OnScailEnd.
 */
using System;
using UnityEngine;

public class AionFubenFrame : IFrame
{
	public AionFubenFrame()
	{
	}

	private void OnUIActive(ID_FRAME id)
	{
		// Showing any UI other than the main dungeon frame collapses the role menu.
		if (id != ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME)
		{
			this.HideMenu();
		}
	}

	protected override void Start()
	{
		this.go_Choice.SetActive(false);
		GlobalTools.Instance.onShowUI += this.OnUIActive;
		// MenuPos is the grid's resting local position. UpdateMenuShow resets to it when opening
		// and tweens back to it when closing.
		this.MenuPos = this.gridMenu.transform.localPosition;
		NGUITools.StopParticleSystem(this.gridMenu.gameObject);
		base.Start();
		// A guider returns straight to login without confirmation. Anyone else gets an OK/cancel
		// box, and its confirm callback, OnLeave, leaves the copy.
		this.btn_Leaver.onClick += delegate(GameObject go)
		{
			if (Game.Instance.IsGuider)
			{
				Game.Instance.GoLogin(false);
			}
			else
			{
				MessageBox.Show("tip", "LeaveChallengeTip", null, null, new MessageBox.MessageBoxCallBack(this.OnLeave), null, false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
			}
		};
		this.btn_scailMenu.onClick += this.OnScaleMenu;
		this.btn_ScailTask.onClick += this.OnScaleTask;
		Hero.OnStartMove += this.HideMenu;
		this.btn_Close.onClick += delegate(GameObject go)
		{
			this.go_Choice.SetActive(false);
			if (!CopyManager.MyCopyManager.m_bTurnBegin)
			{
				this.btn_Open.gameObject.SetActive(true);
			}
		};
		this.btn_Open.onClick += delegate(GameObject go)
		{
			// Before a turn begins, every slot's cost label is refreshed and the panel is shown.
			// The checkboxes are cleared in either case.
			if (!CopyManager.MyCopyManager.m_bTurnBegin)
			{
				foreach (UIPloyChoiceSlot uiployChoiceSlot in this.slots)
				{
					uiployChoiceSlot.lb_Num.text = CopyManager.MyCopyManager.GetFrontStrategyNeedPoint().ToString();
				}
				this.go_Choice.SetActive(true);
			}
			foreach (UICheckbox uicheckbox in this.checks)
			{
				uicheckbox.isChecked = false;
			}
		};
		this.btn_Start.onClick += delegate(GameObject go)
		{
			// If ApplyStartRound returns false, the panel stays open so the player can adjust and
			// retry.
			if (CopyManager.MyCopyManager.ApplyStartRound())
			{
				this.go_Choice.SetActive(false);
			}
		};
		CopyManager.MyCopyManager.onChallengeBattleInfoChanged += this.UpdateCur;
		foreach (UICheckbox uicheckbox in this.checks)
		{
			uicheckbox.isChecked = false;
		}
		this.go_SkillFx.SetActive(false);
		this.btn_Rule.onClick += delegate(GameObject go)
		{
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENGE_DES_FRAME, null, false);
		};
		this.btn_Refresh.onClick += delegate(GameObject go)
		{
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME, null, false);
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
			CommonUIManager.Instance.Recheck = 13;
		};
		// This initial refresh fills every HUD label. The HP type matters only in that it is not
		// LEVEL, so the mission buttons are not refreshed here.
		this.OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
	}

	private void OnDestroy()
	{
		Hero.OnStartMove -= this.HideMenu;
		CopyManager.MyCopyManager.onChallengeBattleInfoChanged -= this.UpdateCur;
		Hero.onAttrDataChanged -= this.OnAttrDataChanged;
		Hero.onMissionChanged -= this.UpdateBtn;
		GameSceneManager.onEnterScene -= this.OnEnterScene;
		Hero.onGotNewSkill -= this.onGotNewSkill;
		CopyManager.MyCopyManager.onRefreshChallengeInfo -= this.UpdateChallengeStatusDes;
		GlobalTools.Instance.onShowUI -= this.OnUIActive;
	}

	private void onGotNewSkill()
	{
		NGUITools.ResetGameObject(this.go_SkillFx);
	}

	private void OnLeave(object[] args)
	{
		CopyManager.MyCopyManager.LeaveCopy();
	}

	public override void OnLoad()
	{
		Hero.onAttrDataChanged += this.OnAttrDataChanged;
		// btns must hold at least four listeners. Index 0 and btn_Role both open the role view.
		this.btns[0].onClick += this.OnShowRole;
		this.btn_Role.onClick += this.OnShowRole;
		this.btns[1].onClick += this.OnShowSkill;
		this.btns[2].onClick += this.OnShowSoul;
		this.btns[3].onClick += this.OnShowRefresh;
		Hero.onMissionChanged += this.UpdateBtn;
		GameSceneManager.onEnterScene += this.OnEnterScene;
		Hero.onGotNewSkill += this.onGotNewSkill;
		CopyManager.MyCopyManager.onRefreshChallengeInfo += this.UpdateChallengeStatusDes;
		base.OnLoad();
	}

	public override void OnEnterScene()
	{
		// Entering a scene resets the HUD: the task panel slides out and the skill effect, choice
		// panel and checkboxes are cleared. If GameTipManager reports nothing showing after
		// ShowQeque, all other UI is hidden.
		this.UpdateBtn();
		this.m_ShowTask = false;
		this.UpdateTaskShow();
		this.go_SkillFx.SetActive(false);
		this.go_Choice.SetActive(false);
		foreach (UICheckbox uicheckbox in this.checks)
		{
			uicheckbox.isChecked = false;
		}
		GameTipManager.instance.ShowQeque();
		if (!GameTipManager.instance.IsShow)
		{
			CommonUIManager.Instance.HideAll(false);
		}
		this.OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
	}

	private void OnShowRoleCallBack()
	{
		RoleFrame roleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
		// Runs after the role frame is shown. It swaps the package button for the detail button
		// and refreshes the package frame's hints if that frame exists.
		roleFrame.btn_Package.gameObject.SetActive(false);
		roleFrame.btn_Detail.gameObject.SetActive(true);
		IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
		if (null != frame)
		{
			(frame as PackageFrame).RefreshHint();
		}
	}

	private void OnShowRole(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, new CommonUIManager.VOIDDELEGATE(this.OnShowRoleCallBack), false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
		CommonUIManager.Instance.Recheck = 0;
	}

	private void OnShowSkill(GameObject go)
	{
		if (this.go_SkillFx.activeSelf)
		{
			this.go_SkillFx.SetActive(false);
		}
		SkillManager.MySkill.ApplyOpenSkillUI();
	}

	private void OnShowSoulCallBack()
	{
		StrengthLevelFrame strengthLevelFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
		StrengthLevelDetialFrame strengthLevelDetialFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;
		// The same callback is passed to both ShowUI calls in OnShowSoul. It acts only once both
		// frames can be found, then syncs the detail frame to the list frame's active slot.
		if (null != strengthLevelDetialFrame && null != strengthLevelFrame)
		{
			strengthLevelDetialFrame.ShowSlot(strengthLevelFrame.GetActiveSlot());
		}
	}

	private void OnShowSoul(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, new CommonUIManager.VOIDDELEGATE(this.OnShowSoulCallBack), false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, new CommonUIManager.VOIDDELEGATE(this.OnShowSoulCallBack), false);
		CommonUIManager.Instance.Recheck = 3;
	}

	private void OnShowRefresh(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME, null, false);
		CommonUIManager.Instance.Recheck = 10;
	}

	private void OnShowInsert(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME, null, false);
		CommonUIManager.Instance.Recheck = 10;
	}

	private void OnScaleMenu(GameObject go)
	{
		// The toggle is ignored while the hero's EnableRoleMenu returns false, so the menu stays
		// in its current state.
		if (!Hero.MyHero.EnableRoleMenu())
		{
			return;
		}
		this.m_ShowMenu = !this.m_ShowMenu;
		this.UpdateMenuShow();
	}

	private void OnScaleTask(GameObject go)
	{
		this.m_ShowTask = !this.m_ShowTask;
		this.UpdateTaskShow();
	}

	private void UpdateTaskShow()
	{
		// Shown slides the task panel to x=160 and hidden slides it to x=-100, both over 0.5s.
		// When hidden, the toggle button is rotated 180 degrees.
		Vector3 to = (!this.m_ShowTask) ? new Vector3(-100f, 0f, 0f) : new Vector3(160f, 0f, 0f);
		TweenPosition.Begin(this.Go_Task, 0.5f, to);
		this.btn_ScailTask.transform.localRotation = (this.m_ShowTask ? Quaternion.identity : Quaternion.Euler(0f, 0f, 180f));
	}

	private void ShowTask()
	{
		this.m_ShowTask = true;
		this.UpdateTaskShow();
	}

	private void HideMenu()
	{
		this.m_ShowMenu = false;
		this.UpdateMenuShow();
	}

	private void UpdateMenuShow()
	{
		// The chat widget is hidden for as long as the menu is open.
		this.chatScript.gameObject.SetActive(!this.m_ShowMenu);
		if (this.m_ShowMenu)
		{
			// Opening restarts from MenuPos at full scale, tweens to local zero over 0.2s and
			// turns the menu button to -45 degrees.
			this.gridMenu.Reposition();
			NGUITools.PlayParticleSystem(this.gridMenu.gameObject);
			this.gridMenu.transform.localPosition = this.MenuPos;
			this.gridMenu.transform.localScale = Vector3.one;
			TweenPosition.Begin(this.gridMenu.gameObject, 0.2f, Vector3.zero);
			TweenRotation.Begin(this.btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0f, 0f, -45f));
		}
		else
		{
			NGUITools.StopParticleSystem(this.gridMenu.gameObject);
			// A tween only runs when the grid is active in the hierarchy. Otherwise OnScailEnd is
			// called directly so the collapsed state is still applied.
			if (this.gridMenu.gameObject.activeInHierarchy)
			{
				TweenPosition tweenPosition = TweenPosition.Begin(this.gridMenu.gameObject, 0.2f, this.MenuPos);
				TweenRotation.Begin(this.btn_scailMenu.gameObject, 0.2f, Quaternion.Euler(0f, 0f, 0f));
				// NGUI calls OnScailEnd by name on this object when the tween finishes, so
				// renaming that method breaks the collapse.
				tweenPosition.eventReceiver = base.gameObject;
				tweenPosition.callWhenFinished = "OnScailEnd";
			}
			else
			{
				this.OnScailEnd(null);
			}
		}
	}

	private void OnScailEnd(UITweener t)
	{
		// In the collapsed state the grid sits on the button with zero scale, which makes it
		// invisible until the next open.
		this.gridMenu.transform.position = this.btn_scailMenu.transform.position;
		this.gridMenu.transform.localScale = Vector3.zero;
		this.btn_scailMenu.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}

	private void OnHeroIconLoaded(UIAtlas atlas, string spName)
	{
		this.icon.atlas = atlas;
		this.icon.spriteName = spName;
	}

	public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		if (Hero.MyHero.myRoleData == null)
		{
			return;
		}
		// The name is written and the icon lookup requested only when they differ. The atlas
		// arrives later through OnHeroIconLoaded.
		if (this.lb_Name.text != Hero.MyHero.Name)
		{
			this.lb_Name.text = Hero.MyHero.Name;
		}
		if (this.icon.spriteName != Hero.MyHero.IconName)
		{
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, new IconSet.AtlasLoaded(this.OnHeroIconLoaded));
		}
		this.lb_lv.text = Hero.MyHero.Level.ToString();
		this.sd2HP.Set((float)Hero.MyHero.HP, (float)Hero.MyHero.MaxHP);
		this.sd2MP.Set((float)Hero.MyHero.MP, (float)Hero.MyHero.MaxMP);
		string text = string.Empty;
		// Values above 10,000,000 are shown in thousands by integer division: 12,345,678 becomes
		// "12345K". Exactly 10,000,000 is shown in full.
		if (Hero.MyHero.Gem > 10000000)
		{
			text = (Hero.MyHero.Gem / 1000).ToString() + "K";
		}
		else
		{
			text = Hero.MyHero.Gem.ToString();
		}
		if (this.lb_Dimand.text != text)
		{
			this.lb_Dimand.text = text;
		}
		string text2 = string.Empty;
		if (Hero.MyHero.Gold > 10000000)
		{
			text2 = (Hero.MyHero.Gold / 1000).ToString() + "K";
		}
		else
		{
			text2 = Hero.MyHero.Gold.ToString();
		}
		if (this.lb_God.text != text2)
		{
			this.lb_God.text = text2;
		}
		// Any VIP level of 0 or below leaves the label empty.
		if (Hero.MyHero.myRoleData.mVIPLevel > 0)
		{
			this.lb_VIP.text = "VIP." + Hero.MyHero.myRoleData.mVIPLevel.ToString();
		}
		else
		{
			this.lb_VIP.text = string.Empty;
		}
		this.LB_fp.text = Hero.MyHero.mFightPower.ToString();
		// Mission buttons are refreshed here only for a non-guider whose LEVEL changed.
		if (!Game.Instance.IsGuider && type == Hero.E_ATTR_DATA.LEVEL)
		{
			this.UpdateBtn();
		}
	}

	private void UpdateBtn()
	{
		if (Hero.MyHero.myRoleData != null)
		{
			MissionPlane.Instance.UpdateMisstionBtn();
		}
		this.CheckSluiceGo();
		// The grid reposition is deferred to the next FixedUpdate through this flag.
		this.repositionBtn = true;
	}

	protected override void FixedUpdate()
	{
		if (this.repositionBtn)
		{
			this.repositionBtn = false;
			this.gridMenu.repositionNow = true;
		}
		// The open button should be visible only while no turn has begun and the choice panel is
		// hidden. It is toggled only when its state differs.
		bool flag = !CopyManager.MyCopyManager.m_bTurnBegin && !this.go_Choice.activeSelf;
		if (this.btn_Open.gameObject.activeSelf != flag)
		{
			this.btn_Open.gameObject.SetActive(flag);
		}
		base.FixedUpdate();
	}

	private void UpdateChallengeStatusDes()
	{
		if (string.IsNullOrEmpty(CopyManager.MyCopyManager.FastName))
		{
			// An empty FastName clears the speed description.
			this.loc_Speed.Key = string.Empty;
		}
		else
		{
			// FastTime seconds become a TimeSpan, whose string is parsed as a time of day and
			// formatted "mm:ss". For example, 125 becomes "00:02:05" and then "02:05", so hours
			// are dropped.
			TimeSpan timeSpan = new TimeSpan(0, 0, CopyManager.MyCopyManager.FastTime);
			this.loc_Speed.RepacleText = new string[]
			{
				CopyManager.MyCopyManager.FastName,
				Convert.ToDateTime(timeSpan.ToString()).ToString("mm:ss")
			};
			this.loc_Speed.Key = "ChallengeStatusDes";
		}
	}

	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active)
		{
			// Activation refreshes the turn title and costs, every slot's cost, the speed
			// description and the buttons.
			this.UpdateCur();
			foreach (UIPloyChoiceSlot uiployChoiceSlot in this.slots)
			{
				uiployChoiceSlot.lb_Num.text = CopyManager.MyCopyManager.GetFrontStrategyNeedPoint().ToString();
			}
			this.UpdateChallengeStatusDes();
			this.UpdateBtn();
		}
	}

	private void OnActivate(bool bCheck)
	{
		// Packs the checkboxes into a byte, with checks[0] mapped to bit 3 and each later box one
		// bit lower. For example, checks 0 and 2 checked gives 8 | 2 = 10, which is passed to
		// SetFrontStrategy.
		byte b = 0;
		int num = 3;
		for (int i = 0; i < this.checks.Length; i++)
		{
			if (this.checks[i].isChecked)
			{
				b |= (byte)(1 << num);
			}
			num--;
		}
		CopyManager.MyCopyManager.SetFrontStrategy(b);
	}

	private void OnAutoFight(bool bCheck)
	{
		CopyManager.MyCopyManager.m_bAutoChallenge = bCheck;
	}

	private void OnAutoRecover(bool bCheck)
	{
		CopyManager.MyCopyManager.m_bAutoRecover = bCheck;
	}

	private void OnChangeSet(int[] args)
	{
	}

	private void UpdateCur()
	{
		// m_nCurrentTurn is shown plus one, so turn 0 displays as 1.
		this.loc_Title.RepacleText = new string[]
		{
			(CopyManager.MyCopyManager.m_nCurrentTurn + 1).ToString()
		};
		this.loc_Title.Key = "PolyTitle";
		this.lb_MyPV.text = CopyManager.MyCopyManager.m_nStrategyPoint.ToString();
		// The cost label reads "total needed/available strategy points".
		this.lb_Cost.text = CopyManager.MyCopyManager.GetAllFrontStrategyNeedPoint().ToString() + "/" + CopyManager.MyCopyManager.m_nStrategyPoint.ToString();
	}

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

	public UIEventListener btn_Role;

	/// <summary>
	/// m_ShowMenu starts collapsed. m_ShowTask starts true, matching a task panel that begins
	/// shown.
	/// </summary>
	private bool m_ShowMenu;

	private bool m_ShowTask = true;

	public chatInforScript chatScript;

	private Vector3 MenuPos;

	/// <summary>
	/// Set by UpdateBtn and consumed once by FixedUpdate to request a grid reposition.
	/// </summary>
	private bool repositionBtn;

	public UIGridInverse gridMenu;
}
