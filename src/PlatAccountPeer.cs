/*
 * Runs one UDP connection to the LoginServer application and carries out account requests over it:
 * login, account creation, password change, payment and gift-code exchange. Connect creates the
 * peer and queues Update on the thread pool, where peer.Service pumps the connection under
 * TestLock and raises the listener callbacks. Once connected, OnStatusChanged sends the request
 * that matches the current account status. OnOperationResponse turns each reply into an
 * AccountPeer_EventArgs on a locked queue, which UpdatePlatAccountPeer_Event hands to
 * onAccountPeereEvent one at a time, and PlatDisconnect or DisconnectAll stop the worker and drop
 * the peer.
 */
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;


public class PlatAccountPeer : IPhotonPeerListener
{
    /// <summary>
    /// Created by Connect and set to null by PlatDisconnect; a non-null peer keeps the worker loop
    /// running and makes Connect refuse a second connection.
    /// </summary>
    public LitePeer peer;
    private int m_SendCount;
    public const string AppName = "LoginServer";

    /// <summary>
    /// Shared instance; the callbacks write their results to Instance fields and to Instance's
    /// queue.
    /// </summary>
    public static PlatAccountPeer Instance = new PlatAccountPeer();
    /// <summary>
    /// Results waiting for UpdatePlatAccountPeer_Event; every access locks the queue object itself,
    /// because the worker thread adds items while another thread removes them.
    /// </summary>
    private Queue<AccountPeer_EventArgs> mEvents = new Queue<AccountPeer_EventArgs>();

    public string p_StrUserId;
    public string p_StrStoken;
    public string p_StrOther;
    /// <summary>
    /// GAME_STATUS_NONE is the only state in which Connect starts a new connection; Connect sets
    /// CONNECT_SERVER, sending the request sets CONNECTED_SERVER, and PlatDisconnect returns it to
    /// NONE.
    /// </summary>
    public GameStatus m_GameCurStatus;
    /// <summary>
    /// Adjusted local time of the last successful Connect; null after DisconnectAll, which makes
    /// CanAutoDisconnect do nothing.
    /// </summary>
    public DateTime? dt = null;
    public string straliUserId;
    public int accountId;
    public byte nType;
    /// <summary>
    /// Cost passed to PayFor when a connection opens in payment status.
    /// </summary>
    public int nPayfor = 10;
    public string Elmero_Jeson = string.Empty;
    /// <summary>
    /// Stop request for the worker: true makes Update leave its loop at the next check, and Connect
    /// refuses to start while it is still true; Update sets it back to false on every exit.
    /// </summary>
    public static bool PlatexitUpdate = false;
    /// <summary>
    /// True from Connect until the Update loop returns; volatile so PlatDisconnect reads the
    /// worker's latest write.
    /// </summary>
    private static volatile bool workerRunning = false;
    /// <summary>
    /// Signalled when the worker returns because the peer is gone or Service threw.
    /// </summary>
    public static AutoResetEvent resetEvent = new AutoResetEvent(false);
    /// <summary>
    /// Held around peer.Service in the worker and around teardown in PlatDisconnect, so the peer is
    /// never disconnected or nulled in the middle of a Service call.
    /// </summary>
    public static LOCK_TEST TestLock = new LOCK_TEST();


    public delegate void OnAccountPeerEventHandler(AccountPeer_EventArgs args);
    public event OnAccountPeerEventHandler onAccountPeereEvent;

    #region 属性
    public bool PlatConnected { get; private set; }
    #endregion

