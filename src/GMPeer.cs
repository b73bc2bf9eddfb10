using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using System.Threading;

using System.Collections;

/// <summary>
/// Single Photon listener for the console. The peer is serviced on a thread-pool thread, so
/// listener callbacks and GM.nStatus writes happen there, not on the Unity main thread.
/// </summary>
public class GMPeer : IPhotonPeerListener
{
	public bool Connected
	{
		get;
		private set;
	}
	#region 全局变脸
    /// <summary>
    /// peer for communication with the server (a LitePeer implements the actual operations to control and use the Photon Server).
    /// </summary>
	public const string AppName = "LiteLobby";

    public static GMPeer Instance = new GMPeer();
    public LitePeer peer;
 
	public string GameServerIP { get; set; }

	#endregion

	private int m_SendCount = 0;

	public string Account { get;set; }
	public string Passwod { get; set; }
   
	
	#region 构造函数

    #region 发送事件队列

    /// <summary>
    /// Queued for UpdateGM_Event, which dispatches it from Unity's Update.
    /// </summary>
    public void AddNewEvent(GM_TYPES nTypes, object[] arg = null)
    {
        GM_EventArgs nNetargs = new GM_EventArgs();
        nNetargs.Type = nTypes;
        nNetargs.args = arg;
        mEvents.Enqueue(nNetargs);

    }

	public delegate void OnGMEventHandler(GM_EventArgs args);

	public event OnGMEventHandler onGmeEvent;

