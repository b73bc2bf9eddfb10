/*
 * Drives the login screen: it shows the version, wires the account buttons, groups the
 * ServerConfig entries into pages of up to nine, and lets the player pick a server.
 * UpdateServerList builds static page maps once. ShowAllPage or ShowNewPage builds the page tabs,
 * and ShowPage fills the server buttons. OnActive shows the announcement at most once a calendar
 * day and picks a default server. After login, multiplayer events either enter the game, go to
 * role creation, or disconnect with a message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginFrame : IFrame {


	public GameObject serverRoot;
	public GameObject loginRoot;
	public UIEventListener btn_server;
	public UIEventListener btn_stGame;
	public UILocalize lb_ServerName;						// 显示的服务器名
	/// <summary>
	/// 新手引导的按钮
	/// </summary>
	public UIEventListener btn_New;
	public UIEventListener btn_SysSet;
	public UIServer[] recentServer;
	

	public UIEventListener btn_AccountManger;			// 账号管理（仅SDK）
	public UILabel lb_version;							// 版本号

	public UIEventListener btn_BindMobile;				// 绑定手机（仅SDK）
	public UIEventListener btn_Forum;					// 社区（仅SDK）
	
	public UILocalize loc_AmountManager;

	public GameObject go_QuabeToPrefab;
	public GameObject go_QuabeToPayPrefab;
	
	/// <summary>
	/// Maps page number to (slot 1..9 to server key); m_NewServerList does the same for servers
	/// flagged new. Being static, both survive across frame instances.
	/// </summary>
	private static Dictionary<int,Dictionary<int,string>> m_ServerList;
	private static Dictionary<int,Dictionary<int,string>> m_NewServerList;
	private static UIEventListener.VoidDelegate mm;
	/// <summary>
	/// Tells ShowPage which map to read; ShowAllPage and ShowNewPage set it.
	/// </summary>
	private bool m_bShowAll = true;
	public UIDynamicListDragPannel pannel_ServerPage;
	public UIServer[] m_PageServer;
	/// <summary>
	/// The page that ShowPage(-1) opens for each mode; both are overwritten when the tabs are
	/// built.
	/// </summary>
	private int AllPageLast = 1;
	private int NewPageLast = 1;
	void Awake()
	{
		/// <summary>
		/// 记录登录时的时间，防止长时间LOGIN页面超时，导致连接里的数据包得不到处理
		/// </summary>
		ResourceLoadingManager.InTime = LocalTimeAdjustment.Localtimeadjustment.Now;
	}
	
	/// <summary>
	/// 特效
	/// </summary>
	public GameObject go_Fx;

	protected override void Start()
	{
		SKBonjour.ProcessLoginBtn(btn_AccountManger,loc_AmountManager,btn_BindMobile,btn_Forum,btn_New);
		/// <summary>
		/// 设置版本号
		/// </summary>
		string tmpVersion = FileVersionSystem.instanse.CurVersion.ToString();
		
		lb_version.text = FileVersionSystem.instanse.BundleVersion;
		/// <summary>
		/// 更改摄像机名字和编辑器保持一致
		/// </summary>
		Camera.main.gameObject.name = "Main Camera";
			
		base.Start();

		btn_server.onClick += OnOpenNewServer;
		btn_stGame.onClick += OnOpenUserName;
		btn_Allserver.onClick += OnOpenServer;
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		Game.Instance.onGameEvent += OnGameEventHandler;
		
		btn_New.onClick += OnGuider;
		btn_SysSet.onClick += OnShowSysSet;
		btn_AccountManger.onClick += delegate(GameObject go) {
			SKBonjour.AmoutManagerClick();
		};
		
		/// <summary>
		/// 更改摄像机名字和编辑器保持一致
		/// </summary>
		Camera.main.gameObject.name = "Main Camera";
		/// <summary>
		/// 添加摄像机动态缩放功能脚本
		/// </summary>
		Camera.main.gameObject.AddComponent<SKCameraController>();
		
		SelvaNexSample.init();
	}

	/// <summary>
	/// go_Fx mirrors loginRoot every frame, so the effect disappears while the server list is open.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		if ( loginRoot.activeSelf)
		{
			go_Fx.SetActive (true);
		}
		else
		{
			go_Fx.SetActive (false);
		}
	}

	void OnDestroy()
	{
		btn_server.onClick -= OnOpenNewServer;
		btn_stGame.onClick -= OnOpenUserName;
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		Game.Instance.onGameEvent -= OnGameEventHandler;
		btn_New.onClick -= OnGuider;
		btn_SysSet.onClick -= OnShowSysSet;
	}
	
	void OnGameEventHandler(GameEventArgs args)
	{
		switch(args.Type)
		{
		case GameETypes.Peerage_LvUp:
            Hero.PlaySound(207);
			break;
		}
	}

	void OnShowSysSet(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SYS_SET);
	}
	
	void OnGuider(GameObject go)
	{
		Game.Instance.m_GameMode = GameMode.MODE_SIGNLE;
		Game.Instance.IsGuider = true;
		GameSceneManager.LoadScene("dl_dt_a");
	}

	void OnMPEventHandler(MPEventArgs args)
	{
		// The frame stays in the UI root: once the role screen is up or a role is being created, the role list is theirs
		if (Game.Instance.bInSelectFrame || Game.bCreateRole)
			return;
		// Each handled case first calls onShaLou(false) when it is set. On success, the account
		// and password are saved to PlayerPrefs so OnActive can reload them. GET_ROLE_INFOR enters
		// the game, and ROLE_INFO_NONE sets the waiting-create status and loads the scene. Both
		// error cases disconnect and show a message, and AUTH_FAIL does nothing.
		switch(args.Type)
		{
		case MPETypes.NO_ACCOUNT:
		{
			Game.Instance.Disconnect();
			if(GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(false);
			}
		MessageBox.Show("tip","NoAcount",null,null,null,null);
		}
			break;
		case MPETypes.GET_ROLE_INFOR:
		{
			if(GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(false);
			}

			PlayerPrefs.SetString("UserName",Game.Instance.Account);
			PlayerPrefs.SetString("PassWord",Game.Instance.Passwod);
			

			Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_LOADED_LOGIN;
			Game.Instance.StarGame_Enter();
		}
			break;
		case MPETypes.ROLE_INFO_NONE:
		{
			if(GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(false);
			}

			PlayerPrefs.SetString("UserName",Game.Instance.Account);
			PlayerPrefs.SetString("PassWord",Game.Instance.Passwod);


			Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_WAITTING_CREATE;

			GameSceneManager.LoadScene("dl_dt_a");
		}
			break;
		case MPETypes.ROLE_INFO_ERROR:
		{
			if(GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(false);
			}
			Game.Instance.Disconnect();
			MessageBox.Show("tip","getRoleInfoError",null,null,null,null);
		}
			break;
		case MPETypes.AUTH_FAIL:
			break;
		}
		
	}

	void OnServerSelectOk(GameObject go)
	{


	}

	/// <summary>
	/// InTime comes from Awake; when it is null the click does nothing. A timeout occurs when any
	/// day or hour has passed or the minutes reach nTimeOut. With nTimeOut = 30, 45 minutes times
	/// out, and so does 1h05 via the hours check. The dialog's OK resets resource loading.
	/// </summary>
	void OnOpenUserName(GameObject go)
	{
		if(ResourceLoadingManager.InTime != null)
		{
			TimeSpan TS = (TimeSpan)(LocalTimeAdjustment.Localtimeadjustment.Now - ResourceLoadingManager.InTime);
			
			if(TS.Days > 0 || TS.Hours > 0 || TS.Minutes >= ResourceLoadingManager.nTimeOut)
			{
				// 登录超时，弹出重新进入窗口
				MessageBox.Show("tip","LoginTimeOut",null,null,OnOkCallBack,null);
				return;
			}

			UTools.__LogInfo("OnOpenUserName  " );

			SKBonjour.OpenLogin();
		}
		
		
	}
	void OnOkCallBack(params object[] args)
	{
		ResourceLoadingManager.ReSetResourceLoading();
	}
	
	public UIEventListener btn_Allserver;
	
	/// <summary>
	/// m_Page holds {page, slot}; {2,5} stores the key at m_ServerList[2][5]. A repeated page and
	/// slot keeps the entry enumerated later. The maps are built only while m_ServerList is null.
	/// </summary>
	void UpdateServerList()
	{
		if(m_ServerList == null)
		{
			m_ServerList = new Dictionary<int, Dictionary<int, string>>();
			m_NewServerList = new Dictionary<int, Dictionary<int, string>>();
			foreach(KeyValuePair<string,ServerConfig> item in ServerConfig.dic)
			{
				int[] page = item.Value.m_Page;
				Dictionary<int,string> temment = null;
				if(!m_ServerList.TryGetValue(page[0], out temment))
				{
					temment = new Dictionary<int, string>();
				}
				temment[page[1]] = item.Key;
				m_ServerList[page[0]] = temment;

				if (item.Value.NewServer == 1)
				{
					int[] newpage = item.Value.m_NewPage;
					Dictionary<int,string> newtemment = null;
					if (!m_NewServerList.TryGetValue (newpage [0], out newtemment))
					{
						newtemment = new Dictionary<int, string> ();
					}
					newtemment [newpage [1]] = item.Key;
					m_NewServerList [newpage [0]] = newtemment;
				}
			}
		}
	}
	
	/// <summary>
	/// Inserting at index 0 reverses the key order, so list[0] is the last key enumerated and
	/// becomes the default page. btn_Allserver is hidden because all servers are already listed.
	/// </summary>
	void ShowAllPage()
	{
		m_bShowAll = true;
		pannel_ServerPage.Create (m_ServerList.Count);
		List<GameObject> childs = pannel_ServerPage.Childs;
		int i =0;

		List<int> list = new List<int> ();
		foreach (int j in m_ServerList.Keys)
		{
			list.Insert (0, j);
		}

		AllPageLast = list [0];	

		foreach (int j in list)
		{
			// childs has one entry per page because Create received the map's Count.
			UIServerPage page = childs [i].GetComponent<UIServerPage> ();
			page.Page = j;
			page.lf = this;
			i++;
		}

		btn_Allserver.gameObject.SetActive (false);
	}

	/// <summary>
	/// Same as ShowAllPage over the new-server map, but it shows btn_Allserver to switch to the
	/// full list.
	/// </summary>
	void ShowNewPage()
	{
		m_bShowAll = false;
		pannel_ServerPage.Create (m_NewServerList.Count);
		List<GameObject> childs = pannel_ServerPage.Childs;
		int i =0;
		List<int> list = new List<int> ();
		foreach (int j in m_NewServerList.Keys)
		{
			list.Insert (0, j);
		}

		NewPageLast = list [0];

		foreach (int j in list)
		{
			UIServerPage page = childs [i].GetComponent<UIServerPage> ();
			page.Page = j;
			page.lf = this;
			i++;
		}

		btn_Allserver.gameObject.SetActive (true);
	}

	/// <summary>
	/// -1 means the default page for the current mode. The matching tab is marked selected, and
	/// slots 1..9 fill m_PageServer[0..8]. Missing slots are hidden, so m_PageServer needs at least
	/// nine entries.
	/// </summary>
	public void ShowPage(int page)
	{
		if(page == -1)
		{
			page = m_bShowAll ? AllPageLast:NewPageLast;
		}
		foreach(GameObject item in pannel_ServerPage.Childs)
		{
			UIServerPage pageitem = item.GetComponent<UIServerPage>();
			pageitem.Select = (pageitem.Page == page);
		}

		// page must be a key of the current map, or the indexer throws KeyNotFoundException.
		Dictionary<int, string> info = m_bShowAll ? m_ServerList[page] : m_NewServerList[page];
		for(int i =1;i<=9;i++)
		{
			string servername;
			if(info.TryGetValue(i, out servername))
			{
				m_PageServer[i-1].gameObject.SetActive(true);
				m_PageServer[i-1].server = servername;
			}else
			{
				m_PageServer[i-1].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The three recent servers come from PlayerPrefs. Each is shown only if ServerConfig still has
	/// it and it differs from the earlier ones, so first = second = "A" hides the second.
	/// </summary>
	void OnOpenServer(GameObject go)
	{
		loginRoot.SetActive(false);
		serverRoot.SetActive(true);
		
		ShowAllPage();
		ShowPage(-1);
		
		
		string first = PlayerPrefs.GetString("FirstServer");
		string second = PlayerPrefs.GetString("SecondServer");
		string third =  PlayerPrefs.GetString("ThirdServer");

		if(!string.IsNullOrEmpty(first) && ServerConfig.dic.ContainsKey(first))
		{
			recentServer[0].gameObject.SetActive(true);
			recentServer[0].server = first;
		}else
		{
			recentServer[0].gameObject.SetActive(false);
		}
		
		if(!string.IsNullOrEmpty(second) && ServerConfig.dic.ContainsKey(second) && second != first)
		{
			recentServer[1].gameObject.SetActive(true);
			recentServer[1].server = second;
		}else
		{
			recentServer[1].gameObject.SetActive(false);
		}
		
		if(!string.IsNullOrEmpty(third) && ServerConfig.dic.ContainsKey(third) && third != second && third != first)
		{
			recentServer[2].gameObject.SetActive(true);
			recentServer[2].server = third;
		}
		else
		{
			recentServer[2].gameObject.SetActive(false);
		}

		// Slides the panel from y = 500 to y = -170 over 0.6 seconds, keeping x and z.
		Vector3 v = serverRoot.transform.localPosition;
		v.y =500;
		serverRoot.transform.localPosition = v;
		v.y =-170f;
		TweenPosition.Begin(serverRoot,0.6f,v);
	}
	
	/// <summary>
	/// Like OnOpenServer, but it opens the new-server pages.
	/// </summary>
	void OnOpenNewServer(GameObject go)
	{
		loginRoot.SetActive (false);
		serverRoot.SetActive (true);

		ShowNewPage();
		ShowPage(-1);
		
		
		string first = PlayerPrefs.GetString("FirstServer");
		string second = PlayerPrefs.GetString("SecondServer");
		string third =  PlayerPrefs.GetString("ThirdServer");
		
		if(!string.IsNullOrEmpty(first) && ServerConfig.dic.ContainsKey(first))
		{
			recentServer[0].gameObject.SetActive(true);
			recentServer[0].server = first;
		}else
		{
			recentServer[0].gameObject.SetActive(false);
		}
		
		if(!string.IsNullOrEmpty(second) && ServerConfig.dic.ContainsKey(second) && second != first)
		{
			recentServer[1].gameObject.SetActive(true);
			recentServer[1].server = second;
		}else
		{
			recentServer[1].gameObject.SetActive(false);
		}
		
		if(!string.IsNullOrEmpty(third) && ServerConfig.dic.ContainsKey(third) && third != second && third != first)
		{
			recentServer[2].gameObject.SetActive(true);
			recentServer[2].server = third;
		}
		else
		{
			recentServer[2].gameObject.SetActive(false);
		}
		
		Vector3 v = serverRoot.transform.localPosition;
		v.y =500;
		serverRoot.transform.localPosition = v;
		v.y =-170f;
		TweenPosition.Begin(serverRoot,0.6f,v);
	}
	
	
	
	/// <summary>
	/// The announcement is shown when no time is saved, when the day, month or year number went up,
	/// or when a full day passed. Last on the 31st and now on the 1st gives interval_Day below
	/// zero, but interval_Month of 1 still triggers it.
	/// </summary>
	protected override void OnActive(bool active)
	{
		if(active)
		{
			string LastAnounceTime = PlayerPrefs.GetString ("LastAnounceTime");

			if (string.IsNullOrEmpty (LastAnounceTime))
			{
				CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ANOUNCEMENT_FRAME);
				// Saved in this format so Convert.ToDateTime can parse it on the next activation.
				PlayerPrefs.SetString ("LastAnounceTime", LocalTimeAdjustment.Localtimeadjustment.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
			} 
			else
			{
				DateTime lastTime =Convert.ToDateTime(LastAnounceTime);
				TimeSpan curInterval = LocalTimeAdjustment.Localtimeadjustment.Now -lastTime;				
				int interval_Day = LocalTimeAdjustment.Localtimeadjustment.Now.Day - lastTime.Day;
				int interval_Month = LocalTimeAdjustment.Localtimeadjustment.Now.Month - lastTime.Month;
				int interval_Year = LocalTimeAdjustment.Localtimeadjustment.Now.Year - lastTime.Year;
	
				if(interval_Day >= 1||interval_Month >= 1||interval_Year>= 1||curInterval.TotalDays >= 1 )
				{
					CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ANOUNCEMENT_FRAME);
					PlayerPrefs.SetString ("LastAnounceTime", LocalTimeAdjustment.Localtimeadjustment.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
				}
					
			}
						
			
			UpdateServerList();
			loginRoot.SetActive(true);
			serverRoot.SetActive(false);
			string userName = PlayerPrefs.GetString("UserName");
			string passWord = PlayerPrefs.GetString("PassWord");
			// 选择服务器
			string server = UIServer.ChooseServer;

			// The fallback order is the chosen server, then the "RecentSever" pref if ServerConfig
			// has it, then m_ServerList[Count][Count]. That last step assumes pages and slots are
			// numbered from 1 with no gaps. With 3 pages and 4 servers on page 3, it picks slot 4
			// of page 3.
			if(string.IsNullOrEmpty(server))
			{
				string sNow = PlayerPrefs.GetString("RecentSever",string.Empty);
				if(ServerConfig.dic.ContainsKey(sNow))
				{
					UIServer.ChooseServer = sNow;
					server = sNow;
				}else
				{
					Dictionary<int, string> info = m_ServerList[m_ServerList.Count];
					UIServer.ChooseServer = info[info.Count];
					server = UIServer.ChooseServer;
				}

			}
			
			// For SELF, SetUser writes the server label and the saved account is loaded. The
			// return skips the plain label write below, which is all other publish values get.
			switch(Game.Instance.m_Publish)
			{
			case PUBLISH_VERSION.SELF:
				SetUser(userName,server);
				Game.Instance.Account = userName;
				Game.Instance.Passwod = passWord;
				return;
			
			}
			lb_ServerName.Key = server;

		}
	}
	
	public string UserName
	{
		set
		{
			if(string.IsNullOrEmpty(value))
			{
				value = string.Empty;
			}
		}
	}

	/// <summary>
	/// An empty server leaves the label untouched, whereas SetUser writes an empty key.
	/// </summary>
	void SetSever(string server)
	{
		if(string.IsNullOrEmpty(server))
		{
			return;
		}
		lb_ServerName.Key = server;
	}
	/// <summary>
	/// 设置用户名和服务器
	/// </summary>
	public void SetUser(string userName,string server)
	{
		if(string.IsNullOrEmpty(userName))
		{
			userName = string.Empty;
		}
		
		if(string.IsNullOrEmpty(server))
		{
			server = string.Empty;
		}
		
		lb_ServerName.Key = server;
	}

	/// <summary>
	/// The system settings button is hidden each time the frame is enabled.
	/// </summary>
	void OnEnable()
	{
		btn_SysSet.gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
	}
}