    public string GameServerIP { get; set; }
    public string Account { get; set; }
    public string Passwod { get; set; }
    /// <summary>
    /// Called from the Photon callbacks on the worker thread; arg is stored as given, so each
    /// enqueue site defines its slot meanings, e.g. the auth event carries ReturnCode then error
    /// text.
    /// </summary>
    public void AddNewEvent(AccountPeer_TYPES nTypes, object[] arg = null)
    {
        AccountPeer_EventArgs args = new AccountPeer_EventArgs();
        args.Type = nTypes;
        args.args = arg;
        Monitor.Enter(mEvents);
        mEvents.Enqueue(args);
        Monitor.Exit(mEvents);
    }
    /// <summary>
    /// Delivers at most one queued event per call, so a backlog of three needs three calls. A
    /// handler exception is logged and that event is not delivered again.
    /// </summary>
    public void UpdatePlatAccountPeer_Event()
    {
        int nCount = 0;
        AccountPeer_EventArgs args;
        Monitor.Enter(mEvents);
        nCount = mEvents.Count;
        Monitor.Exit(mEvents);

        if (nCount > 0)
        {
            Monitor.Enter(mEvents);
            args = mEvents.Dequeue();
            Monitor.Exit(mEvents);
            try
            {
                if (onAccountPeereEvent != null && args != null)
                {
                    onAccountPeereEvent(args);
                }
            }
            catch (Exception e)
            {
                UTools.__LogError(e.Message);
            }
        }
    }
    public void OnEvent(EventData eventData)
    {
        UTools.__LogInfo(" Robot_logic ... OnEvent .........");

        // Parameter 254 is read through the dictionary indexer and cast to int, so an event
        // without that key, or with a non-int value, throws here.
        int sendnum = (int)eventData.Parameters[(byte)254];
        byte opcoed = eventData.Code;

        switch (opcoed)
        {
            case (byte)170:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns true only when a new peer was created and the worker started; on false an existing
    /// connection is left alone apart from the 30-second check below.
    /// </summary>
    public bool Connect(GameAccountStatus accountStatus)
    {
        GameServerIP = LoginInfo.Instance.Get("RIP");
        Game.Instance.connectTimeOutTimes = DateTime.Now;

        // A peer already exists: show a wait tip, and tear the old connection down if it has
        // lasted at least 30 seconds, so a later call can succeed.
        if (peer != null)
        {
            MessageBox.Show("tip", "wait_for_amount", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
            CanAutoDisconnect();
            return false;
        }
        if (Instance.m_GameCurStatus != GameStatus.GAME_STATUS_NONE)
        {
            return false;
        }
        // A previous worker has been asked to stop but has not yet cleared the flag, so no new
        // connection starts until it has.
        if (PlatexitUpdate)
        {
            return false;
        }
        if (peer == null)
        {
            // Photon's Connect only starts the handshake; the outcome arrives later through
            // OnStatusChanged, called from peer.Service on the worker thread.
            peer = new LitePeer(this, ConnectionProtocol.Udp);

            peer.TrafficStatsEnabled = true;
            peer.DebugOut = DebugLevel.ERROR;

            UTools.__LogInfo("init Connect");
            peer.Connect(GameServerIP, AppName);
            Instance.m_GameCurStatus = GameStatus.GAME_STATUS_CONNECT_SERVER;
            // Stored before the handshake completes so OnStatusChanged knows which request to send
            // once connected.
            Game.Instance.m_GameAccountStatus = accountStatus;
            workerRunning = true;
            // The state argument 1 is not read by Update.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Update), 1);
            dt = LocalTimeAdjustment.Localtimeadjustment.Now;
            return true;
        }
        return false;
    }
    public void PlatDisconnect()
    {
        // Asks the loop to stop only when a worker is running; with no worker the flag stays false
        // so Connect is not blocked.
        PlatexitUpdate = workerRunning;
        try
        {
            // Waits for any Service call in progress to finish before touching the peer.
            Monitor.Enter(TestLock);
            if (peer != null)
            {
                // Disconnect is called only once the connection was reported up; a peer still
                // handshaking is just dropped.
                if (PlatConnected == true)
                {
                    peer.Disconnect();
                    PlatConnected = false;
                }
                // With the peer gone, a worker that is still looping takes the null branch on its
                // next pass and ends.
                peer = null;
            }
        }
        catch (Exception) { }
        finally
        {
            Monitor.Exit(TestLock);
            // Runs even if Disconnect threw, so Connect is unblocked either way.
            Instance.m_GameCurStatus = GameStatus.GAME_STATUS_NONE;
        }
    }
    /// <summary>
    /// Each pass holds TestLock while calling Service, which sends queued operations and raises the
    /// listener callbacks on this thread, then sleeps 1 ms while the peer is still Connecting and
    /// 100 ms otherwise. Every exit path clears workerRunning and PlatexitUpdate.
    /// </summary>
    public void Update(object st)
    {
        while (PlatexitUpdate == false)
        {
            try
            {
                Monitor.Enter(TestLock);
                if (peer != null)
                {
                    peer.Service();
                }
                else
                {
                    // Peer was removed by PlatDisconnect: wake any waiter and end the worker.
                    resetEvent.Set();
                    workerRunning = false;
                    PlatexitUpdate = false;
                    return;
                }

                PeerStateValue status = PeerStateValue.Disconnected;
                if (peer != null)
                {
                    status = peer.PeerState;
                }
                if (status == PeerStateValue.Connecting)
                {
                    // continue still runs the finally block, so the lock is released before the
                    // next pass.
                    Thread.Sleep(1);
                    continue;
                }
                // The sleep happens while TestLock is held, so PlatDisconnect can wait up to this
                // long to get the lock.
                Thread.Sleep(100);
            }
            catch (Exception e)
            {
                UTools.__LogError("error  " + e.Message.ToString());
                resetEvent.Set();
                workerRunning = false;
                PlatexitUpdate = false;
                return;
            }
            finally
            {
                Monitor.Exit(TestLock);
            }
        }
        UTools.__LogInfo("exit =======================");
        workerRunning = false;
        PlatexitUpdate = false;
    }
    /// <summary>
    /// Disconnects only if Connect was at least 30 seconds ago by the adjusted clock; for example,
    /// a Connect 25 s ago gives a span of 25 and nothing happens.
    /// </summary>
    public void CanAutoDisconnect()
    {
        if (dt != null)
        {
            DateTime TimeNow = LocalTimeAdjustment.Localtimeadjustment.Now;
            TimeSpan span = TimeNow - (DateTime)dt;
            if (span.TotalSeconds >= 30)
            {
                this.DisconnectAll();
            }
        }
    }
    /// <summary>
    /// Called from peer.Service on the worker thread; every status change refreshes
    /// connectTimeOutTimes.
    /// </summary>
    public void OnStatusChanged(StatusCode statusCode)
    {//连接状态变化的处理
        UTools.__LogInfo("statusCode = " + statusCode.ToString());
        Game.Instance.connectTimeOutTimes = System.DateTime.Now;
        switch (statusCode)
        {
            // Sends one request chosen by the account status stored at Connect, in the same order
            // as EntryPlatform; a status outside these five sends nothing, but the state still
            // moves to CONNECTED_SERVER.
            case StatusCode.Connect:
                this.PlatConnected = true;
                if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_LOGIN)
                {
                    AuthByPlatform();
                }
                else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_CREATING)
                {
                    CreateAccountByPlatform(Game.Instance.Account, Game.Instance.Passwod);
                }
                else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_MODIFY)
                {
                    ModifyAccountPwd(Game.Instance.Account, Game.Instance.Passwod, Game.Instance.NewPasswod);
                }
                else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR)
                {
                    PayFor(nPayfor, Game.Instance.AppSerialNo);
                }
                else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_EXCHANGE)
                {
                    ExchangeGift(Game.Instance.ExchangeCode);
                }
                Instance.m_GameCurStatus = GameStatus.GAME_STATUS_CONNECTED_SERVER;
                break;