    // 本地收到服务器的信息,通知到界面匹配
    private Queue<GM_EventArgs> mEvents = new Queue<GM_EventArgs>();
    // 本地事件回调
    public void UpdateGM_Event()
    {
        int nCount = mEvents.Count; // 本帧获取的事件次数
        if (nCount > 0)
        {
            // Only one event per call, even when several are waiting; the rest wait for later
            // frames.
            GM_EventArgs nNetargs = mEvents.Dequeue();

            // A throwing handler is reported and logged, and that event is dropped, so later
            // frames keep dispatching.
            try
            {
                if (onGmeEvent != null && nNetargs != null)
                {
                    onGmeEvent(nNetargs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("error", ex.Message, null, null, null, null, true);
                UTools.__LogError(ex.Message);
            }
        }
    }
    #endregion


	#endregion


    #region 服务器返回的数据监听

    /// <summary>
    /// Called by PhotonLibrary when a event arrives from the server.
    /// </summary>
    /// <param name="eventData">The event-data that the server has sent. The content is defined server-side.</param>
    public void OnEvent(EventData eventData)
    {
        UTools.__LogInfo(" Robot_logic ... OnEvent .........");
        // Parameter 254 must be present and hold a boxed int, or this cast throws.
        int neCode = (int)eventData[(byte)254];
        byte nCode = eventData.Code;
        switch (nCode)
        {
            case 170:
                break;

            default:
                break;
        }
        return;
       
	}

    #endregion

    #region 登陆游戏
    /// <summary>
    /// The first call creates the UDP peer, starts connecting and starts the service loop. It
    /// returns true whether or not the connect request was accepted. A call with an existing peer
    /// only disconnects and returns false.
    /// </summary>
    public bool Connect()
    {
        exitUpdate = false;
        if (this.peer == null)
        {
            this.peer = new LitePeer(this, ConnectionProtocol.Udp);
            this.peer.TrafficStatsEnabled = true;
            UTools.__LogInfo("init Connect");
         }
         else
         {
             this.Disconnect();
             return false;
         }

        this.peer.DebugOut = DebugLevel.ERROR;

        bool result = peer.Connect(GameServerIP, GMPeer.AppName);
        // Starts the service loop; it runs until exitUpdate is set.
        ThreadPool.QueueUserWorkItem(Update, 1);
        
        return true;
    }
    
    #endregion
    /// <summary>
    /// Stops the service loop and blocks until it signals resetEvent. Only after that are the peer
    /// dropped and the outgoing queue cleared.
    /// </summary>
    internal void Disconnect()
    {
        exitUpdate = true;//退出Update
        resetEvent.WaitOne(); // 主线程等到信号  

        if (this.peer != null)
        {
            if(Connected)
            {
                peer.Disconnect();
                Connected = false;
            }

            this.peer = null;
        }
       
        EventDataQueue.Instance.ClearEventData();//断开连接后 清空发送队列

    }

    /// <summary>
    /// Auto-reset: each Set releases exactly one WaitOne in Disconnect.
    /// </summary>
    public static AutoResetEvent resetEvent = new AutoResetEvent(false);// 线程执行完毕
    public static bool exitUpdate = false;
    /// <summary>
    /// Service loop. It pumps the peer, which delivers the listener callbacks on this thread, and
    /// idles while disconnected or connecting. Once connected, it flushes queued raise events.
    /// </summary>
    public void Update(object st)
    {
        while (!exitUpdate)
        {
            try
            {
                //Service
                if (this.peer != null)
                {
                    peer.Service();
                }
                else
                {
                    return;
                }

                PeerStateValue peerState = PeerStateValue.Disconnected;//连接状态
                if (this.peer != null)
                {
                    peerState = peer.PeerState;
                }
              

                if (peerState == PeerStateValue.Disconnected)//还未连接   
                {
                    Thread.Sleep(1);
                    continue;                 
                }

                if (peerState == PeerStateValue.Connecting)  // 正在连接
                {
                    Thread.Sleep(1);
                    continue;
                }
                
                RaiseEventData nSend;
                EventDataQueue.Instance.DeRaiseData(out nSend);
                m_SendCount = 0;

                while (nSend != null)
                {
                    if (peer != null)
                    {
						peer.OpRaiseEvent(nSend.ID, nSend.HashData, nSend.bReliable, (byte)0, EventCaching.DoNotCache, nSend.sendGroup);
                    }
                 
                    // Post-increment: the break comes after the send made when the count was 50,
                    // so at most 51 events go out per pass.
                    if (m_SendCount++ >= 50)
                    {
                        break;
                    }
                    EventDataQueue.Instance.DeRaiseData(out nSend);
                }
                // Sleeps 5 ms when nothing was sent and 1 ms otherwise, so a busy queue drains
                // faster.
                if (m_SendCount == 0)
                {
                    Thread.Sleep(5);
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
            catch (System.Exception ex)
            {
                UTools.__LogError("error  " + ex.Message.ToString());
                // Signals before leaving so a waiting Disconnect is released.
                resetEvent.Set(); 
                return;
            }
            
        }
        resetEvent.Set(); 
    }


    /// <summary>
    /// Called by PhotonLibrary when the state of the connection is changed.
    /// <seealso cref="ExitGames.Client.Photon.StatusCode"/>
    /// </summary>
    /// <param name="statusCode">New status-code which informs about the update of the connection-state.</param>
    public void OnStatusChanged(StatusCode statusCode)
    {
        UTools.__LogInfo("statusCode = " + statusCode.ToString());
        
        if (statusCode == StatusCode.Disconnect)
        {
            Connected = false;
        }
        switch (statusCode)
        {

            case StatusCode.Connect:
                {

                    // Status 3 shows "Authing" while the auth request sent below is pending.
                    GM.nStatus = 3;

                        Connected = true;
                        AuthAccount();
                }
                break;

			case StatusCode.QueueOutgoingReliableWarning:
			case StatusCode.SendError:
			case StatusCode.QueueIncomingReliableWarning:
                        UTools.__LogInfo("OnStatusChanged: " + statusCode);
                    break;

            case StatusCode.ExceptionOnConnect://无法建立连接，输入ip和port错误或者被防火墙拦截
            case StatusCode.Disconnect:
            case StatusCode.Exception:
			case StatusCode.InternalReceiveException:
			case StatusCode.TimeoutDisconnect:
			case StatusCode.DisconnectByServer:
			case StatusCode.DisconnectByServerUserLimit:
			case StatusCode.DisconnectByServerLogic://服务器主动断开连接
                    this.peer = null; // 服务循环在 peer 为空时自行退出
                    EventDataQueue.Instance.ClearEventData();//断开连接后 清空发送队列
                    GM.nStatus = 0;
                    Connected = false;
                        UTools.__LogInfo("OnStatusChanged: " + statusCode);
                    
                    break;

            default:
                UTools.__LogInfo("OnStatusChanged: " + statusCode);
                break;
        }
    }
    /// <summary>
    /// This method provides results of finished operations to Outbeat. 
    /// Important: Always check operationResponse.ReturnCode of 0 to read a result as successfull!
    /// 返回结果-----发送Op--返回结果
    /// </summary>
    /// <remarks>
    /// You should always check the operationCode, and also the returncode for a specific result.
    /// 
    /// After you create a Photon Operation, use a HashTable and fill it with parameters (ParameterCode and some object).
    /// After initializing the object (which extends Operation), you can send it with it's Send() method. 
    /// 
    /// This applies to Server and Client (so a server can send Operations as well).
    /// </remarks>
    /// <param name="operationResponse">Contains parameters that Opcode, ReturnCode, 
    /// express a good or bad result to the preceeding client operation.
    /// Each OperationResponse contains parameters. 
    /// For a specific operation, a predefined response is provided by the server. 
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        switch (operationResponse.OperationCode)
        {
            case 255:
                if (operationResponse.Parameters == null)
                    
                    {
                        UTools.__LogInfo("Join failed");

                        return;
                    }
                
                break;

            
            // Auth reply. ReturnCode 1 opens the console (4); every other code returns to the
            // login form (5).
            case 248:   // 用于身份验证
                {
                        if (operationResponse.ReturnCode == 1)
                        {
                            GM.showMessage = " Auth Ok";
                            GM.nStatus = 4;
                        }
                        else if (operationResponse.ReturnCode == 3)
                        {

                            GM.showMessage = " Auth Error";
                            GM.nStatus = 5;

                        }
                        else
                        {

                            GM.showMessage = " Auth Error";
                            GM.nStatus = 5;
                        }

                }
                break;
           
                    

            
            default:
           
           
                break;
        }
    }

    /// <summary>
    /// Called by PhotonLibrary for exceptions on DEBUG_RELEASE and DEBUG level.
    /// </summary>
    public void DebugReturn(DebugLevel level, string debug)
    {
    }
    private void ConnectError(string resone)
    {
        UTools.__LogInfo(resone);
        Connected = false;
    }

    #region  登陆---4301

    /// <summary>
    /// 身份验证
    /// </summary>
    public bool AuthAccount()
    {
        if (!Connected)
        {
            return false;
        }

        Dictionary<byte, object> op = new Dictionary<byte, object>();

        op.Add((byte)0, Account);

        op.Add((byte)1, Passwod);

        op.Add((byte)2, (byte)1);

        return peer.OpCustom((byte)248, op, true);


    }
   

    #endregion


    /// <summary>
    /// Builds event 105 with key 1 = 4 and key 3 = the text. The receiver group is replaced by All.
    /// It is queued here and sent by the service loop only once connected.
    /// </summary>
    public void SysMsg(string con)
    {
       
        
        RaiseEventData nRequest = new RaiseEventData((byte)105, ReceiverGroup.Others);
        nRequest.sendGroup = ReceiverGroup.All;
        nRequest.HashData.Add((byte)1, (byte)4);

        nRequest.HashData.Add((byte)(3), (string)con);

        EventDataQueue.Instance.EnRaiseData_Ex(nRequest);

    }
}
