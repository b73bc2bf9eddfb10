/*
 * Drives many bot accounts from an IMGUI panel. The user enters a start and end index.
 * ReadyAccount then creates one RobotST per index and registers it with Robot_PlayerManager, and
 * from then on every OnGUI call runs Connect over all bots. Connect moves each bot forward by its
 * integer status: connecting, account creation and authentication, role creation or game entry,
 * manual match buttons, and repeated in-game actions. More than 10 seconds after the last forced
 * pass, the next OnGUI call makes a forced pass that reconnects idle bots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Robot : MonoBehaviour {
	
	/// <summary>
	/// An inclusive index range; each index becomes an account named NameStart_index.
	/// </summary>
	public int RobutStartIndex=1;
	public int RobutEndIndex=1;
	
	public string sceneName=string.Empty;
	
	
	public string NameStart=string.Empty;
	/// <summary>
	/// -1 shows the setup form; 0 or above shows the running panel and steps the bots.
	/// </summary>
	public int RobotsStats=-1;
	public float LoginTimeStep = 0;
	
    public InvGameItem m_BagItems;
    public InvGameItem[] m_Equip;

	private int m_EventDealCount;
	private System.Nullable<System.DateTime> dt;
	private string strIpPort = "192.168.1.2:5055";

	void Start () 
	{
		CopyConfig.load();
		MonsterConfig.load();
		CopyMonsterConfig.load();
		new MissionInfoTable().Init();

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	 public System.Collections.ArrayList m_UserList;
	
	public string nameindexStart=string.Empty;
	public string nameindexend=string.Empty;
	public string robotcount=string.Empty;
	 void OnGUI()
	{
		
		if(RobotsStats == -1)
		{
			strIpPort = GUI.TextField( new Rect(10,0,100,30), strIpPort, 25 );
			nameindexStart=GUI.TextField( new Rect(10,30,100,30), nameindexStart, 25 );
			nameindexend=GUI.TextField( new Rect(10,60,100,30), nameindexend, 25);
			if(GUI.Button(new Rect(10,90,100,30),"Start"))
			{
				// Both index fields are required. int.Parse throws on text that is not a number.
				if(nameindexend==string.Empty||nameindexStart==string.Empty)
				{
					return;	
				}
				
				RobutStartIndex=int.Parse(nameindexStart);
				RobutEndIndex=int.Parse(nameindexend);
				ReadyAccount();
				RobotsStats=0;	
			}
		}
		if(RobotsStats>=0)
		{
			robotcount = " Robot count:" + Robot_PlayerManager.Instance.m_UserList.Count.ToString();
			GUI.Label(new Rect(10,0,130,30)," Stats: Running");
			GUI.Label(new Rect(10,30,100,30),robotcount);
			GUI.Label(new Rect(10,60,100,30)," LogIn count:");
			
			// The first running call sets the baseline. Each later call over 10 seconds past it
			// forces a reconnect pass and resets the baseline.
			if(!dt.HasValue)
				dt=LocalTimeAdjustment.Localtimeadjustment.Now;
			System.TimeSpan s=LocalTimeAdjustment.Localtimeadjustment.Now-dt.Value;
			if(s.TotalSeconds>10)
			{
				Connect(true);
				dt=LocalTimeAdjustment.Localtimeadjustment.Now;
			}
			else
			{
				Connect(false);
			}
		}
	}

	
	void ReadyAccount()
	{
		// For example, NameStart "bot" with indices 3 to 5 creates bot_3, bot_4 and bot_5, each
		// using its name as its password.
		for(int i=RobutStartIndex;i<=RobutEndIndex;i++)
		{
			RobotST st=new RobotST();
			st.name=NameStart+"_"+i;
			st.type=1;
			st.sex=0;
			
			st.status=-1;
			
			st.m_Robotlogic=new Robot_logic(strIpPort);
			st.m_Robotlogic.robotSt=st;
			st.peer=null;
			
			st.m_Robotlogic.Account=st.name;
			
			st.m_Robotlogic.Passwod=st.name;
			
			Robot_PlayerManager.Instance.m_UserList.Add(st);
		}
	}
	
	/// <summary>
	/// OnGUI can fire several times per frame for layout and repaint events, so this state step can
	/// run more than once per frame.
	/// </summary>
	void Connect(bool bfauce)
	{	
		int row=Robot_PlayerManager.Instance.m_UserList.Count;
		for(int i=0;i<Robot_PlayerManager.Instance.m_UserList.Count;i++)
		{
			RobotST st=(RobotST)Robot_PlayerManager.Instance.m_UserList[i];
			
			// A bot whose peer exists but is no longer connected drops back to status -1 to
			// reconnect.
			if(st.m_Robotlogic.peer!=null&&!st.m_Robotlogic.Connected)
				st.status=-1;
			// A forced pass only reconnects bots whose game status is eNone and skips every other
			// status branch for this call.
			if(bfauce)
			{
				if(st.m_Robotlogic.m_GameCurStatus==RobotGameStatus.eNone)
					st.m_Robotlogic.Connect(st);
			}
			else if(st.status==-1)
			{
				st.status=0;
				if(st.m_Robotlogic.m_GameCurStatus==RobotGameStatus.eNone)
					st.m_Robotlogic.Connect(st);
				
				UTools.__LogInfo("Current Game Status "+st.m_Robotlogic.m_GameCurStatus);
					
			}
			else if(st.status==5||st.status==7)
			{
				DoGameWork(st);   
			}
			else if(st.status==10)
			{
				st.m_Robotlogic.CreateAccount();
				
				st.status=11;
			}
			else if(st.status==12)
			{
				st.m_Robotlogic.AuthAccount();
			}
			else if(st.status==13)
			{
				// Status 13 waits about 10 seconds from its first check, then reconnects and
				// clears the timestamp.
				if(!st.dt.HasValue)
					st.dt=LocalTimeAdjustment.Localtimeadjustment.Now;
				if((LocalTimeAdjustment.Localtimeadjustment.Now-st.dt.Value).Seconds>10)
				{
					st.status=0;
					st.m_Robotlogic.Connect(st);
					UTools.__LogInfo("Current Game Status "+st.m_Robotlogic.m_GameCurStatus);
					
					st.dt=null;
				}
			}
			else if(st.status==20)
			{
				// Status 20 shows manual controls for that bot. All three buttons move it to
				// status 9.
				GUI.Label(new Rect(100,40,80,50),st.name);
				if(GUI.Button(new Rect(100,80,80,50),"baoming"))
				{
					if(Robot_PlayerManager.Instance.m_UserData.ContainsKey(st.m_Robotlogic.Account))
					{
						long id=Robot_PlayerManager.Instance.m_UserData[st.m_Robotlogic.Account][0].RoleID;
						long[] ids=new long[1]{id};
						NetLogic.Instance.MatchSingUp(1001, ids, -1);	
						st.m_Robotlogic.SendQueued();
					}
					
					st.status=9;
				}
				else if(GUI.Button(new Rect(100,130,80,50),"zhunbei"))
				{
					if(Robot_PlayerManager.Instance.m_UserData.ContainsKey(st.m_Robotlogic.Account))
					{
						NetLogic.Instance.MatchReady( st.m_Robotlogic.nReadyId,true, 1);	
						st.m_Robotlogic.SendQueued();
					}
					
					st.status=9;
				}else if(GUI.Button(new Rect(100,180,80,50),"jujue"))
				{
					st.status=9;
				}
			}
			else
			{
				ShowInfo(st,i,row);
			}
		}
	}
	
	/// <summary>
	/// Lays the bot buttons out ten per row. Index 23, for example, gives column 3 and row 2, so x
	/// = 100 + 300 = 400 and y = 60.
	/// </summary>
	void ShowInfo(RobotST st,int index,int count)
	{
		int x=100;
		int y=0;
		
		int rowSpace=10;
		int row=count/rowSpace;
		if(count%rowSpace>0)
			row++;
		
		int rowc=index%rowSpace;
		int rowInde=index/rowSpace;
		
		
		int w=100;
		int h=30;
		x+=w*rowc;
		y+=h*rowInde;
		
		
		string text=st.name+"( "+st.status.ToString()+")";
		if(GUI.Button(new Rect(x,y,w,h),text))
		{
			// Clicking a button advances the bot: status 2 authenticates, status 4 requests the
			// role list, and status 9 switches to the manual status 20 controls.
			if(st.status==2)
				 st.m_Robotlogic.AuthAccount();
			else if(st.status==4)
				st.m_Robotlogic.GetRoleListInfo();
			else if(st.status==9)
				st.status=20;
		}
		
		if(st.status==9)
			DoOtherThing(st);
	}
	
	
	/// <summary>
	/// An account with a role enters the game with its first role; one without roles creates a
	/// role. Accounts with no login data yet are left alone.
	/// </summary>
	void DoGameWork(RobotST st)
	{
		if(Robot_PlayerManager.Instance.m_UserData.ContainsKey(st.name))
		{
			List<RoleLoginData> list=Robot_PlayerManager.Instance.m_UserData[st.name];
			
			if(list.Count>0)
			{
				RoleLoginData data=list[0];
				EnterGame(data,st);
			}
			else
			{
				CreateRole(st);
			}
		}
	}

	void CreateRole(RobotST st)
	{
		st.m_Robotlogic.CreateRole(st.name,st.type,st.sex);
		st.status=6;
	}
	void EnterGame(RoleLoginData data,RobotST st)
	{
		RoleData_N _roleData = new RoleData_N();
			
		_roleData.Rolename = data.Name;
		_roleData.scene = "zhucheng";
		_roleData.type=data.RoleType;
		_roleData.sex=data.Sex;
		_roleData.roleId=data.RoleID;	
		_roleData.peerlevel=data.peerlevel;
		_roleData.viplevel=data.viplevel;
		_roleData.nLevel=data.Level;
		
		st.m_Robotlogic.EnterGame(_roleData);
		
		st.status=8;
	}
	
	
	/// <summary>
	/// Limits actions per time window. The window starts at dt, and calls within 1000 ms count up,
	/// so actions stop once the count reaches 10. The first call after more than a second clears dt
	/// and the count and still acts.
	/// </summary>
	void DoOtherThing(RobotST st)
	{

		if(!st.dt.HasValue)
			st.dt=LocalTimeAdjustment.Localtimeadjustment.Now;
		System.TimeSpan s=LocalTimeAdjustment.Localtimeadjustment.Now-st.dt.Value;
		
		if(s.TotalMilliseconds<=1000)
		{
			st.DoCount++;
			if(st.DoCount>=10)
				return;
		}	
		else
		{
			st.dt=default(System.Nullable<System.DateTime>);
			st.DoCount=0;		
		}
		
		int ri=1;
		Robot_logic logic=st.m_Robotlogic;
		// ri is fixed at 1, so only BuyItem runs.
		switch(ri)
		{
			case 1:
				logic.BuyItem(st);
				break;
			case 2:
				logic.DoCopy();
				break;
			case 3:
				logic.DoMission(st);
				break;
			case 4:
				logic.DoExchange();
				break;
			case 5:
				logic.DoGameble();
				break;
			case 6:
				logic.DoPK();
				break;
				
			case 7:
				logic.DoSellItem();
				break;
			case 8:
				logic.ReturnToLoginScreen();
				break;
			default:
				break;	
			
		}
		
		// An action that set status 13 keeps it so the reconnect wait applies; otherwise the bot
		// stays at 9 and acts again later.
		if(st.status==13)
			return;
		else
			st.status=9;
	}
	
}