            case StatusCode.QueueOutgoingReliableWarning:
            case StatusCode.SendError:
            case StatusCode.QueueIncomingReliableWarning:
                UTools.__LogInfo("OnStatusChanged: " + statusCode);
                break;
            // Each failure or server-side disconnect becomes a disconnect event for the consumer;
            // the peer itself is left in place here.
            case StatusCode.ExceptionOnConnect:
            case StatusCode.Exception:
            case StatusCode.InternalReceiveException:
            case StatusCode.TimeoutDisconnect:
            case StatusCode.DisconnectByServer:
            case StatusCode.DisconnectByServerUserLimit:
            case StatusCode.DisconnectByServerLogic:
                Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_DISSCONNECT);
                UTools.__LogInfo("OnStatusChanged: " + statusCode);
                break;
            default:
                UTools.__LogInfo("OnStatusChanged: " + statusCode);
                break;
        }
    }
    /// <summary>
    /// Each reply refreshes connectTimeOutTimes and becomes a queued event chosen by operation
    /// code; the codes match those sent by the request methods below: 179 auth, 233 create, 177
    /// modify, 6 payment, 175 exchange.
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        Game.Instance.connectTimeOutTimes = System.DateTime.Now;
        switch (operationResponse.OperationCode)
        {
            case (byte)179:
                // Only a zero return code stores the user and account ids, and parameters 0 to 2
                // must then be present with exactly these types.
                if (operationResponse.ReturnCode == 0)
                {
                    UTools.__LogInfo("Platform auth OK");
                    Instance.straliUserId = (string)operationResponse.Parameters[0];
                    Instance.accountId = (int)operationResponse.Parameters[1];
                    Instance.nType = (byte)operationResponse.Parameters[2];

                    if (operationResponse.Parameters.ContainsKey((byte)3) == true)
                    {
                        string strParam = (string)operationResponse.Parameters[3];
                    }
                }

                // The auth event is queued for success and failure alike; its error text is
                // "error" when the server sends no parameter 4.
                string strErr = "error";

                if (operationResponse.Parameters.ContainsKey((byte)4) == true)
                {
                    strErr = (string)operationResponse.Parameters[4];
                }

                object[] objs = new object[2] { operationResponse.ReturnCode, strErr };
                Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_Auth, objs);
                break;
            case (byte)233:
                {
                    object[] objAuthCreat = new object[1] { operationResponse.ReturnCode };
                    Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_Create, objAuthCreat);
                }
                break;
            case (byte)177:
                {
                    object[] objModify = new object[1] { operationResponse.ReturnCode };
                    Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_Modify, objModify);
                }
                break;
            // Parameters 0 to 3 are read for every reply, so all four must be present.
            case (byte)6:
                int nUserId = (int)operationResponse.Parameters[0];
                int nRoleId = (int)operationResponse.Parameters[1];
                string strSeri = (string)operationResponse.Parameters[2];
                byte typeID = (byte)operationResponse.Parameters[3];
                // Types 40 and 51 give a short event of return code and type; any other type also
                // needs parameters 4 to 7 and gives an eight-item event in the order listed below.
                if (typeID == 40)
                {
                    object[] objs1 = new object[2] { operationResponse.ReturnCode, typeID };
                    Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_Payfor, objs1);
                }
                else if (typeID == 51)
                {
                    object[] objs1 = new object[2] { operationResponse.ReturnCode, typeID };
                    Instance.AddNewEvent(AccountPeer_TYPES.AccontPeer_TYPE_Payfor, objs1);
                }
                else
                {
                    string strOrder = (string)operationResponse.Parameters[4];
                    string strEvn = (string)operationResponse.Parameters[5];
                    string strSign = (string)operationResponse.Parameters[6];
                    string strPubKey = (string)operationResponse.Parameters[7];
                    object[] objs1 = new object[8] { operationResponse.ReturnCode, typeID, nRoleId, strSeri, strOrder, strEvn, strSign, strPubKey };
                    Instance.AddNewEvent(AccountPeer_TYPES.AccoutPeer_TYPE_ReturnSeri, objs1);
                }
                break;
            case (byte)175:
                {
                    UTools.__LogInfo("accountexchangegift = " + operationResponse.ReturnCode.ToString());
                    Game.Instance.ExchangeCode = string.Empty;
                    // Slot 0 is the tip key, slot 1 stays null and slot 2 is true; a return code
                    // outside 0 to 5 leaves the key null.
                    object[] objsTips = new object[3];
                    objsTips[1] = null;
                    objsTips[2] = true; //< 是否需要自动消息框消失

                    switch (operationResponse.ReturnCode)
                    {
                        case 0:
                            objsTips[0] = "exchange_success";
                            break;
                        case 1:
                            objsTips[0] = "exchange_noexist";
                            break;
                        case 2:
                            objsTips[0] = "exchange_used";
                            break;
                        case 3:
                            objsTips[0] = "exchange_used_other";
                            break;
                        case 4:
                        case 5:
                            objsTips[0] = "exchange_error";
                            break;
                    };
                    object[] objadd = new object[1];
                    objadd[0] = false;
                    Game.Instance.AddNewEvent(GameETypes.OnShalou_Effect, objadd);
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, objsTips);
                    // The connection is closed after every exchange reply, whatever the result.
                    Instance.DisconnectAll();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Always returns true; disconnects only while PlatConnected is true, but always clears dt.
    /// </summary>
    public bool DisconnectAll()
    {
        if (this.PlatConnected == true)
        {
            this.PlatDisconnect();
        }
        dt = null;
        return true;
    }
    #region 操作接口

    public void DebugReturn(DebugLevel level, string debug)
    {

    }
    #endregion

    private void ConnectError(string resone)
    {
        UTools.__LogInfo(resone);
        this.PlatConnected = false;
    }

    /// <summary>
    /// Sends operation 163 with the uppercase MD5 hex of a9ng761jal0()'s string joined with
    /// DigitalSignature.dic[1].signature, plus the publish channel as a byte; peer must already
    /// exist.
    /// </summary>
    public bool Liaohahada34434ddd()
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        string retSign;
        retSign = asdfefe(GlobalTools.mInstance.a9ng761jal0() + DigitalSignature.dic[1].signature).ToUpper();
        UTools.__LogInfo("DigitalSignature is " + retSign);

        if (retSign == null)
        {
            UTools.__LogInfo("DigitalSignature is null");
            retSign = " ";
        }
        opParam.Add((byte)0, retSign);
        opParam.Add(1, (byte)Game.Instance.m_Publish);
        return peer.OpCustom((byte)163, opParam, true); ;
    }

    /// <summary>
    /// Returns the MD5 digest as 32 lowercase hex characters, two per byte; the bytes come from
    /// Encoding.Default, so for non-ASCII text the digest depends on the platform's default
    /// encoding.
    /// </summary>
    public string asdfefe(string input)
    {
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] retVal = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < retVal.Length; i++)
        {
            sb.Append(retVal[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Sends the same request OnStatusChanged sends on connect, for use on a peer that is already
    /// connected.
    /// </summary>
    public void EntryPlatform()
    {
        if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_LOGIN)
        {
            AuthByPlatform();
        }
        else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_CREATING)
        {
            CreateAccountByPlatform(Game.Instance.Account, Game.Instance.Passwod);
        }
        else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_MODIFY)
        {
            ModifyAccountPwd(Game.Instance.Account, Game.Instance.Passwod, Game.Instance.NewPasswod);
        }
        else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR)
        {
            PayFor(nPayfor, Game.Instance.AppSerialNo);
        }
        else if (Game.Instance.m_GameAccountStatus == GameAccountStatus.GAME_ACCOUNT_STATUS_EXCHANGE)
        {
            ExchangeGift(Game.Instance.ExchangeCode);
        }
        Instance.m_GameCurStatus = GameStatus.GAME_STATUS_CONNECTED_SERVER;
    }

    /// <summary>
    /// Operation 179 parameters: 0 account, 1 password or token, 2 client type text, 3 publish
    /// channel byte, 4 game server id. Keys 1 and 4 use Add, which throws on an existing key, so
    /// every slot must stay distinct.
    /// </summary>
    public bool AuthByPlatform()
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        Game.Instance.p_StrOther = Game.Instance.ClientType.ToString();
        opParam[0] = Game.Instance.Account;
        opParam[2] = Game.Instance.p_StrOther;
        opParam[3] = (byte)Game.Instance.m_Publish;
        // These publish channels send Elmero_Jeson in slot 1 in place of the password.
        if (Game.Instance.m_Publish == PUBLISH_VERSION.ELMERO_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.ELMERO_ZB ||
            Game.Instance.m_Publish == PUBLISH_VERSION.ELMERO_JB || Game.Instance.m_Publish == PUBLISH_VERSION.ELMERO_ZB ||
            Game.Instance.m_Publish == PUBLISH_VERSION.AIYX_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.CHINAUNICOM_ANDROID ||
            Game.Instance.m_Publish == PUBLISH_VERSION.MMBILLING_ANDROID)
        {
            opParam.Add(1, Instance.Elmero_Jeson);
        }
        else
        {
            opParam.Add(1, Game.Instance.Passwod);
        }
        opParam.Add(4, Game.Instance.GameServerID);

        return peer.OpCustom((byte)179, opParam, true); ;
    }
    /// <summary>
    /// Operation 233; the reply carries only a return code, queued as the create event.
    /// </summary>
    public bool CreateAccountByPlatform(string account, string pwd)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(0, account);
        opParam.Add(1, pwd);
        opParam.Add(2, Game.Instance.ClientType);
        opParam.Add(3, Game.strUID);
        return peer.OpCustom((byte)233, opParam, true);
    }

    /// <summary>
    /// Operation 177; slot 3 carries the publish channel as a byte.
    /// </summary>
    public bool ModifyAccountPwd(string accountid, string oldpwd, string newpwd)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(0, accountid);
        opParam.Add(1, oldpwd);
        opParam.Add(2, newpwd);
        opParam.Add(3, (byte)Game.Instance.m_Publish);
        return peer.OpCustom((byte)177, opParam, true);
    }
    /// <summary>
    /// The upper 32 bits of RoleID are the server part and the low bits the role part; for example,
    /// RoleID (7 &lt;&lt; 32) + 1500 gives server 7 and role 1500. Returns false without sending
    /// when either part is not positive or the server part differs from GameServerID.
    /// </summary>
    public bool PayFor(int nCost, string strCon = "")
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        int nServerId = (int)(Hero.MyHero.myRoleData.RoleID >> 32);
        // The mask keeps only the low 24 bits for the role part, so bits 24 to 31 are dropped.
        int nRoleId = (int)(Hero.MyHero.myRoleData.RoleID & 0x000000ffffff);
        if (nServerId <= 0)
        {
            return false;
        }
        if (nRoleId <= 0)
        {
            return false;
        }
        if (nServerId != Game.Instance.GameServerID)
        {
            return false;
        }
        opParam.Add(0, nRoleId);
        opParam.Add(1, (byte)nServerId);
        opParam.Add(2, nCost);
        opParam.Add(3, (byte)Game.Instance.m_Publish);
        opParam.Add(4, strCon);
        return peer.OpCustom((byte)6, opParam, true);
    }
    /// <summary>
    /// Sends the whole RoleID in slot 0, unlike PayFor, and the server id cast to byte.
    /// </summary>
    public bool ExchangeGift(string strCode)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(0, Hero.MyHero.myRoleData.RoleID);
        opParam.Add(1, (byte)Game.Instance.GameServerID);
        opParam.Add(2, strCode);

        return peer.OpCustom((byte)175, opParam, true);
    }
}
