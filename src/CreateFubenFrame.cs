/*
 * Manages the room for a multi-player dungeon: up to three party members from
 * CopyManager.m_MultiPlayerList, leader-only start and stop buttons, and a scrolling list of
 * invite candidates drawn from friends, nearby players or guild members. Handlers are attached in
 * OnLoad and removed in OnDestroy. The friend and guild lists arrive through events after a
 * request. Each list builder fills the rows and sets reposition, so Update resets the panel
 * position on the next frame. Update also keeps the start button's text in step with
 * m_bIsApplying.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateFubenFrame : IFrame 
{
	public UIDynamicListDragPannel dyPannel;
	public UICreteFubenPlayerScript[] members;
	public UILocalize loc_des;
	public UIEventListener btn_start;
	public UIEventListener btn_stop;
	public UIEventListener btn_stop2;
	public UIEventListener btn_close;
    public UILocalize loc_Btn;
	/// <summary>
	/// Set by the list builders and cleared by Update after one ResetPosition.
	/// </summary>
	private bool reposition = false;
	public UICheckbox[] chCks;
	/// <summary>
	/// Index 0 requests friends, 1 shows nearby players and 2 requests guild members, matching the
	/// chCks tabs each list builder ticks.
	/// </summary>
	public UIEventListener[] btns;
	public GameObject offset;

	protected override void Start()
	{
		base.Start ();
	}

	private void OnDismiss()
	{
		CommonUIManager.Instance.HideAll (false);
	}

	private void OnDestroy()
	{
		CopyManager.MyCopyManager.onUpdateMultiPlayer -= RefreshMember;
		CopyManager.MyCopyManager.onDismissMultiGame -= OnDismiss;
		RelationshipManager.MyRelationshipManager.onRefreshFriends -= RefreshFriends;
		RelationshipManager.MyRelationshipManager.onRefreshGuildMember -= ShowGuildList;
	}

	public override void OnLoad()
	{
		CopyManager.MyCopyManager.onUpdateMultiPlayer += RefreshMember;
		CopyManager.MyCopyManager.onDismissMultiGame += OnDismiss;
		RelationshipManager.MyRelationshipManager.onRefreshFriends += RefreshFriends;
		RelationshipManager.MyRelationshipManager.onRefreshGuildMember += ShowGuildList;

		btn_start.onClick += OnStart;
		btn_stop.onClick += OnStop;
		btn_stop2.onClick += OnStop;
		btn_close.onClick += (GameObject go)=>
		{
			// Closing while applying dismisses the group before hiding the frames.
			if(CopyManager.MyCopyManager.m_bIsApplyingDemonSquare == true)
			{
				CopyManager.MyCopyManager.DismissMultiGame();
			}
			CommonUIManager.Instance.HideAll(false); 
		};

		btns[0].onClick += (GameObject go)=>
		{
            // Only sends the request; RefreshFriends fills the list when onRefreshFriends fires.
            if (Game.Instance.NetWorkOk())
            {
                Game.Instance.GetFriends();
            }
		};
		btns[1].onClick += (GameObject go)=>
		{
			ShowNear();
		};
		btns[2].onClick += (GameObject go)=>
		{
            if (Game.Instance.NetWorkOk())
            {
                GuildManager.Instance.CopyGetGuildMemberList(Hero.MyHero.RoleLoginData.guildID);
            }
		};

		base.OnLoad ();
	}

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active == true)
		{
			RefreshTitle();
			RefreshMember();
			// A guildID of -1 hides the guild tab, shifts the other tabs left by 100 units and
			// loads friends by default; otherwise the guild tab goes first and the guild list is
			// requested.
			if(Hero.MyHero.RoleLoginData.guildID == -1)
			{
				btns[2].gameObject.SetActive(false);
				btns[0].transform.localPosition = new Vector3(0, 0, 0);
				btns[1].transform.localPosition = new Vector3(100, 0, 0);
                if (Game.Instance.NetWorkOk())
                {
                    Game.Instance.GetFriends();
                }
			}
			else
			{
				btns[2].gameObject.SetActive(true);
				btns[2].transform.localPosition = new Vector3(0, 0, 0);
				btns[0].transform.localPosition = new Vector3(100, 0, 0);
				btns[1].transform.localPosition = new Vector3(200, 0, 0);
				if(Game.Instance.NetWorkOk())
				{
					GuildManager.Instance.CopyGetGuildMemberList(Hero.MyHero.RoleLoginData.guildID);
				}
			}
		}
		else
		{
			// Hiding the frame while applying also dismisses the group.
			if(CopyManager.MyCopyManager.m_bIsApplyingDemonSquare == true)
			{
				CopyManager.MyCopyManager.DismissMultiGame();
			}
		}
	}

	private void RefreshTitle()
	{
		string name = CopyManager.MyCopyManager.GetCopyName (CopyManager.MyCopyManager.m_nMultiGameCopyID);
		name = Localization.instance.Get(name);
		int lv = CopyManager.MyCopyManager.GetCopyLevel (CopyManager.MyCopyManager.m_nMultiGameCopyID);

		// The copy name and level fill the tip's placeholders; they are set before Key so the new
		// text uses them.
		loc_des.RepacleText = new string[]{name, lv.ToString()};
		loc_des.Key = "MutiPlaerStartTip";
	}

	private void OnStart(GameObject go)
	{
		// While applying, the button starts the copy and hides the frame if the hero is alone;
		// otherwise it pauses applications.
		if(CopyManager.MyCopyManager.m_bIsApplying == true)
		{
			CopyManager.MyCopyManager.StartMultiCopy();
			if(CopyManager.MyCopyManager.m_MultiPlayerList.Count == 1)
				Hide ();
		}
		else
		{
			CopyManager.MyCopyManager.PauseApplyJoin();
		}
	}
	private void OnStop(GameObject go)
	{
		CopyManager.MyCopyManager.DismissMultiGame();
		// Frames are hidden only if this one is showing.
		if(bActive == true)
			CommonUIManager.Instance.HideAll(false);
	}
	private void RefreshMember()
	{
		// Does nothing while the tip frame is up; otherwise an update event opens this frame if it
		// is hidden.
		IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MUTI_PLAYER_FUBEN_TIP_FRAME);
		if(null != frame && frame.bActive == true)
		{
			return;
		}
		if(bActive == false)
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CREATE_FUBEN_FRAME, null);
		string capitanName = string.Empty;
		// At most three members are shown, so members needs at least three entries.
		for (int i = 0; i < CopyManager.MyCopyManager.m_MultiPlayerList.Count && i < 3; i++) 
		{
			MultiPlayerInfo info = CopyManager.MyCopyManager.m_MultiPlayerList[i];
			UICreteFubenPlayerScript member = members[i];
			if(info.m_bIsLeader == true)
			{
				capitanName = info.m_Name;
			}
			
			member.gameObject.SetActive(true);
			member.SetMember(info.m_Name, info.m_szRoleType, info.m_nLevel, info.m_bIsLeader);
		}

		// Hides slots beyond the list count.
		for (int i = CopyManager.MyCopyManager.m_MultiPlayerList.Count; i < members.Length; i++) 
		{
			members[i].gameObject.SetActive(false);
		}

		// The leader is matched by name; if no entry is marked leader, the name stays empty and
		// the non-leader buttons show.
		if(capitanName == Hero.MyHero.Name)
		{
			btn_start.gameObject.SetActive(true);
			btn_stop.gameObject.SetActive(true);
			btn_stop2.gameObject.SetActive(false);
		}
		else
		{
			btn_start.gameObject.SetActive(false);
			btn_stop.gameObject.SetActive(false);
			btn_stop2.gameObject.SetActive(true);
		}
	}

	public void ShowNear()
	{
		chCks[1].isChecked = true;
		Friend[] list = PlayerSimulate.Instance().GetPlayerRoleList();
		// One extra row is created; the last row is then set up empty with the flag false.
		dyPannel.Create(list.Length + 1);
		List<GameObject> childs = dyPannel.Childs;
		for (int i = 0; i < list.Length; i++) 
		{
			UICreateFubenFriens temp = childs[i].GetComponent<UICreateFubenFriens>();
			Friend friend = list[i];
			temp.SetFirend(friend.m_Name, friend.m_nLevel, true, friend.m_IconName);
		}
		
		UICreateFubenFriens temp1 = childs[childs.Count-1].GetComponent<UICreateFubenFriens>();
		temp1.SetFirend(string.Empty, 0, false, string.Empty);

		reposition = true;
	}
	
	public void ShowGuildList()
	{
		// Skipped while inactive, since the event can fire while the frame is hidden.
		if(gameObject.activeInHierarchy == false)
			return;
		chCks[2].isChecked = true;
		List<Friend> list = RelationshipManager.MyRelationshipManager.m_GuildOnLineMember;
		int count = list.Count;
		dyPannel.Create(count);
		List<GameObject> childs = dyPannel.Childs;
		
		int j = 0;
		// Rows are paired with friends by position, relying on Create(count) producing count
		// children.
		foreach(Friend friend in list)
		{
			UICreateFubenFriens item = childs[j].GetComponent<UICreateFubenFriens>();
			
			item.SetFirend(friend.m_Name, friend.m_nLevel, true, friend.m_IconName);
			j++;
		}
		reposition = true;
	}
	
	private void RefreshFriends()
	{
		if(gameObject.activeInHierarchy == false)
			return;
		chCks[0].isChecked = true;
		List<Friend> list = RelationshipManager.MyRelationshipManager.OnLineFriend;
		int count = list.Count;
		dyPannel.Create(count);
		List<GameObject> childs = dyPannel.Childs;
		
		int i = 0;
		foreach(Friend friend in list)
		{
			UICreateFubenFriens item = childs[i].GetComponent<UICreateFubenFriens>();
			
			item.SetFirend(friend.m_Name, friend.m_nLevel, true, friend.m_IconName);
			i++;
		}
		
		reposition = true;
	}

	void Update()
	{
        if (reposition)
        {
            reposition = false;
            dyPannel.ResetPosition();
        }

        if (CopyManager.MyCopyManager.m_bIsApplying == true)
        {
			// Key is assigned only when it changes, since Update runs every frame.
			if(loc_Btn.key != "btn_Strart")
				loc_Btn.Key="btn_Strart";
        }
        else
        {
			if(loc_Btn.key != "btn_Stop")
				loc_Btn.Key = "btn_Stop";
        }
	}
}
