/*
 * Gathers the game's platform glue behind static methods: Android device and process queries and
 * alert dialogs reached through Java classes, recording controls, quit handling, channel-specific
 * login-screen setup and the start of login. No instances are made; the static fields hold device
 * values and the login time. InitPublishSDK is the startup step: it creates the recorder object,
 * prepares the main camera and loads the login level. On the login screen, ProcessLoginBtn shapes
 * the buttons for the current publish channel. ApplyLogin then runs the login: it picks the
 * credential, stores the chosen server through Save, resolves the server address and reconnects
 * the account peer.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using System.Text;

public class SKBonjour
{
	/// <summary>
	/// The m_ IP address.
	/// </summary>
	public static string s_IPAddress;
	
	/// <summary>
	/// The m_ MAC address.
	/// </summary>
	public static string s_MacAddress = null;
	
	/// <summary>
	/// The imei.
	/// </summary>
	public static string s_IMEI;

	/// <summary>
	/// 快吧视频打开时间
	/// </summary>
	public static string s_KamcordOpen;
   
    /// <summary>
    /// 是创建登陆的
    /// </summary>
    public static float logintime;
                  
	#region debug begin
	/// <summary>
	/// Starts the crash handler.
	/// </summary>
	public static void StartCrashHander(string url)
	{
		// These calls rely on the Android player: the current activity is fetched from the Unity
		// player class and handed to the Java side with the url in one static call.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass jc2 = new AndroidJavaClass("com.BraleRio.application.CrashHander");
		jc2.CallStatic("InitDirct", jo, url);
	}
	#endregion 
		
	public static void StartRecord()
	{
		// Logs a marker line, then forwards to one static Kamcord call; StopRecord and ShareVideo
		// follow the same pattern.
		UnityEngine.Debug.Log("StartRecord ===============");
		
		Kamcord.StartRecording();
	}
	
	public static void StopRecord()
	{
		UnityEngine.Debug.Log("StopRecord ===============");
		
		Kamcord.StopRecording();
	}
	
	public static void ShareVideo()
	{
		UnityEngine.Debug.Log("ShareVideo ===============");
		
		Kamcord.ShowView();
	}
	public static void ProcessEscape()
	{
		// OnQuit is passed to the message box as its fifth argument, so this method itself never
		// quits.
		MessageBox.Show("tip",
			"AskQuitTip",
			null,
			null,
			OnQuit
		);
	}	
	private static void OnQuit(object [] args)
	{
		// The callback arguments are ignored, so any invocation quits.
		QuitGameProcess();
	}

	private static void InitKamcordGameObject()
	{
		// DontDestroyOnLoad keeps this object across scene loads, so its Kamcord component
		// outlives the level change that InitPublishSDK starts next.
		GameObject go = new GameObject(); 
		go.name = "KamcordPrefab";
		Kamcord kamcord_instance = go.AddComponent<Kamcord>();
		GameObject.DontDestroyOnLoad(go);
	}
	public static void InitPublishSDK()
	{
		// The recorder object is created first, and the main camera is renamed and given its
		// controller before LoginGUI loads. Camera.main is null when no camera is tagged
		// MainCamera, and the next two lines would then throw.
		InitKamcordGameObject();
		
		Camera.main.gameObject.name = "Main Camera";
		Camera.main.gameObject.AddComponent<SKCameraController>();
		
		BundlesController.m_Instance.LoadLevel("LoginGUI");
	}
	
	public static void ProcessBackToLogin()
	{
	}
	
	public static void ProcessHome()
	{
	}
	
	public static void QuitGameProcess()
	{
		Application.Quit();
	}
	
	public static void InitHero(RoleDataRaw role)
	{
		// The role argument is not read; only the game info submit runs.
		SelvaNexSample.submitGameInfo();
	}
	
	public static void ProcessLoginBtn(UIEventListener btn_AccountManger
		, UILocalize loc_AmountManager
		, UIEventListener btn_BindMobile
		, UIEventListener btn_Forum
		, UIEventListener btn_New)
	{
		// Sets the account button's localized key or hides buttons by channel. For example,
		// UC_ANDROID only sets MemberCenter, SN_ANDROID also hides btn_New, XIAOMI_ANDROID hides
		// the account button and leaves its key unchanged, and an unlisted channel gets
		// btn_Account.
		switch(Game.Instance.m_Publish)
		{
		case PUBLISH_VERSION.SN_ANDROID:		//疯狂蝌蚪平台
		case PUBLISH_VERSION.APPCHINA_ANDROID:	//应用汇平台
		case PUBLISH_VERSION.WAN_ANDROID:
			{
				loc_AmountManager.Key = "MemberCenter";
				btn_New.gameObject.SetActive(false);
				break;
			}
		case PUBLISH_VERSION.UC_ANDROID:
		case PUBLISH_VERSION.OPPO_ANDROID:
		case PUBLISH_VERSION.WOODANT_ANDROID:
			{loc_AmountManager.Key = "MemberCenter";break;}
		case PUBLISH_VERSION.MZW_ANDROID:
		case PUBLISH_VERSION.HUAWEI_ANDROID:
			{loc_AmountManager.Key = "LoginOut";break;}
		case PUBLISH_VERSION.ELMERO_ANDROID:
		case PUBLISH_VERSION.QIHU_ANDROID:
		case PUBLISH_VERSION.DUOKU_ANDROID:
		case PUBLISH_VERSION.ANZHI_ANDROID:
		case PUBLISH_VERSION.WANDOUJIA_ANDROID:
		case PUBLISH_VERSION.XIAOMI_ANDROID:
		case PUBLISH_VERSION.YJ4399_ANDROID:
		case PUBLISH_VERSION.YYB_ANDROID:
		case PUBLISH_VERSION.LENOVO_ANDROID:
		case PUBLISH_VERSION.GIONEE_ANDROID:
		case PUBLISH_VERSION.PIPAW_ANDROID:
		case PUBLISH_VERSION.YOU49_ANDROID:
		case PUBLISH_VERSION.WUGWAN_ANDROID:	//窝瓜
		case PUBLISH_VERSION.ELMERO_ZB:
		case PUBLISH_VERSION.ELMERO_JB:
		case PUBLISH_VERSION.MMBILLING_ANDROID:
		case PUBLISH_VERSION.VIETNAM_ANDROID:
		case PUBLISH_VERSION.VIETNAM_IOS:
		case PUBLISH_VERSION.NORTHERN_AMERICA_ANDROID:
		case PUBLISH_VERSION.NORTHERN_AMERICA_IOS:
		case PUBLISH_VERSION.THAILAND_ANDROID:
		case PUBLISH_VERSION.THAILAND_IOS:
		case PUBLISH_VERSION.LITTLE_WEALTHGOD_ANDROID:
			{
				btn_AccountManger.gameObject.SetActive(false);
				break;
			}
		case PUBLISH_VERSION.MOBILEBASE_ANDROID:
			{loc_AmountManager.Key = "MoreGame";break;}
		case PUBLISH_VERSION.UNIONSDK_ANDROID:
			// nothing to do
			break;
		default:
			{loc_AmountManager.Key = "btn_Account";break;}
		}
				
		// Bind-mobile and forum buttons show for these three channels. For any other channel,
		// bind-mobile is hidden and the forum shows for OPPO_ANDROID alone. Each call adds another
		// onClick handler with += rather than replacing one.
		if(Game.Instance.m_Publish == PUBLISH_VERSION.ELMERO_APP ||
			Game.Instance.m_Publish == PUBLISH_VERSION.AIYX_ANDROID ||
			Game.Instance.m_Publish == PUBLISH_VERSION.CHINAUNICOM_ANDROID)
		{
			btn_BindMobile.gameObject.SetActive(true);
			btn_BindMobile.onClick += delegate(GameObject go)
			{
			};
		
			btn_Forum.gameObject.SetActive(true);
			btn_Forum.onClick += delegate(GameObject go)
			{
			};
		}
		else
		{
			btn_BindMobile.gameObject.SetActive(false);
			if(Game.Instance.m_Publish == PUBLISH_VERSION.OPPO_ANDROID)
			{
				btn_Forum.gameObject.SetActive(true);
				btn_Forum.onClick += delegate(GameObject go)
				{
				};
			}
			else
			{
				btn_Forum.gameObject.SetActive(false);
			}
		}
	}
	
	public static void RKCallUserCenter()//for elmero
	{
	}
			
	public static void OpenLogin()
	{
		SelvaNexSample.login();
	}
	
	public static void AmoutManagerClick()
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_USER_AUTHOR_FRAME);
	}
	
	public static void ProcessResume()
	{
	}


	/// <summary>
	/// Gets the android mac.
	/// </summary>
	/// <returns>
	/// The android mac.
	/// </returns>
	/// 	
	public static string GetAndroidMac()
	{
		// Each getter builds a fresh AndroidJavaClass for the utility class and returns the string
		// from one static Java method, so these getters rely on the Android player.
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.Eden.PlatFormUtility");
		return jc.CallStatic<string>("GetMac");
	}
	
	/// <summary>
	/// Gets the IMEI.
	/// </summary>
	/// <returns>
	/// The IMEI.
	/// </returns>
	public static string GetIMEI()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.Eden.PlatFormUtility");
		return jc.CallStatic<string>("GetIMEI");
	}
	
	/// <summary>
	/// Gets the local ip address.
	/// </summary>
	/// <returns>
	/// The local ip address.
	/// </returns>
	public static string GetLocalIpAddress()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.Eden.PlatFormUtility");
		return jc.CallStatic<string>("GetLocalIpAddress");
	}
	
	/// <summary>
	/// Gets the local mac address from ip.
	/// </summary>
	/// <returns>
	/// The local mac address from ip.
	/// </returns>
	public static string GetLocalMacAddressFromIp()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.Eden.PlatFormUtility");
		return jc.CallStatic<string>("GetLocalMacAddressFromIp");
	}
	
	/// <summary>
	/// 进程信息
	/// </summary>
	/// <returns>
	/// The process.
	/// </returns>
	public static string GetProcess()
	{
		// Process, service and task lists come from a separate BI class, each returned as one
		// string.
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.BI.BIManager");
		return jc.CallStatic<string>("getProcess");
	}
	
	public static string getService()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.BI.BIManager");
		return jc.CallStatic<string>("getService");
	}
	
	public static string getTasks()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.BraleRio.BI.BIManager");
		return jc.CallStatic<string>("getTasks");
	}
	
	//显示提示语句 
	public static void ShowAlert(string title,string content,string ok,string cancel,string functionOk,string functionCancel,string messageObject)
	{
		// The Java alert is built inside runOnUiThread because Android views must be created on
		// the UI thread, while Unity scripts run on their own thread.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			//业务代码
			AndroidJavaClass jc2 = new AndroidJavaClass("com.BraleRio.Eden.AlertBox"); 		
			jc2.CallStatic("Show",title,content,ok,cancel,functionOk,functionCancel,messageObject);
		}));
	}
	
	/// <summary>
	/// 服务器保存
	/// </summary>
	public static void Save()
	{
		// Keeps a most-recent-first list of up to three servers. Example: chosen S2 with stored
		// First S1, Second S2 and Third S3 gives the list S2, S1, S3, because the Contains check
		// drops the repeated S2. First then becomes S2, Second S1 and Third S3.
		string firstServer = PlayerPrefs.GetString("FirstServer");
		string secondServer = PlayerPrefs.GetString("SecondServer");
		string thirdServer = PlayerPrefs.GetString("ThirdServer");
		
		List<string> serverList = new List<string>(4);
		
		// The chosen server is also stored under its own key, and it always heads the list.
		PlayerPrefs.SetString("RecentSever",UIServer.ChooseServer);
		serverList.Add (UIServer.ChooseServer);
		if(!serverList.Contains(firstServer))
		{
			serverList.Add(firstServer);
		}
		
		if(!serverList.Contains(secondServer))
		{
			serverList.Add(secondServer);
		}
		
		if(!serverList.Contains(thirdServer))
		{
			serverList.Add(thirdServer);
		}
		// index maps list position to key, and the loop stops after three writes. Example: chosen
		// S4 with stored S1, S2, S3 gives four entries, S4, S1, S2, S3, so S3 falls off.
		int index = 0;
		foreach(string server in serverList)
		{
			switch(index)
			{
			case 0:
				PlayerPrefs.SetString("FirstServer",server);
			break;
			case 1:
				PlayerPrefs.SetString("SecondServer",server);
				break;
			case 2:
				PlayerPrefs.SetString("ThirdServer",server);
				break;
			}
			index++;
			if(index >=3)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// 应用登陆
	/// </summary>
	public static void ApplyLogin()
	{
		string userinfo = Game.Instance.Passwod;
		// Time.time, the seconds since startup, is recorded when the attempt begins, before any
		// check can return.
		logintime = Time.time;
		
		switch(Game.Instance.m_Publish)
		{
			case PUBLISH_VERSION.AIYX_ANDROID:
			case PUBLISH_VERSION.CHINAUNICOM_ANDROID:
			case PUBLISH_VERSION.ELMERO_ZB:
			case PUBLISH_VERSION.ELMERO_JB:
			case PUBLISH_VERSION.MMBILLING_ANDROID:
			case PUBLISH_VERSION.ELMERO_APP:
			case PUBLISH_VERSION.ELMERO_ANDROID:
				// For these channels the login data is PlatAccountPeer.Elmero_Jeson rather than
				// the stored password, so an empty value there sends the user to OpenLogin.
				userinfo =  PlatAccountPeer.Instance.Elmero_Jeson;
				break;
		}
		
		UTools.__LogInfo("ApplyLogin");
		if(string.IsNullOrEmpty(userinfo))
		{
			UTools.__LogInfo("ApplyLogin = null");

            OpenLogin();
		}
		else if(!string.IsNullOrEmpty(userinfo))
		{
			// onShaLou(true) raises the waiting indicator. The no-server path and the DNS failure
			// path lower it again with false.
			if(GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
			UTools.__LogInfo("dsdfsdfs = " + Time.time);
            // With no server chosen, this lowers onShaLou again and returns before Save, so
            // nothing is stored.
            if(string.IsNullOrEmpty(UIServer.ChooseServer))
            {
                if(GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(false);
                }
                return;
            }
			Save();

            int m_IsDns = ServerConfig.dic[UIServer.ChooseServer].m_IsDns;

            if (m_IsDns == 0)
            {
                Game.Instance.GameServerIP = ServerConfig.dic[UIServer.ChooseServer].IP + ":" + ServerConfig.dic[UIServer.ChooseServer].port;
                Game.Instance.GameServerID = ServerConfig.dic[UIServer.ChooseServer].m_serverid;
            }
            else
            {
                IPHostEntry ipEntry;
                try
                {
                    // Dns.GetHostEntry blocks until the lookup finishes and throws on failure. The
                    // catch lowers the indicator and abandons the login.
                    ipEntry = Dns.GetHostEntry(ServerConfig.dic[UIServer.ChooseServer].IP);
                }
                catch (Exception)
                {
                    if(GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(false);
                    }
                    return;
                }
                if (ipEntry != null && ipEntry.AddressList.Length > 0)
                {
                    // Only the first resolved address is used, joined to the configured port.
                    Game.Instance.GameServerIP = ipEntry.AddressList[0].ToString() + ":" + ServerConfig.dic[UIServer.ChooseServer].port;
                    Game.Instance.GameServerID = ServerConfig.dic[UIServer.ChooseServer].m_serverid;
                }
                else
                {
                    return;
                }
            }
            
			// Network mode is set and all peer connections are closed before the login connect, so
			// the connect starts with no open link.
			Game.Instance.m_GameMode = GameMode.MODE_NET;
			PlatAccountPeer.Instance .DisconnectAll();
			PlatAccountPeer.Instance.Connect (GameAccountStatus.GAME_ACCOUNT_STATUS_LOGIN);
		}
	}
}
