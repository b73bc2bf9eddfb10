using System;
using System.Collections.Generic;
using System.Threading;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The session hub: the game server peer (app "LiteLobby", UDP, serviced on a ThreadPool worker
/// that also sends EventDataQueue's raised events), the account and role state, the requests to
/// the game server (E_OP_TYPE codes), and the queue of GameETypes events handed to onGameEvent on
/// the main loop. Replies go to MultiplayManager (MPETypes) or to onGameEvent (GameETypes); events
/// from the server go through EventDataQueue to MultiplayManager.BoardcastSyncEvent on the main
/// loop. Reply data is read at keys 1, 2, 3… in the order the handlers take it; key 0 is the
/// request's own argument.
/// </summary>
public class Game : IPhotonPeerListener
{
    public const string AppName = "LiteLobby";

    private static Game mInstance;
    public static Game Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Game();
            }
            return mInstance;
        }
    }

    #region 成员变量
    public delegate void OnGameEventHandler(GameEventArgs args);
    public event OnGameEventHandler onGameEvent;
    private Queue<GameEventArgs> mEvents = new Queue<GameEventArgs>();

    private LitePeer peer;
    private bool m_bReconnect = false;
    public bool Connected { get; private set; }
    /// <summary>
    /// Set by Disconnect to stop the worker; the worker clears it when it leaves.
    /// </summary>
    public static bool exitUpdate = false;
    public static LOCK_TEST TestLock = new LOCK_TEST();
    private static object s_Mutex = new object();

    public PUBLISH_VERSION m_Publish = PUBLISH_VERSION.SELF;
    public GameMode m_GameMode = GameMode.MODE_SIGNLE;
    public GameStatus m_GameCurStatus = GameStatus.GAME_STATUS_NONE;
    public GameAccountStatus m_GameAccountStatus = GameAccountStatus.GAME_ACCOUNT_STATUS_NONE;

    public string Account = string.Empty;
    public string Passwod = string.Empty;
    public string NewPasswod = string.Empty;
    public string GameServerIP = string.Empty;
    public int GameServerID;
    public int ClientType = 0;
    public string ChannelName = string.Empty;
    public string p_StrOther = string.Empty;
    public string AppSerialNo = string.Empty;
    public string ExchangeCode = string.Empty;
    public static string strUID = string.Empty;
    public static string strOp = string.Empty;
    public DateTime connectTimeOutTimes = DateTime.Now;

    public static bool bCreateRole = false;
    public bool bFirstInitOk = true;
    public bool bFirstLogin = true;
    public bool bOnload = false;
    public bool bInSelectFrame = false;
    public bool bIsChallenge = false;
    public bool bReconnecting = false;
    public bool waittingReload = false;
    public bool bSend = false;
    public DateTime? heartbitSendtime = null;
    public bool PVP = false;
    public int _hasbindfacebook = 0;

    public bool IsGuider = false;
    public string GuiderName = string.Empty;
    public int GuiderSex;
    public int GuiderRoleType;
    #endregion

    public bool IsNetGame
    {
        get { return m_GameMode == GameMode.MODE_NET && Connected; }
    }

    public static void EnterMutex()
    {
        Monitor.Enter(s_Mutex);
    }

    public static void RealseMutex()
    {
        Monitor.Exit(s_Mutex);
    }

    /// <summary>
    /// Run by the boot (ResourceLoadingManager.InitComponent), again on a reload. The hero starts
    /// afresh (HeroInit on its next use), as after GoLogin.
    /// </summary>
    public void Init()
    {
        Hero.HeroRecycle();
        strOp = Application.platform.ToString();
        strUID = SKBonjour.GetAndroidMac() ?? string.Empty;
        PlatAccountPeer.Instance.onAccountPeereEvent -= OnAccountPeerEventHandler;
        PlatAccountPeer.Instance.onAccountPeereEvent += OnAccountPeerEventHandler;
    }

    #region 事件队列
    /// <summary>
    /// Any thread may queue; the handlers run on the main loop in UpdateEvent.
    /// </summary>
    public void AddNewEvent(GameETypes nTypes, object[] arg = null)
    {
        GameEventArgs args = new GameEventArgs();
        args.Type = nTypes;
        args.args = arg;
        Monitor.Enter(mEvents);
        mEvents.Enqueue(args);
        Monitor.Exit(mEvents);
    }

    /// <summary>
    /// Main loop, once a frame (NetworkController): a dropped link is made again, a reconnected
    /// session waits for its reload (RECONNECTWORK), then server events go to MultiplayManager, the
    /// events queued so far to onGameEvent, and MultiplayManager's own queue is run.
    /// </summary>
    public void UpdateEvent()
    {
        if (bReconnecting && peer == null && !exitUpdate)
        {
            Connect(true);
        }
        if (waittingReload)
        {
            AddNewEvent(GameETypes.RECONNECTWORK);
        }

        EventData eventData;
        EventDataQueue.Instance.DeEventData(out eventData);
        while (eventData != null)
        {
            MultiplayManager.Instance.BoardcastSyncEvent(eventData);
            EventDataQueue.Instance.DeEventData(out eventData);
        }

        int nCount;
        Monitor.Enter(mEvents);
        nCount = mEvents.Count;
        Monitor.Exit(mEvents);
        for (int i = 0; i < nCount; i++)
        {
            GameEventArgs args;
            Monitor.Enter(mEvents);
            args = mEvents.Dequeue();
            Monitor.Exit(mEvents);
            try
            {
                if (onGameEvent != null)
                {
                    onGameEvent(args);
                }
            }
            catch (Exception e)
            {
                UTools.__LogError("onGameEvent " + args.Type + " " + e.Message);
            }
        }

        MultiplayManager.Instance.UpdateEvent();
    }
    #endregion

    #region 账号服务器
    /// <summary>
    /// The account server's answer to AuthByPlatform: [0] return code, [1] its message. On 0 the
    /// link to the account server is closed and the game server is connected.
    /// </summary>
    void OnAccountPeerEventHandler(AccountPeer_EventArgs args)
    {
        if (args.Type != AccountPeer_TYPES.AccontPeer_TYPE_Auth)
            return;
        if (m_GameAccountStatus != GameAccountStatus.GAME_ACCOUNT_STATUS_LOGIN)
            return;
        PlatAccountPeer.Instance.DisconnectAll();
        short nRet = (short)args.args[0];
        if (nRet == 0)
        {
            Connect(false);
        }
        else
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(false);
            }
            MessageBox.Show("tip", (string)args.args[1]);
        }
    }
    #endregion

    #region 连接
    public LitePeer GetPeer()
    {
        return peer;
    }

    public bool NetWorkOk()
    {
        return m_GameMode == GameMode.MODE_NET && Connected && peer != null;
    }

    /// <summary>
    /// Roles are driven by the server (online), not made locally.
    /// </summary>
    public bool IsMultiPlayer()
    {
        return m_GameMode == GameMode.MODE_NET;
    }

    /// <summary>
    /// In a room copy of net play (team copy, world boss, guild battle, guild guard: the scene
    /// types SetRoomInfo gives them) or a tower floor: CheckNeedToSend then sorts the copy into
    /// multi or single by its kind and the room's members. A story copy is none of these.
    /// </summary>
    public bool IsMultiCopy()
    {
        return m_GameMode == GameMode.MODE_NET && (MultiplayManager.Instance.SceneType != SCENETYPE.SCENETYPE_MAIN && MultiplayManager.Instance.SceneType != SCENETYPE.SCENETYPE_SINGLE_COPY
            || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.CopyType_SMT);
    }

    /// <summary>
    /// Opens the game server link at GameServerIP and starts the worker; the account is sent once
    /// the link is up (OnStatusChanged). bReconnect: the link of a role in the game dropped, and
    /// the session goes on once the server has the account again.
    /// </summary>
    public bool Connect(bool bReconnect)
    {
        if (exitUpdate || peer != null)
        {
            return false;
        }
        m_bReconnect = bReconnect;
        if (!bReconnect)
        {
            bFirstInitOk = true;
            bFirstLogin = true;
        }
        connectTimeOutTimes = DateTime.Now;
        peer = new LitePeer(this, ConnectionProtocol.Udp);
        peer.TrafficStatsEnabled = true;
        peer.DebugOut = DebugLevel.ERROR;
        m_GameCurStatus = GameStatus.GAME_STATUS_CONNECT_SERVER;
        peer.Connect(GameServerIP, AppName);
        ThreadPool.QueueUserWorkItem(new WaitCallback(Update), 1);
        return true;
    }

    /// <summary>
    /// Stops the worker (there is one while there is a peer) and drops the peer. From the worker
    /// itself the lock is taken again.
    /// </summary>
    public void Disconnect()
    {
        Monitor.Enter(TestLock);
        if (peer != null)
        {
            exitUpdate = true;
            if (Connected)
            {
                peer.Disconnect();
            }
            peer = null;
        }
        Connected = false;
        Monitor.Exit(TestLock);
        m_GameCurStatus = GameStatus.GAME_STATUS_NONE;
    }

    /// <summary>
    /// A link that could not be made: the first one is reported as such, a reconnect as a server
    /// time-out (both lead back to login).
    /// </summary>
    void ConnectFailed()
    {
        if (m_bReconnect)
        {
            bReconnecting = false;
            MultiplayManager.Instance.AddNewEvent(MPETypes.CONNECT_SERVER_TIMEOUT);
        }
        else
        {
            AddNewEvent(GameETypes.CONNECT_ERROR_FIRST);
        }
        Disconnect();
    }

    /// <summary>
    /// Worker: services the peer, then sends what EventDataQueue holds. A link not up within 20
    /// seconds is given up.
    /// </summary>
    void Update(object st)
    {
        while (!exitUpdate)
        {
            try
            {
                Monitor.Enter(TestLock);
                if (m_GameCurStatus == GameStatus.GAME_STATUS_CONNECT_SERVER && (DateTime.Now - connectTimeOutTimes).TotalSeconds > 20)
                {
                    ConnectFailed();
                    break;
                }
                if (peer == null)
                {
                    break;
                }
                peer.Service();
                if (peer == null || peer.PeerState != PeerStateValue.Connected)
                {
                    Thread.Sleep(1);
                    continue;
                }
                int nSend = 0;
                RaiseEventData red;
                EventDataQueue.Instance.DeRaiseData(out red);
                while (red != null && peer != null)
                {
                    peer.OpRaiseEvent(red.ID, red.HashData, red.bReliable, 0, EventCaching.DoNotCache, red.sendGroup);
                    if (++nSend >= 50)
                        break;
                    EventDataQueue.Instance.DeRaiseData(out red);
                }
                Thread.Sleep(5);
            }
            catch (Exception e)
            {
                UTools.__LogError("Game worker " + e.Message);
                peer = null;
                Connected = false;
                MultiplayManager.Instance.AddNewEvent(MPETypes.NETWORKERROR);
                break;
            }
            finally
            {
                Monitor.Exit(TestLock);
            }
        }
        exitUpdate = false;
    }

    /// <summary>
    /// A link lost by the network while the role is in the game is made again (the main loop
    /// reconnects); a link the server closed goes back to login through MultiplayManager.
    /// </summary>
    public void OnStatusChanged(StatusCode statusCode)
    {
        UTools.__LogInfo("Game statusCode = " + statusCode.ToString());
        connectTimeOutTimes = DateTime.Now;
        bool bWasConnected = Connected;
        switch (statusCode)
        {
            case StatusCode.Connect:
                Connected = true;
                m_GameCurStatus = GameStatus.GAME_STATUS_CONNECTED_SERVER;
                AuthAccount();
                break;
            case StatusCode.ExceptionOnConnect:
                ConnectFailed();
                break;
            case StatusCode.Exception:
            case StatusCode.InternalReceiveException:
            case StatusCode.TimeoutDisconnect:
                {
                    bool bInGame = bWasConnected && m_GameCurStatus == GameStatus.GAME_STATUS_IN_SERVER;
                    Disconnect();
                    if (bInGame)
                    {
                        bReconnecting = true;
                        AddNewEvent(GameETypes.GAME_RECONNECTING);
                    }
                    else if (bWasConnected)
                    {
                        MultiplayManager.Instance.AddNewEvent(MPETypes.DISCONNECT);
                    }
                }
                break;
            case StatusCode.DisconnectByServerLogic:
                Disconnect();
                MultiplayManager.Instance.AddNewEvent(MPETypes.SERVER_CLOSE);
                break;
            case StatusCode.Disconnect:
            case StatusCode.DisconnectByServer:
            case StatusCode.DisconnectByServerUserLimit:
                Disconnect();
                if (bWasConnected)
                {
                    MultiplayManager.Instance.AddNewEvent(MPETypes.DISCONNECT);
                }
                break;
            default:
                break;
        }
    }

    public void DebugReturn(DebugLevel level, string debug)
    {
        UTools.__LogInfo(debug);
    }
    #endregion

    #region 请求
    bool Send(E_OP_TYPE op, Dictionary<byte, object> param)
    {
        if (peer == null || !Connected)
        {
            return false;
        }
        return peer.OpCustom((byte)op, param ?? new Dictionary<byte, object>(), true);
    }

    bool Send(E_OP_TYPE op, byte key, object value)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(key, value);
        return Send(op, param);
    }

    /// <summary>
    /// Same layout as the account server's AuthByPlatform.
    /// </summary>
    public bool AuthAccount()
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        p_StrOther = ClientType.ToString();
        param.Add(0, Account);
        param.Add(1, Passwod);
        param.Add(2, p_StrOther);
        param.Add(3, (byte)m_Publish);
        param.Add(4, GameServerID);
        m_GameCurStatus = GameStatus.GAME_STATUS_AUTH_LOGIN;
        return Send(E_OP_TYPE.AUTH_ACCOUNT, param);
    }

    public bool GetRoleListInfo()
    {
        m_GameCurStatus = GameStatus.GAME_STATUS_LOAD_LOGIN;
        return Send(E_OP_TYPE.GET_ROLE_INFO, null);
    }

    /// <summary>
    /// Keys as in the role table: 1 name, 2 role type, 3 sex.
    /// </summary>
    public bool CreateRole(string name, int roleType, int sex)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(1, name);
        param.Add(2, roleType);
        param.Add(3, sex);
        bCreateRole = true;
        m_GameCurStatus = GameStatus.GAME_STATUS_CREATE_ROLE;
        return Send(E_OP_TYPE.CREATE_ROLE, param);
    }

    public bool DeleteRole(string name)
    {
        m_GameCurStatus = GameStatus.GAME_STATUS_DELETE_ROLE;
        return Send(E_OP_TYPE.DELETE_ROLE, 1, name);
    }

    public bool GetRandomName(byte sex)
    {
        return Send(E_OP_TYPE.GET_RANDOM_NAME, 3, sex);
    }

    /// <summary>
    /// From the login screen it shows the role (dl_xr_b); from the role screen, or right after a
    /// role was created, it enters the game with that role (bCreateRole holds until it is in).
    /// </summary>
    public void StarGame_Enter()
    {
        if (!bInSelectFrame && !bCreateRole)
        {
            GameSceneManager.LoadScene(StringDefine.LEVEL_MyRole, true);
            return;
        }
        RoleLoginData data = Hero.MyHero.RoleLoginData;
        RoleData_N rd = new RoleData_N();
        rd.roleId = data.RoleID;
        rd.Rolename = data.Name;
        rd.type = data.RoleType;
        rd.sex = data.Sex;
        rd.nLevel = data.Level;
        rd.viplevel = data.viplevel;
        rd.peerlevel = data.peerlevel;
        rd.scene = CopyManager.m_MainCity;
        m_GameCurStatus = GameStatus.GAME_STATUS_COMMITTING;
        EnterGame(rd, false);
    }

    /// <summary>
    /// Keys as INTO_MATCH_ROOM names them: 1 scene, 2 copy id.
    /// </summary>
    Dictionary<byte, object> RoomParam(RoleData_N rd)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        if (rd.scene != null)
        {
            param.Add((byte)INTO_MATCH_ROOM.IMR_SCENENAME, rd.scene);
        }
        param.Add((byte)INTO_MATCH_ROOM.IMR_COPY_ID, rd.nCopyId);
        return param;
    }

    /// <summary>
    /// The role (key 0, as in the role table) into the scene; the role is saved first when bSave.
    /// </summary>
    public bool EnterGame(RoleData_N rd, bool bSave = true)
    {
        if (bSave)
        {
            Save();
        }
        Dictionary<byte, object> param = RoomParam(rd);
        param.Add(0, rd.roleId);
        return Send(E_OP_TYPE.ENTER_GAME, param);
    }

    public bool EnterSingleScence(RoleData_N rd)
    {
        return Send(E_OP_TYPE.ENTER_SINGLE_COPY, RoomParam(rd));
    }

    public bool StartMutiGame(int nCopyId)
    {
        return Send(E_OP_TYPE.ENTER_MUTI_COPY, (byte)INTO_MATCH_ROOM.IMR_COPY_ID, nCopyId);
    }

    public bool EnterBossRoom(bool bShowOther)
    {
        return Send(E_OP_TYPE.ENTER_BOSS_ROOM, 0, bShowOther);
    }

    public bool EnterGuildMonsterRoom()
    {
        return Send(E_OP_TYPE.ENTER_GUILD_MONSTER_ROOM, null);
    }

    public bool EnterGuildGuard()
    {
        return Send(E_OP_TYPE.ENTER_GUILD_COMBAT_BOSS_ROOM, null);
    }

    /// <summary>
    /// After a reconnect: the server sends the role's state again, for the copy it was in.
    /// </summary>
    public bool ReloadServerData(OffLine_toConnect offconnect)
    {
        return Send(E_OP_TYPE.RELOAD_SERVER_DATA, (byte)INTO_MATCH_ROOM.IMR_COPY_ID, offconnect.nCopyId);
    }

    public bool OnEnterRegion(int regionId)
    {
        return Send(E_OP_TYPE.ActiveMonsterRegion, 0, regionId);
    }

    public bool GetRoomMemberInfo()
    {
        return Send(E_OP_TYPE.GETROOMMEMBER_INFO, 0, MultiplayManager.Instance.RoomID);
    }

    /// <summary>
    /// Asks the server to store the role, and keeps the role's mail on this machine; nothing is
    /// sent without a role.
    /// </summary>
    public bool Save()
    {
        if (!NetWorkOk() || Hero.MyHero.myRoleData == null)
        {
            return false;
        }
        MailBoxManager.MyMailBoxManager.SaveMail();
        return Send(E_OP_TYPE.SAVE_ROLE_INFO, 0, Hero.MyHero.myRoleData.RoleID);
    }

    public bool SaveItemData(bool bAll)
    {
        if (!NetWorkOk() || Hero.MyHero.myRoleData == null)
        {
            return false;
        }
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(0, Hero.MyHero.myRoleData.RoleID);
        param.Add(1, bAll);
        return Send(E_OP_TYPE.SAVE_ITEM_INFO, param);
    }

    /// <summary>
    /// The role's bag, soul stones and bag seals, and the mail kept on this machine, once a login
    /// (bFirst); later scenes keep what the client holds, which the server's item events update.
    /// </summary>
    public void Load(bool bFirst)
    {
        if (!bFirst)
        {
            return;
        }
        MailBoxManager.MyMailBoxManager.LoadMail();
        GetItemData();
        Send(E_OP_TYPE.GET_SOULSTONES, null);
        GetBagSealItems();
    }

    public bool GetItemData() { return Send(E_OP_TYPE.GET_ITEM_INFO, null); }
    public bool GetEquipments() { return Send(E_OP_TYPE.GET_EQUIPINFO, null); }
    public bool GetBagSealItems() { return Send(E_OP_TYPE.GET_BAG_SEALS, null); }
    public bool GetPeerageWard() { return Send(E_OP_TYPE.GET_PEERAGEAWARD, null); }
    public bool GetActiveCount() { return Send(E_OP_TYPE.GET_ACTIVECOUNT, null); }
    public bool GetActiveInfo() { return Send(E_OP_TYPE.GET_ACTIVE_INFO_STATUS, null); }
    public bool GetActivePetInfo() { return Send(E_OP_TYPE.GET_ACTIVE_PETINFO, null); }
    public bool GetPetInfo() { return Send(E_OP_TYPE.GET_PETINFO, null); }
    public bool GetHeroCopyInfo() { return Send(E_OP_TYPE.GET_HERO_COPYINFO, null); }
    public bool GetMissionInfo() { return Send(E_OP_TYPE.GET_MISSIONINFO, null); }
    public bool GetRankChallengeInfo() { return Send(E_OP_TYPE.GET_CHALLENGERANK_INFO, null); }
    public bool GetShiLianInfo() { return Send(E_OP_TYPE.GET_SHILIANINFO, null); }
    public bool GetActiveSoulCircle() { return Send(E_OP_TYPE.GET_ACTIVE_SOULCIRCLE_INFO, null); }
    public bool GetFriends() { return Send(E_OP_TYPE.GET_FRIENDS, 0, (byte)ChatChannel.FRIENDS); }
    public bool GetBadGuys() { return Send(E_OP_TYPE.GET_BADGUYS, 0, (byte)ChatChannel.BLACKLIST); }
    public bool GetStrangers() { return Send(E_OP_TYPE.GET_FRIENDS, 0, (byte)ChatChannel.STRANGER); }

    public bool GetCopyInfo(bool bAll)
    {
        return Send(E_OP_TYPE.GET_COPYINFO, 0, bAll);
    }

    public bool GetTowerInfo(byte group)
    {
        return Send(E_OP_TYPE.GET_TOWERINFO, 0, group);
    }

    public bool GetOtherPetInfo(long roleId)
    {
        return Send(E_OP_TYPE.GET_OTHERPETINFO, 0, roleId);
    }

    /// <summary>
    /// Another role's data, as operation nCode with the keys E_GETOTHERROLEDATA names; the reply
    /// (GET_OTHER_ROLE_DATA_INFO) goes to ArenaManager__.
    /// </summary>
    public bool GetOtherDataInfo(int nCode, long nRoleId, byte nType)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add((byte)E_GETOTHERROLEDATA.ROLE_ID, nRoleId);
        param.Add((byte)E_GETOTHERROLEDATA.ROLE_DATA_OPERATETYPE, nType);
        if (peer == null || !Connected)
        {
            return false;
        }
        return peer.OpCustom((byte)nCode, param, true);
    }

    /// <summary>
    /// The heartbeat (NetworkController): no second ping while one is unanswered.
    /// </summary>
    public bool Ping()
    {
        if (bSend)
        {
            return false;
        }
        bSend = Send(E_OP_TYPE.Ping, null);
        if (bSend)
        {
            heartbitSendtime = DateTime.Now;
        }
        return bSend;
    }

    /// <summary>
    /// Back to the login screen: the role is saved first when bSave and the link is up, then the
    /// game server link is closed and the session state reset.
    /// </summary>
    public void GoLogin(bool bSave = true)
    {
        if (bSave)
        {
            Save();
        }
        Disconnect();
        bReconnecting = false;
        waittingReload = false;
        bSend = false;
        heartbitSendtime = null;
        NetworkController.bBreak = false;
        bCreateRole = false;
        bInSelectFrame = false;
        bFirstInitOk = true;
        bFirstLogin = true;
        bOnload = false;
        IsGuider = false;
        m_GameMode = GameMode.MODE_SIGNLE;
        m_GameAccountStatus = GameAccountStatus.GAME_ACCOUNT_STATUS_NONE;
        MultiplayManager.Instance.ClearEvent();
        Hero.HeroRecycle();
        // the login scene is entered without the scene switch, which drops what belongs to the scene left (the role screens)
        CommonUIManager.Instance.ClearFrame();
        GameSceneManager.LoadScene(StringDefine.LEVEL_LOGIN, false);
    }
    #endregion

    #region 物品数据
    /// <summary>
    /// One item of a table in the layout of GlobalTools.UpdateItem: 2 unique id, 4 count, 5 config
    /// id, 10 upgrade level, and its attributes.
    /// </summary>
    InvGameItem NetItem(Hashtable ht)
    {
        InvGameItem item = InvGameItem.NetCreateNewItem((int)ht[(byte)5], (int)ht[(byte)2], (byte)ht[(byte)10]);
        if (item == null)
        {
            return null;
        }
        item.m_ItemNum = (int)ht[(byte)4];
        GlobalTools.Instance.UpdateItemProperty(item, ht);
        return item;
    }

    /// <summary>
    /// Into the gear slot (1-based, key 9), with its attributes hooked to the hero's.
    /// </summary>
    void Equip(InvGameItem item, int nSlot)
    {
        InvGameItem old = Hero.MyHero.myRoleData.Equipments[nSlot - 1];
        if (old != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback -= old.GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback -= old.GetAttrData;
        }
        Hero.MyHero.myRoleData.Equipments[nSlot - 1] = item;
        Hero.MyHero.AttrData.onBaseAttrCallback += item.GetBaseAttrData;
        Hero.MyHero.AttrData.onAttrCallback += item.GetAttrData;
    }

    /// <summary>
    /// Each item of the table; those with a gear slot are worn, the others go to their pack.
    /// </summary>
    void LoadItems(Hashtable table, bool bEquip)
    {
        if (table == null)
        {
            return;
        }
        foreach (object value in table.Values)
        {
            Hashtable ht = (Hashtable)value;
            InvGameItem item = NetItem(ht);
            if (item == null)
            {
                continue;
            }
            int nSlot = ht.ContainsKey((byte)9) ? (int)ht[(byte)9] : -1;
            if (bEquip && nSlot > 0)
            {
                Equip(item, nSlot);
            }
            else
            {
                InvGameItem.AddItemToPack(item);
            }
        }
    }

    /// <summary>
    /// The bag as the server holds it: what it held before is replaced, and the bags drawn from it
    /// (the breakdown bag) are filled again.
    /// </summary>
    public void LoadItemData(Hashtable table)
    {
        Hero.MyHero.HeroBackpack.ClearBag();
        LoadItems(table, false);
        AddNewEvent(GameETypes.Refresh_Items);
        AddNewEvent(GameETypes.UI_DISTANT);
    }

    public void LoadNetGems(Hashtable table)
    {
        if (Hero.MyHero.HeroGemPack != null)
        {
            Hero.MyHero.HeroGemPack.ClearBag();
        }
        LoadItems(table, false);
    }

    public void LoadNetFeathers(Hashtable table)
    {
        if (Hero.MyHero.HeroFeatherPack != null)
        {
            Hero.MyHero.HeroFeatherPack.ClearBag();
        }
        LoadItems(table, false);
    }

    public void LoadNetBagSealItems(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        RefreshManager.MyRefreshManager.m_HeroSealPack.ClearBag();
        foreach (object value in table.Values)
        {
            InvGameItem item = NetItem((Hashtable)value);
            if (item != null)
            {
                RefreshManager.MyRefreshManager.m_HeroSealPack.AddItem(item);
            }
        }
        AddNewEvent(GameETypes.UI_FUWEN);
    }

    public void LoadNetEquipments(bool bEquiped, Hashtable table)
    {
        LoadItems(table, bEquiped);
        Hero.MyHero.UpdateAttrData();
        Hero.MyHero.RefreshPlayerEquipment();
        AddNewEvent(GameETypes.RefreshMainFrameAttr);
    }

    /// <summary>
    /// Worn seals, by their slot (key 9, 1-based), with their attributes hooked to the hero's.
    /// </summary>
    public void LoadNetSealEquiped(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        InvGameItem[] seals = Hero.MyHero.myRoleData.EquippedSeals;
        foreach (object value in table.Values)
        {
            Hashtable ht = (Hashtable)value;
            InvGameItem item = NetItem(ht);
            int nSlot = ht.ContainsKey((byte)9) ? (int)ht[(byte)9] : -1;
            if (item == null || nSlot < 1 || nSlot > seals.Length)
            {
                continue;
            }
            if (seals[nSlot - 1] != null)
            {
                Hero.MyHero.AttrData.onBaseAttrCallback -= seals[nSlot - 1].GetBaseAttrData;
                Hero.MyHero.AttrData.onAttrCallback -= seals[nSlot - 1].GetAttrData;
            }
            seals[nSlot - 1] = item;
            Hero.MyHero.AttrData.onBaseAttrCallback += item.GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback += item.GetAttrData;
        }
        Hero.MyHero.UpdateAttrData();
        AddNewEvent(GameETypes.UI_FUWEN);
    }

    /// <summary>
    /// Worn fashion goes to its slot (key 9 less 2, as UpdateItem counts it); the others to the
    /// fashion list.
    /// </summary>
    public void LoadNetFashionEquipments(bool bEquiped, Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        foreach (object value in table.Values)
        {
            Hashtable ht = (Hashtable)value;
            InvGameItem item = NetItem(ht);
            if (item == null)
            {
                continue;
            }
            int nSlot = ht.ContainsKey((byte)9) ? (int)ht[(byte)9] : -1;
            if (bEquiped && nSlot >= 2)
            {
                Hero.MyHero.myRoleData.FashionEquipments[nSlot - 2] = item;
            }
            else if (!FashionManager.MyFashionManager.m_TotalEq.ContainsKey(item.ItemUID))
            {
                FashionManager.MyFashionManager.m_TotalEq.Add(item.ItemUID, item);
            }
        }
        AddNewEvent(GameETypes.RefreshEquipment);
    }

    /// <summary>
    /// Soul stones in the layout of GlobalTools.UpdateSoulStones: key 6 holds 1 the slot (-1 in
    /// the pack), 2 experience and 3 level. The pack as the server holds it replaces the old one.
    /// </summary>
    public void LoadNetStonesEquiped(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        Hero.MyHero.HeroSoulPack.ClearBag();
        foreach (object value in table.Values)
        {
            Hashtable ht = (Hashtable)value;
            InvGameItem item = InvGameItem.NetCreateNewItem((int)ht[(byte)5], (int)ht[(byte)2], 0);
            if (item == null || item.mSoulStone == null)
            {
                continue;
            }
            Hashtable properties = (Hashtable)ht[(byte)6];
            item.m_ItemNum = 1;
            item.mSoulStone.m_SoulAttr = SoulStoneAttr.dic[item.baseItem.uid];
            item.mSoulStone.m_nExp = (int)properties[(byte)2];
            item.mSoulStone.m_nLevel = (int)properties[(byte)3];
            int nSlot = (int)properties[(byte)1];
            if (nSlot != -1)
            {
                SoulManager.MySoulManager.HandleEquipStones(nSlot, item);
            }
            else
            {
                Hero.MyHero.HeroSoulPack.AddItem(item);
            }
        }
    }

    /// <summary>
    /// The state of each peerage award, by its index in HeroPeerage.m_nAwards.
    /// </summary>
    public void LoadNetPeerageAward(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        int[] awards = Hero.MyHero.myRoleData.mHeroPeerage.m_nAwards;
        foreach (System.Collections.DictionaryEntry de in table)
        {
            int index = Convert.ToInt32(de.Key);
            if (index >= 0 && index < awards.Length)
            {
                awards[index] = Convert.ToInt32(de.Value);
            }
        }
        AddNewEvent(GameETypes.UI_PEERAGE);
    }
    #endregion

    #region 服务器返回
    static object Param(OperationResponse r, byte key)
    {
        object value;
        if (r.Parameters != null && r.Parameters.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Hands the reply's tables at keys 1..n to onGameEvent, when the first is there.
    /// </summary>
    void ReturnTables(GameETypes type, OperationResponse r, int nCount)
    {
        if (!(Param(r, 1) is Hashtable))
        {
            return;
        }
        object[] args = new object[nCount];
        for (int i = 0; i < nCount; i++)
        {
            args[i] = Param(r, (byte)(i + 1));
        }
        AddNewEvent(type, args);
    }

    /// <summary>
    /// A scene to load: [scene path, copy id], when the reply names a scene.
    /// </summary>
    void ReturnRoom(MPETypes type, OperationResponse r)
    {
        string scene = Param(r, (byte)INTO_MATCH_ROOM.IMR_SCENENAME) as string;
        if (r.ReturnCode != 0 || string.IsNullOrEmpty(scene))
        {
            UTools.__LogWarning("enter " + type + " refused: " + r.ReturnCode);
            AddNewEvent(GameETypes.OnShalou_Effect, new object[] { false });
            return;
        }
        object copyId = Param(r, (byte)INTO_MATCH_ROOM.IMR_COPY_ID);
        // The room's join answer names our actor number, as a Lite join does.
        if (Param(r, ParameterCode.ActorNr) is int)
        {
            Hero.MyHero.m_nLocalPid = (int)Param(r, ParameterCode.ActorNr);
        }
        MultiplayManager.Instance.AddNewEvent(type, new object[] { scene, copyId is int ? (int)copyId : 0 });
    }

    public void OnOperationResponse(OperationResponse r)
    {
        connectTimeOutTimes = DateTime.Now;
        switch ((E_OP_TYPE)r.OperationCode)
        {
            case E_OP_TYPE.AUTH_ACCOUNT:
                if (m_bReconnect && r.ReturnCode == 1)
                {
                    // Back in the game: the role's data is reloaded once GlobalTools has waited.
                    m_bReconnect = false;
                    m_GameCurStatus = GameStatus.GAME_STATUS_IN_SERVER;
                    GlobalTools.Instance.Deal = false;
                    waittingReload = true;
                    break;
                }
                m_bReconnect = false;
                bReconnecting = false;
                // GameSceneManager reads [0] the result and [1] the reply's parameters.
                MultiplayManager.Instance.AddNewEvent(MPETypes.AUTH_OK, new object[] { r.ReturnCode, r.Parameters });
                break;
            case E_OP_TYPE.GET_ROLE_INFO:
                // The role at keys 0 id, 1 name, 2 type, 3 sex, 4 level; none there means no role.
                if (r.ReturnCode != 0)
                {
                    MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_INFO_ERROR);
                }
                else if (Param(r, 0) == null)
                {
                    m_GameCurStatus = GameStatus.GAME_STATUS_AUTH_NOACCOUNT;
                    MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_INFO_NONE);
                }
                else
                {
                    Hero.MyHero.AddNewLoginData(long.Parse(Param(r, 0).ToString()), Param(r, 1).ToString(),
                        int.Parse(Param(r, 2).ToString()), int.Parse(Param(r, 3).ToString()), int.Parse(Param(r, 4).ToString()));
                    MultiplayManager.Instance.AddNewEvent(MPETypes.GET_ROLE_INFOR);
                }
                break;
            case E_OP_TYPE.CREATE_ROLE:
                switch ((CREATE_ROLE_STATE)r.ReturnCode)
                {
                    case CREATE_ROLE_STATE.CR_SUCCESS:
                        MultiplayManager.Instance.AddNewEvent(MPETypes.CREATE_ROLE_SUCCESS);
                        GetRoleListInfo();
                        break;
                    case CREATE_ROLE_STATE.CR_NAME_EXISTED:
                        bCreateRole = false;
                        MultiplayManager.Instance.AddNewEvent(MPETypes.CREATE_ROLE_NAME_EXIST);
                        break;
                    default:
                        bCreateRole = false;
                        MultiplayManager.Instance.AddNewEvent(MPETypes.CREATE_ROLE_NAME_ERROR);
                        break;
                }
                break;
            case E_OP_TYPE.DELETE_ROLE:
                if (r.ReturnCode == 0)
                {
                    Hero.MyHero.ClearLoginData();
                    GetRoleListInfo();
                }
                break;
            case E_OP_TYPE.GET_RANDOM_NAME:
                {
                    string name = Param(r, 1) as string;
                    MultiplayManager.Instance.AddNewEvent(MPETypes.GetRandomName, name == null ? null : new object[] { name });
                }
                break;
            case E_OP_TYPE.ENTER_GAME:
                // The role's full data comes at key 3 when the server sends it.
                if (r.ReturnCode == 0)
                {
                    bCreateRole = false;
                    if (Param(r, 3) is Hashtable)
                    {
                        Hero.MyHero.SetLoginData((Hashtable)Param(r, 3));
                        // usePhoton spawns the hero's model by these before the rest of the data is taken over.
                        Hero.MyHero.myRoleData.RoleType = Hero.MyHero.RoleLoginData.RoleType;
                        Hero.MyHero.myRoleData.Sex = Hero.MyHero.RoleLoginData.Sex;
                    }
                }
                ReturnRoom(MPETypes.ENTER_GAME, r);
                break;
            case E_OP_TYPE.ENTER_SINGLE_COPY:
                ReturnRoom(MPETypes.ENTER_SINGLE_COPY, r);
                break;
            case E_OP_TYPE.ENTER_MUTI_COPY:
                ReturnRoom(MPETypes.ENTER_MUTI_COPY, r);
                break;
            case E_OP_TYPE.ENTER_BOSS_ROOM:
                ReturnRoom(MPETypes.ENTER_BOSS_ROOM, r);
                break;
            case E_OP_TYPE.ENTER_GUILD_BOSS_ROOM:
                ReturnRoom(MPETypes.ENTER_GUILD_BOSS_ROOM_EV, r);
                break;
            case E_OP_TYPE.ENTER_GUILD_MONSTER_ROOM:
                ReturnRoom(MPETypes.ENTER_GUILD_MONSTER_ROOM, r);
                break;
            case E_OP_TYPE.ENTER_GUILD_COMBAT_BOSS_ROOM:
                ReturnRoom(MPETypes.ENTER_GUILD_GUARD_ROOM, r);
                break;
            case E_OP_TYPE.RELOAD_SERVER_DATA:
                AddNewEvent(GameETypes.TIMESCALE, new object[] { r.ReturnCode });
                break;
            case E_OP_TYPE.Ping:
                AddNewEvent(GameETypes.ClientPingMsg);
                break;
            case E_OP_TYPE.GET_ITEM_INFO:
                ReturnTables(GameETypes.ITEM_REFRESH_ITEM, r, 4);
                break;
            case E_OP_TYPE.GET_SOULSTONES:
                ReturnTables(GameETypes.ITEM_REFRESH_SOULSTONE, r, 1);
                break;
            case E_OP_TYPE.GET_EQUIPINFO:
                // [0] which equipment (1 gear, 2 seals, 3 fashion), [1] its table.
                if (Param(r, 1) is byte && Param(r, 2) is Hashtable)
                {
                    AddNewEvent(GameETypes.ITEM_REFRESH_EQUIPED, new object[] { Param(r, 1), Param(r, 2) });
                }
                break;
            case E_OP_TYPE.GET_BAG_SEALS:
                ReturnTables(GameETypes.ITEM_REFRESH_BAGSEALS, r, 1);
                break;
            case E_OP_TYPE.GET_PEERAGEAWARD:
                ReturnTables(GameETypes.OTHER_REFRESH_PEERAGE, r, 1);
                break;
            case E_OP_TYPE.GET_ACTIVECOUNT:
                ReturnTables(GameETypes.OTHER_REFRESH_ACTIVECOUNT, r, 1);
                break;
            case E_OP_TYPE.GET_ACTIVE_INFO_STATUS:
                ReturnTables(GameETypes.OTHER_REFRESH_ASS, r, 1);
                break;
            case E_OP_TYPE.GET_COPYINFO:
                if (Param(r, 1) is Hashtable && Param(r, 2) is int)
                {
                    AddNewEvent(GameETypes.OTHER_REFRESH_COPYINFO, new object[] { Param(r, 1), Param(r, 2) });
                }
                break;
            case E_OP_TYPE.GET_TOWERINFO:
                ReturnTables(GameETypes.OTHER_REFRESH_TowerInfo, r, 1);
                break;
            case E_OP_TYPE.GET_ACTIVE_PETINFO:
                ReturnTables(GameETypes.ActivePetInfo, r, 4);
                break;
            case E_OP_TYPE.GET_PETINFO:
                ReturnTables(GameETypes.PetInfo, r, 1);
                break;
            case E_OP_TYPE.GET_OTHERPETINFO:
                ReturnTables(GameETypes.PetOtherInfo, r, 4);
                break;
            case E_OP_TYPE.GET_CHALLENGERANK_INFO:
                ReturnTables(GameETypes.getrankchallenge, r, 1);
                break;
            case E_OP_TYPE.GET_HERO_COPYINFO:
                ReturnTables(GameETypes.OTHER_REFRESH_HEROCOPYINFO, r, 1);
                break;
            case E_OP_TYPE.GET_MISSIONINFO:
                ReturnTables(GameETypes.OTHER_REFRESH_MISSION, r, 1);
                break;
            case E_OP_TYPE.GET_FRIENDS:
                // The list asked for is named at key 0: friends, or the strangers met.
                if (Param(r, 0) is byte && (byte)Param(r, 0) == (byte)ChatChannel.STRANGER)
                {
                    GlobalTools.Instance.UpdateStrangers(Param(r, 1) as Hashtable);
                }
                else
                {
                    GlobalTools.Instance.UpdateFriends(Param(r, 1) as Hashtable);
                }
                break;
            case E_OP_TYPE.GET_OTHER_ROLE_DATA_INFO:
                // In the order ArenaManager.GetOtherRoleData reads them.
                if (Param(r, (byte)E_GETOTHERROLEDATA.ROLE_DATA_OPERATETYPE) is byte)
                {
                    E_GETOTHERROLEDATA[] parts = { E_GETOTHERROLEDATA.ROLE_DATA_OPERATETYPE, E_GETOTHERROLEDATA.ROLE_ID,
                        E_GETOTHERROLEDATA.ROLE_DATA_EQUIP, E_GETOTHERROLEDATA.ROLE_DATA_SEAL, E_GETOTHERROLEDATA.ROLE_DATA_PASS,
                        E_GETOTHERROLEDATA.ROLE_DATA_PER, E_GETOTHERROLEDATA.ROLE_DATA_SOULLEVEL, E_GETOTHERROLEDATA.ROLE_DATA_SKILL,
                        E_GETOTHERROLEDATA.ROLE_DATA_SOULSTONE, E_GETOTHERROLEDATA.ROLE_DATA_PET, E_GETOTHERROLEDATA.ROLE_DATA_PET_SKILL,
                        E_GETOTHERROLEDATA.ROLE_DATA_WINGID, E_GETOTHERROLEDATA.ROLE_DATA_GUILD_ROLE_SKILL };
                    object[] args = new object[parts.Length];
                    for (int i = 0; i < parts.Length; i++)
                    {
                        args[i] = Param(r, (byte)parts[i]);
                    }
                    AddNewEvent(GameETypes.ArenaManager__, args);
                }
                break;
            case E_OP_TYPE.GUILD:
                GuildManager.Instance.OnGuildResponse(r);
                break;
            case E_OP_TYPE.ROLE_HELP:
                // SidekickManager reads [0] the reply's table: 0 the sidekick request, 1 its result.
                AddNewEvent(GameETypes.Sidekick_Event, new object[] { r.Parameters });
                break;
            case E_OP_TYPE.ANGELL_OPERATE:
                ArChangeManager.Instance.OnAngellResponse(r);
                break;
            case E_OP_TYPE.SERVER_TIME:
                if (Param(r, 1) != null)
                {
                    AddNewEvent(GameETypes.UpdateServerTime, new object[] { Param(r, 1).ToString() });
                }
                break;
            case E_OP_TYPE.GET_BADGUYS:
                GlobalTools.Instance.UpdateBadGuys(Param(r, 1) as Hashtable, 1);
                break;
            case E_OP_TYPE.GET_SHILIANINFO:
                if (Param(r, 1) is Hashtable)
                {
                    GlobalTools.Instance.UpdateShiLianUiInfo((Hashtable)Param(r, 1));
                }
                break;
            case E_OP_TYPE.GET_ACTIVE_SOULCIRCLE_INFO:
                // Which soul circles are open, by index.
                if (Param(r, 1) is Hashtable)
                {
                    bool[] active = SoulManager.MySoulManager.SoulCircleActive;
                    foreach (System.Collections.DictionaryEntry de in (Hashtable)Param(r, 1))
                    {
                        int index = Convert.ToInt32(de.Key);
                        if (index >= 0 && index < active.Length)
                        {
                            active[index] = Convert.ToInt32(de.Value) != 0;
                        }
                    }
                    AddNewEvent(GameETypes.UI_SOUL_UPDATE);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Worker thread: kept for the main loop (UpdateEvent).
    /// </summary>
    public void OnEvent(EventData eventData)
    {
        EventDataQueue.Instance.EnEventData(eventData);
    }
    #endregion
}
