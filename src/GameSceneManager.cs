/*
 * Turns network events from MultiplayManager into scene changes, login results and return-to-login
 * prompts. Init subscribes OnMPEventHandler. For room-entry events, the handler reads the scene
 * path from args[0] and, for most events, a copy id from args[1]; it often saves, records room
 * info and calls the static LoadScene. LoadScene pauses network sending and message dispatch and
 * fires onLeaveScene. It then either loads the target level directly or loads the "Switch" level
 * and keeps the target in sNextScene. Authentication results either request the role list or show
 * a message and disconnect, and lost connections go through OnReturnLogin or
 * OnReturnLoginWhenServerClosed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class GameSceneManager
{
    public delegate void VoidDelagate();

    /// <summary>
    /// Static callbacks shared by all callers; onLeaveScene is fired by LoadScene just before the
    /// level load is requested, while onEnterScene is not invoked anywhere in this class.
    /// </summary>
    public static VoidDelagate onEnterScene;
    public static VoidDelagate onLeaveScene;

    /// <summary>
    /// Created eagerly as a shared instance; Init must be called on it before any network event is
    /// handled here.
    /// </summary>
    public static GameSceneManager instance = new GameSceneManager();
    /// <summary>
    /// Target scene kept when LoadScene goes through the "Switch" level instead of loading the
    /// target directly.
    /// </summary>
    public static string sNextScene;
    /// <summary>
    /// Set to true by each LoadScene call that gets past the loading guard; nothing in this class
    /// sets it back to false.
    /// </summary>
    public static bool s_LoadScene = false;

    public void Init()
    {
        // Removing before adding keeps exactly one subscription even if Init runs more than once,
        // and removing a handler that was never added does nothing.
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        MultiplayManager.Instance.onMPEvent += new MultiplayManager.OnEventHandler(OnMPEventHandler);
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        // Entry events expect args[0] to be a boxed string and, except ENTER_GAME, args[1] a boxed
        // int; a differently boxed value throws InvalidCastException when unboxed. A null args
        // skips the event's work.
        switch (args.Type)
        {
            case MPETypes.ENTER_GAME:

                // Set before the null check, so it applies even when no scene path arrives.
                GlobalTools.Instance.bShowOthers = true;
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    Game.Instance.bInSelectFrame = false;
                    // When the "zhucheng" scene is entered while SidekickManager's IncityLeaveCopy
                    // flag is set, the flag is consumed and the load is skipped; the copy and room
                    // resets below still run.
                    if (sPath == "zhucheng")
                    {
                        if (SidekickManager.MyManager.IncityLeaveCopy)
                        {
                            SidekickManager.MyManager.IncityLeaveCopy = false;
                        }
                        else
                        {
                            LoadScene(sPath, true);
                        }
                    }
                    else
                    {
                        LoadScene(sPath, true);
                    }

                    // Entering the main scene clears copy state, records room info with copy id 0
                    // and the main scene type, clears the room, and marks the game as in-server.
                    CopyManager.MyCopyManager.Clean();
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, 0, SCENETYPE.SCENETYPE_MAIN);
					MultiplayManager.Instance.ClearRoom();
                    Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_IN_SERVER;
                }
                break;

            case MPETypes.ENTER_BOSS_ROOM:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];

                    // 保存数据到服务器
                    Game.Instance.Save();

                    // After saving, the level is requested and the room is tagged as a world boss
                    // room with the received copy id.
                    LoadScene(sPath, true);
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, copyId, SCENETYPE.SCENETYPE_WORLD_BOSS);

					MultiplayManager.Instance.ClearRoom();
                }
                break;

            case MPETypes.ENTER_GUILD_BOSS_ROOM_EV:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];

                    // 保存数据到服务器
                    Game.Instance.Save();

                    LoadScene(sPath, true);
                    // Same sequence as the boss room, but the room is tagged with the guild battle
                    // scene type.
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, copyId, SCENETYPE.SCENETYPE_GUID_BATTLE);

                    MultiplayManager.Instance.ClearRoom();
                }
                break;

            case MPETypes.ENTER_GUILD_MONSTER_ROOM:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];

                    // 保存数据到服务器
                    Game.Instance.Save();

                    LoadScene(sPath, true);
                    // Unlike the other room events, this one sets the current copy id directly and
                    // neither sets room info nor clears the room.
                    CopyManager.MyCopyManager.m_nCurrentCopyID = copyId;
                }
                break;

            case MPETypes.ENTER_GUILD_GUARD_ROOM:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];

                    // 保存数据到服务器
                    Game.Instance.Save();

                    LoadScene(sPath, true);
                    // Same sequence as the boss room, but the room is tagged with the guild guard
                    // scene type.
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, copyId, SCENETYPE.SCENETYPE_GUILD_GUARD);

                    MultiplayManager.Instance.ClearRoom();
                }
                break;

            case MPETypes.ENTER_SINGLE_COPY:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];
                    Game.Instance.bInSelectFrame = false;
                    // InitEnterCopy runs before LoadScene, so copy state is prepared before
                    // onLeaveScene fires; no save is made for single copies.
                    CopyManager.MyCopyManager.InitEnterCopy(copyId);
                    LoadScene(sPath, true);
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, copyId, SCENETYPE.SCENETYPE_SINGLE_COPY);

					MultiplayManager.Instance.ClearRoom();
                }
                break;

            case MPETypes.ENTER_MUTI_COPY:
                if (args.args != null)
                {
                    string sPath = (string)args.args[0];
                    int copyId = (int)args.args[1];
                    Game.Instance.bInSelectFrame = false;
                    CopyManager.MyCopyManager.InitEnterCopy(copyId);
                    // Here room info, room clearing and saving all happen before LoadScene, the
                    // reverse of the boss room order.
                    MultiplayManager.Instance.SetRoomInfo(0, sPath, copyId, SCENETYPE.SCENETYPE_MULTIPLAY_COPY);

					MultiplayManager.Instance.ClearRoom();

                    // 保存数据到服务器
                    Game.Instance.Save();

                    LoadScene(sPath, true);
                }
                break;
			case MPETypes.AUTH_OK:
            {
                if(args.args != null)
                {
                    // Result code: 1 proceeds with login, 0 carries a dictionary in args[1], and
                    // 2, 3 and 4 each show a localized message and disconnect; any other code only
                    // reaches the log line below.
                    short back = (short)args.args[0];
                    if(back == 1)
                    {
                        // Role and attribute data are created only when missing, so existing
                        // objects survive a repeated authentication; the role list request comes
                        // last, after the hero is marked master and first-init.
                        if (Hero.MyHero.myRoleData == null)
                        {
                            Hero.MyHero.myRoleData = new RoleDataRaw();
                        }

                        if (Hero.MyHero.AttrData == null)
                        {
                            Hero.MyHero.AttrData = new HeroAttrData();
                        }

                        RefreshManager.MyRefreshManager.Init();

                        Hero.MyHero.myRoleData.IsMaster = true;
                        Hero.MyHero.m_bFirstInit = true;

					    // 请求角色列表
                        Game.Instance.GetRoleListInfo();
                    }
                    else if(back == 2)
                    {
                        String desStr = Localization.instance.Get("HaveLogined");
                        MessageBox.Show("tip", desStr, null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                        Game.Instance.Disconnect();
                        if (GlobalTools.Instance.onShaLou != null)
                        {
                            GlobalTools.Instance.onShaLou(false);
                        }
                    }
                    else if(back == 0)
                    {
                        if(args.args[1] != null)
                        {
                            Dictionary<byte, object> resultDic = (Dictionary<byte, object>)args.args[1];
                            // Key 1 must hold an int: -1 picks the forbiden_login text, and a
                            // positive value appends the number to the forbiden_left_time text (30
                            // gives that text followed by "30"). 0 or anything below -1 leaves the
                            // message empty but still shows the box and disconnects.
                            int leftTime = (int)resultDic[(byte)1];
                            string showStr = string.Empty;
                            if (leftTime == -1)
                            {
                                showStr = Localization.instance.Get("forbiden_login");
                            }
                            else if (leftTime > 0)
                            {
                                showStr = Localization.instance.Get("forbiden_left_time");
                                showStr = string.Format("{0}{1}", showStr, leftTime);
                            }

                            MessageBox.Show("tip", showStr, null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                            Game.Instance.Disconnect();
                        }                        
                    }
                    else if (back == 3)
                    {
                        String desStr = Localization.instance.Get("ServerPlayerFull");
                        MessageBox.Show("tip", desStr, null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                        Game.Instance.Disconnect();
                        if (GlobalTools.Instance.onShaLou != null)
                        {
                            GlobalTools.Instance.onShaLou(false);
                        }
                    }
                    else if (back == 4)
                    {
                        String desStr = Localization.instance.Get("LoginedPlayer");
                        MessageBox.Show("tip", desStr, null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                        Game.Instance.Disconnect();
                        if (GlobalTools.Instance.onShaLou != null)
                        {
                            GlobalTools.Instance.onShaLou(false);
                        }
                    }
                }

                UTools.__LogInfo("AUTH_OK");
                break;
            }

            case MPETypes.DISCONNECT:
                UTools.__LogInfo("MPETypes.DISCONNECT: mode =" + Game.Instance.m_GameMode);
                // Outside MODE_NET this event only calls onShaLou(false); in network mode, either
                // button of the prompt goes back through OnReturnLogin.
                GlobalTools.Instance.onShaLou(false);

                if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                {
                    MessageBox.Show("tip", "returnlogin", null, null, OnReturnLogin, OnReturnLogin, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                }
                break;
            case MPETypes.CONNECT_SERVER_TIMEOUT:
                UTools.__LogInfo("MPETypes.DISCONNECT: mode =" + Game.Instance.m_GameMode);
                GlobalTools.Instance.onShaLou(false);

                if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                {
                    // The repeat and update timers are cancelled before the prompt is shown.
                    NetworkController.Instance.CancelRepeattime();
                    NetworkController.Instance.CancelUpdatetime();
                    MessageBox.Show("tip", "connectservertimeout", null, null, OnReturnLogin, OnReturnLogin, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                }
                break;
            case MPETypes.SERVER_CLOSE:
                UTools.__LogInfo("MPETypes.DISCONNECT: mode =" + Game.Instance.m_GameMode);
                GlobalTools.Instance.onShaLou(false);

                if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                {
                    // Server close uses the return path that may first open a new-version link.
                    MessageBox.Show("tip", "serverclose", null, null, OnReturnLoginWhenServerClosed, OnReturnLoginWhenServerClosed, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                }
                break;
            default:
                break;
        }
    }

    void OnReturnLogin(object[] args)
    {
        // Hides all common UI, switches to login, then disconnects every platform account peer;
        // OnReturnLoginWhenServerClosed ends with these same three steps.
        CommonUIManager.Instance.HideAll(true);
        Game.Instance.GoLogin();
        PlatAccountPeer.Instance.DisconnectAll();
    }

    void OnReturnLoginWhenServerClosed(object[] args)
    {
        string newVersionStr = string.Empty;
        // A link is chosen only for this one publish build: ClientType 0 to 4 picks a LoginInfo
        // key suffix, with 1 and 2 sharing one. Other client types leave the string empty, so
        // nothing is opened.
        if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA_ANDROID)
        {
            switch (Game.Instance.ClientType)
            {
                case 0:
                    // The key is "NewVersionUrl_" plus the enum name of m_Publish plus the suffix.
                    newVersionStr = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_GG");
                break;
                case 1:
                case 2:
                    newVersionStr = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_KT");
                break;
                case 3:
                    newVersionStr = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_NV");
                break;
                case 4:
                     newVersionStr = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_TS");
                break;
            }
            
            if (!string.IsNullOrEmpty(newVersionStr))
            {
                Application.OpenURL(newVersionStr);
            }
        }

        CommonUIManager.Instance.HideAll(true);
        Game.Instance.GoLogin();
        PlatAccountPeer.Instance.DisconnectAll();
    }

    public static void LoadScene(string nextScene, bool withLoadingProgress = true)
    {
        // A request made while Unity is already loading a level is dropped without firing
        // onLeaveScene or changing sNextScene or s_LoadScene.
        if (Application.isLoadingLevel)
            return;

        UTools.__LogInfo("LoadScene =..= " + nextScene);
        // Sending on group 0 and message dispatch are paused only for the length of this call and
        // turned back on before it returns, so onLeaveScene handlers run with the queue paused.
        Network.SetSendingEnabled(0, false);
        Network.isMessageQueueRunning = false;

        // 触发一次GC
        System.GC.Collect();

        s_LoadScene = true;

        if (onLeaveScene != null)
            onLeaveScene();

        // With progress, the "Switch" level is loaded and the real target stays in sNextScene;
        // without it, the target is loaded directly and sNextScene keeps its previous value.
        if (withLoadingProgress == true)
        {
            sNextScene = nextScene;
            BundlesController.m_Instance.LoadLevel("Switch");
        }
        else
        {
            BundlesController.m_Instance.LoadLevel(nextScene);
        }

        Network.isMessageQueueRunning = true;
        Network.SetSendingEnabled(0, true);
    } 
}
