/*
 * Keeps a Photon LitePeer UDP connection to the login server, asks it for the game server list
 * using the stored account and password, and then drops the connection. Connect creates the peer
 * and starts Update on a thread-pool thread. Update pumps the peer, applies a connect timeout and
 * sends outgoing events taken from EventDataQueue. Photon calls OnStatusChanged and
 * OnOperationResponse from inside peer.Service, so they run on that thread while TestLock is held.
 * Disconnect and Update share TestLock, exitUpdate and resetEvent to stop the loop. A separate
 * locked queue of AccountPeer_EventArgs is handed to onAccountPeereEvent subscribers, one entry
 * per UpdateAccountPeer_Event call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using Protocol;

public class AccountPeer : ExitGames.Client.Photon.IPhotonPeerListener
{
    public delegate void OnAccountPeerEventHandler(AccountPeer_EventArgs args);
    public const string AppName = "LoginServer";
    /// <summary>
    /// Shared instance; OnOperationResponse closes the connection through this field rather than
    /// through the object it runs on.
    /// </summary>
    public static AccountPeer Instance = new AccountPeer();

    #region 成员变量.....

    /// <summary>
    /// Guarded by its own monitor, separate from TestLock, so AddNewEvent can enqueue while the
    /// network loop holds TestLock.
    /// </summary>
    private Queue<AccountPeer_EventArgs> mEvents = new Queue<AccountPeer_EventArgs>();

    public event OnAccountPeerEventHandler onAccountPeereEvent = null;

    public LitePeer peer = null;
    public bool Connected { get; private set; }
    public string LoginServerIp { get; set; }
    public String Account { get; set; }
    public String Passwod { get; set; }
    public GameStatus m_GameCurStatus { get; set; }
    private int m_SendCount = 0;
    /// <summary>
    /// Start time of the current connect attempt; it is set to null when the Connect status
    /// arrives, which turns off the 20-second timeout check.
    /// </summary>
    private DateTime? dtConnect = null;
    #endregion

    #region 线程更新需要的。。

    /// <summary>
    /// Signalled by Update when it leaves because the peer is gone or an exception was caught.
    /// </summary>
    public static AutoResetEvent resetEvent = new AutoResetEvent(false);
    private DateTime dtNext = LocalTimeAdjustment.Localtimeadjustment.Now;
    /// <summary>
    /// Held by Update for each loop pass and by Disconnect while it tears the peer down, so the
    /// peer is not set to null in the middle of Service or a send.
    /// </summary>
    public static LOCK_TEST TestLock = new LOCK_TEST();
    /// <summary>
    /// Stop flag for Update: Disconnect sets it, and Update clears it on the way out, which is what
    /// lets a later Connect go ahead.
    /// </summary>
    public static bool exitUpdate = false;

    #endregion

    public void AddNewEvent(AccountPeer_TYPES nTypes, object[] arg = null)
    {
        AccountPeer_EventArgs eva = new AccountPeer_EventArgs();
        eva.Type = nTypes;
        eva.args = arg;
        Monitor.Enter(mEvents);
        mEvents.Enqueue(eva);
        Monitor.Exit(mEvents);
    }

    /// <summary>
    /// Dispatches at most one queued event per call, so a burst of 3 events takes 3 calls to drain.
    /// The count check and the dequeue take the lock separately, so the dequeue relies on no other
    /// consumer emptying the queue in between.
    /// </summary>
    public void UpdateAccountPeer_Event()
    {
        AccountPeer_EventArgs eva = null;
        int nCount = 0;
        Monitor.Enter(mEvents);
        nCount = mEvents.Count;
        Monitor.Exit(mEvents);

        if (nCount > 0)
        {
            Monitor.Enter(mEvents);
            eva = mEvents.Dequeue();
            Monitor.Exit(mEvents);
            // If a subscriber throws, the error is shown in a message box and logged, and the
            // event is dropped rather than put back in the queue.
            try
            {
                if (onAccountPeereEvent != null && eva != null)
                {
                    onAccountPeereEvent(eva);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("error", e.Message);
                UTools.__LogError(e.Message);
            }
        }
    }
    public void OnEvent(EventData eventData)
    {
        UTools.__LogInfo(" Robot_logic ... OnEvent .........");
        int nCount = (int)eventData[(byte)254];
    }
    #region 连接方法....................................
    /// <summary>
    /// Returns false only while a previous Update loop is still shutting down. Otherwise it returns
    /// true, even when a peer already exists and nothing new is started. Whether the server was
    /// reached is reported later through OnStatusChanged.
    /// </summary>
    public bool Connect()
    {
        LoginServerIp = LoginInfo.Instance.Get(LoginInfo.MyLoginInfo.RIP);
        if (exitUpdate)
        {
            return false;
        }
        if (peer == null)
        {
            // The peer is built only when none exists; Disconnect sets it to null, so the next
            // Connect builds a fresh one and starts a new Update loop.
            peer = new LitePeer(this, ConnectionProtocol.Udp);
            peer.TrafficStatsEnabled = true;
            UTools.__LogInfo("init Connect");
            peer.DebugOut = DebugLevel.ERROR;
            // Stamped before peer.Connect so the 20-second timeout counts from the start of the
            // attempt.
            dtConnect = LocalTimeAdjustment.Localtimeadjustment.Now;
            bool connect = peer.Connect(LoginServerIp, AppName);
            m_GameCurStatus = GameStatus.GAME_STATUS_CONNECT_SERVER;
            ThreadPool.QueueUserWorkItem(new WaitCallback(Update), 1);
        }

        return true;
    }

    /// <summary>
    /// exitUpdate is set before TestLock is taken, so the running Update pass finishes and the loop
    /// stops at its next check. Calls made from OnOperationResponse inside peer.Service already own
    /// TestLock, and Monitor lets the same thread enter it again.
    /// </summary>
    public void Disconnect()
    {
        exitUpdate = true;
        Monitor.Enter(TestLock);
        if (peer != null)
        {
            // peer.Disconnect is called only once the Connect status has been seen; a peer that is
            // still connecting is simply dropped.
            if (Connected)
            {
                peer.Disconnect();
                Connected = false;
            }
            peer = null;
        }
        Monitor.Exit(TestLock);

        m_GameCurStatus = GameStatus.GAME_STATUS_NONE;
    }

    /// <summary>
    /// True while no attempt is pending or while 20 seconds or fewer have passed. For example, an
    /// attempt started 21 s ago gives false and one started 19 s ago gives true.
    /// </summary>
    public bool CheckConnectingStatus()
    {
        if (dtConnect == null)
        {
            return true;
        }

        TimeSpan ts = LocalTimeAdjustment.Localtimeadjustment.Now - (DateTime)dtConnect;

        //超过20秒算失败。。
        if (ts.TotalSeconds > 20)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each pass holds TestLock, services the peer, sends at most one queued RaiseEventData and
    /// then sleeps 5 ms, so this loop sends at most about 200 events per second.
    /// </summary>
    public void Update(object st)
    {
        while (!exitUpdate)
        {
            try
            {
                Monitor.Enter(TestLock);

                // The timeout is checked only in this status. After StatusCode.Connect sets
                // dtConnect to null, the check keeps returning true even though the status stays
                // the same.
                if (m_GameCurStatus == GameStatus.GAME_STATUS_CONNECT_SERVER)
                {
                    bool bStatus = CheckConnectingStatus();
                    if (!bStatus)
                    {
                        // On timeout the failure is reported through Game and the loop ends; the
                        // finally block still releases TestLock on this break.
                        Game.Instance.AddNewEvent(GameETypes.CONNECT_ERROR_FIRST);
                        Game.Instance.Disconnect();
                        break;
                    }
                }
                if (peer != null)
                {
                    peer.Service();
                }
                else
                {
                    // A null peer means Disconnect has run, so resetEvent is set and exitUpdate
                    // cleared to allow a new Connect.
                    resetEvent.Set();
                    exitUpdate = false;
                    return;
                }

                PeerStateValue state = PeerStateValue.Disconnected;
                if (peer != null)
                {
                    state = peer.PeerState;
                }
                // Nothing is dequeued while the peer is connecting, so queued raise events wait
                // until the handshake finishes.
                if (state == PeerStateValue.Connecting)
                {
                    Thread.Sleep(1);
                    continue;
                }

                RaiseEventData red;
                EventDataQueue.Instance.DeRaiseData(out red);

                m_SendCount = 0;
                if (red !=null&&peer!=null)
                {
                    peer.OpRaiseEvent(red.ID, red.HashData, false, 0,EventCaching.DoNotCache, red.sendGroup);
                }
                Thread.Sleep(5);
                continue;
            }
            catch (Exception ex)
            {
                // Any exception ends the loop the same way a null peer does: resetEvent is set and
                // exitUpdate cleared.
                UTools.__LogError("error  " + ex.Message.ToString());
                resetEvent.Set();
                exitUpdate = false;
                return;
            }
            finally
            {
                Monitor.Exit(TestLock);
            }
        }
        // Reached when exitUpdate is seen set or after a timeout break; clearing the flag keeps
        // the next Connect from being refused.
        UTools.__LogInfo("exit =======================");
        exitUpdate = false;
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        UTools.__LogInfo("statusCode = " + statusCode.ToString());
        // Connected is cleared here, so the Disconnect case in the switch below only logs.
        if ((int)statusCode == (int)StatusCode.Disconnect)//断线
        {
            Connected = false;
        }
        switch (statusCode)
        {
            case StatusCode.Connect:
                Connected = true;
                dtConnect = null;
                // Credentials are sent as soon as the link is up; the reply is handled in
                // OnOperationResponse case 5.
                GetServerListInfo();
                break;
            case StatusCode.QueueOutgoingReliableWarning:
            case StatusCode.SendError:
            case StatusCode.QueueIncomingReliableWarning:
                {
                    UTools.__LogInfo(@"OnStatusChanged: " + statusCode);
                }
                break;
            case StatusCode.ExceptionOnConnect:
            case StatusCode.Disconnect:
            case StatusCode.Exception:
            case StatusCode.ExceptionOnReceive:
            case StatusCode.TimeoutDisconnect:
            case StatusCode.DisconnectByServer:
            case StatusCode.DisconnectByServerUserLimit:
            case StatusCode.DisconnectByServerLogic:
                UTools.__LogInfo(@"OnStatusChanged: " + statusCode);
                break;
            default:
                {
                    UTools.__LogInfo(@"OnStatusChanged: " + statusCode);
                }
                break;
        }
    }

    /// <summary>
    ///处理游戏服务端的返回数据....
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        // Only operation code 5 is handled; any other response is ignored.
        switch (operationResponse.OperationCode)
        {
            case 5:
                {
                    // Parameter 239 holds a Hashtable keyed by the ints 0 to Count-1. Each entry
                    // is a Hashtable with byte keys 0 to 5, read as id, name, status, player
                    // count, Ip and udp, and the entries are only logged.
                    Hashtable DataHash = (Hashtable)operationResponse.Parameters[(byte)239];
                    if (DataHash != null)
                    {
                        int nArrayCount = DataHash.Count;
                        for (int i = 0; i < nArrayCount; i++)
                        {
                            Hashtable values = (Hashtable)DataHash[(object)i];
                            int mServerID = (int)values[(byte)0];
                            string ServerName = (string)values[(byte)1];
                            int iStatus = (int)values[(byte)2];
                            int nPlayerCount = (int) values[(byte)3];
                            string Ip = (string)values[(byte)4];
                            string udp = (string)values[(byte)5];
                            UTools.__LogInfo("CL_GET_GAMESERVER_INFO =" + ServerName + ";ID= " + mServerID.ToString() +" ;ncount="+nPlayerCount.ToString()  +"Ip="+Ip+"udp="+udp);

                        }
                    }
                    // After one server list reply the login connection is closed. This runs on the
                    // Update thread under TestLock, which Disconnect can enter again.
                    Instance.DisconnectAll();
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Always returns true. Disconnect runs only while Connected is set, so a peer that never
    /// reached the Connect status is left in place.
    /// </summary>
    public bool DisconnectAll()
    {
        if (Connected)
        {
            Disconnect();
        }
        return true;
    }

    public void DebugReturn(DebugLevel level, string debug)
    {
    }
    #region 错误信息....
    private void ConnectError(string resone)
    {
        UTools.__LogInfo(resone);
        Connected = false;
    }
    #endregion

    #region 游戏服务端操作方法

    #region 1) 逻辑服务端(MSG.LOGIN_SERVER) ..

    /// <summary>
    /// Sends Account and Passwod under keys 0 and 1 as reliable custom operation 5. The peer must
    /// be non-null, which holds when this is called from the Connect status.
    /// </summary>
    public bool GetServerListInfo()//获得服务器名字..
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)0, Account);
        dic.Add((byte)1, Passwod);
        bool b = peer.OpCustom((byte)5, dic, true);
        return b;
    }
    #endregion

    #region 2) 游戏服务端.. (新的是为了兼容 原来的邮件..)

    /// <summary>
    /// Same payload as GetServerListInfo, sent as reliable custom operation 248;
    /// OnOperationResponse has no case for its reply.
    /// </summary>
    public bool AuthAccountSelf()//验证账户...
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)0, Account);
        dic.Add((byte)1, Passwod);
        bool b = peer.OpCustom((byte)248, dic, true);
        return b;
    }
    #endregion
    #endregion
}
