using System;
using System.Collections.Generic;
using System.Threading;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using UnityEngine;

/// <summary>
/// One load-test robot's own link to the game server (Robot drives it through RobotST.status):
/// connect, authenticate (creating the account when there is none), read the role list into
/// Robot_PlayerManager, create a role, enter the game, then act as a player would. Requests use the
/// layouts Game and NetLogic use; what NetLogic queues is sent on this robot's link. A worker
/// services the link while it is up.
/// </summary>
public class Robot_logic : IPhotonPeerListener
{
    public RobotST robotSt;
    public string Account = string.Empty;
    public string Passwod = string.Empty;
    public LitePeer peer;
    public RobotGameStatus m_GameCurStatus = RobotGameStatus.eNone;
    public long nReadyId;

    private string m_ServerAddress;
    private object m_Lock = new object();
    private bool m_bAccountCreated;

    public bool Connected { get; private set; }

    public Robot_logic(string strIpPort)
    {
        m_ServerAddress = strIpPort;
    }

    public void Connect(RobotST st)
    {
        robotSt = st;
        lock (m_Lock)
        {
            if (peer != null)
            {
                return;
            }
            peer = new LitePeer(this, ConnectionProtocol.Udp);
            m_GameCurStatus = RobotGameStatus.eConnecting;
            peer.Connect(m_ServerAddress, Game.AppName);
        }
        ThreadPool.QueueUserWorkItem(Service);
    }

    void Service(object state)
    {
        while (true)
        {
            lock (m_Lock)
            {
                if (peer == null)
                {
                    return;
                }
                peer.Service();
            }
            Thread.Sleep(10);
        }
    }

    void Drop()
    {
        lock (m_Lock)
        {
            if (peer != null && Connected)
            {
                peer.Disconnect();
            }
            peer = null;
        }
        Connected = false;
        m_GameCurStatus = RobotGameStatus.eNone;
    }

    bool Send(E_OP_TYPE op, Dictionary<byte, object> param)
    {
        lock (m_Lock)
        {
            if (peer == null || !Connected)
            {
                return false;
            }
            return peer.OpCustom((byte)op, param, true);
        }
    }

    /// <summary>
    /// Sends what NetLogic queued, as Game's worker does for the player's own link; called by the
    /// robot right after it queues, so that it goes out on this robot's link.
    /// </summary>
    public void SendQueued()
    {
        RaiseEventData red;
        EventDataQueue.Instance.DeRaiseData(out red);
        while (red != null)
        {
            lock (m_Lock)
            {
                if (peer != null && Connected)
                {
                    peer.OpRaiseEvent(red.ID, red.HashData, red.bReliable, 0, EventCaching.DoNotCache, red.sendGroup);
                    UTools.__LogInfo(Account + " raised event " + red.ID);
                }
            }
            EventDataQueue.Instance.DeRaiseData(out red);
        }
    }

    public void CreateAccount()
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(0, Account);
        param.Add(1, Passwod);
        m_bAccountCreated = true;
        Send(E_OP_TYPE.CREATE_ACCOUNT, param);
    }

    public void AuthAccount()
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(0, Account);
        param.Add(1, Passwod);
        param.Add(2, Game.Instance.ClientType.ToString());
        param.Add(3, (byte)Game.Instance.m_Publish);
        param.Add(4, Game.Instance.GameServerID);
        // Waits for the answer (status 2 offers to ask again).
        robotSt.status = 2;
        Send(E_OP_TYPE.AUTH_ACCOUNT, param);
    }

    public void GetRoleListInfo()
    {
        // Waits for the answer (status 4 offers to ask again).
        robotSt.status = 4;
        Send(E_OP_TYPE.GET_ROLE_INFO, new Dictionary<byte, object>());
    }

    public void CreateRole(string name, int roleType, int sex)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        param.Add(1, name);
        param.Add(2, roleType);
        param.Add(3, sex);
        Send(E_OP_TYPE.CREATE_ROLE, param);
    }

    public void EnterGame(RoleData_N rd)
    {
        Dictionary<byte, object> param = new Dictionary<byte, object>();
        if (rd.scene != null)
        {
            param.Add((byte)INTO_MATCH_ROOM.IMR_SCENENAME, rd.scene);
        }
        param.Add((byte)INTO_MATCH_ROOM.IMR_COPY_ID, rd.nCopyId);
        param.Add(0, rd.roleId);
        Send(E_OP_TYPE.ENTER_GAME, param);
    }

    /// <summary>
    /// Buys one of the first goods of the NPC stores.
    /// </summary>
    public void BuyItem(RobotST st)
    {
        foreach (int storeId in NpcStore.dic.Keys)
        {
            NetLogic.Instance.CostMoneyAndOther((byte)CostMoneyAndGetItemType.COST_COUNT, storeId, 1);
            SendQueued();
            break;
        }
    }

    /// <summary>
    /// Enters the first copy of the copy table.
    /// </summary>
    public void DoCopy()
    {
        foreach (CopyConfig copy in CopyConfig.dic.Values)
        {
            Dictionary<byte, object> param = new Dictionary<byte, object>();
            param.Add((byte)INTO_MATCH_ROOM.IMR_SCENENAME, copy.m_SceneName);
            param.Add((byte)INTO_MATCH_ROOM.IMR_COPY_ID, copy.m_nCopyID);
            Send(E_OP_TYPE.ENTER_SINGLE_COPY, param);
            break;
        }
    }

    /// <summary>
    /// Hands in the robot's current mission as finished and moves to the next one.
    /// </summary>
    public void DoMission(RobotST st)
    {
        if (MissionInfoTable.GetMissionInfo(st.m_MissionId) == null)
        {
            return;
        }
        NetLogic.Instance.SubmitMission(st.m_MissionId, EMissionStatus.finished);
        SendQueued();
        st.m_MissionId++;
    }

    /// <summary>
    /// Buys gold with gems, as the exchange screen does.
    /// </summary>
    public void DoExchange()
    {
        NetLogic.Instance.CostMoneyAndOther(17, 0);
        SendQueued();
    }

    public void DoGameble()
    {
        foreach (int gambleId in GambleConfig.dic.Keys)
        {
            NetLogic.Instance.NetWork_Gamble_IndexRequest(gambleId);
            SendQueued();
            break;
        }
    }

    /// <summary>
    /// Asks for the arena's opponent list.
    /// </summary>
    public void DoPK()
    {
        NetLogic.Instance.NetWork_GetPkInfo();
        SendQueued();
    }

    /// <summary>
    /// Sells the first item of the robot's bag, as Hero.SellItem asks the server.
    /// </summary>
    public void DoSellItem()
    {
        if (robotSt == null || robotSt.m_RobotBag.Count == 0)
        {
            return;
        }
        InvGameItem item = robotSt.m_RobotBag[0];
        robotSt.m_RobotBag.RemoveAt(0);
        NetLogic.Instance.CostMoneyAndOther(18, (int)item.ItemUID, (int)item.baseItem.uid, null, -1);
        SendQueued();
    }

    /// <summary>
    /// Leaves the server; the robot starts again from connecting.
    /// </summary>
    public void ReturnToLoginScreen()
    {
        Drop();
        if (robotSt != null)
        {
            robotSt.status = -1;
        }
    }

    #region IPhotonPeerListener
    public void OnStatusChanged(StatusCode statusCode)
    {
        switch (statusCode)
        {
            case StatusCode.Connect:
                Connected = true;
                m_GameCurStatus = RobotGameStatus.eConnected;
                robotSt.status = 12;
                break;
            case StatusCode.ExceptionOnConnect:
            case StatusCode.Exception:
            case StatusCode.Disconnect:
            case StatusCode.DisconnectByServer:
            case StatusCode.DisconnectByServerLogic:
            case StatusCode.DisconnectByServerUserLimit:
            case StatusCode.TimeoutDisconnect:
                Drop();
                robotSt.status = 13;
                break;
        }
    }

    /// <summary>
    /// Moves the robot on: authenticated to reading its roles (or creating the account first,
    /// status 10), roles read to entering or creating one (status 5), a role created to reading
    /// the roles again, in the game to acting (status 9).
    /// </summary>
    public void OnOperationResponse(OperationResponse r)
    {
        switch ((E_OP_TYPE)r.OperationCode)
        {
            case E_OP_TYPE.CREATE_ACCOUNT:
                robotSt.status = 12;
                break;
            // As for the game's own login (GameSceneManager AUTH_OK): 1 is success.
            case E_OP_TYPE.AUTH_ACCOUNT:
                if (r.ReturnCode == 1)
                {
                    GetRoleListInfo();
                }
                else
                {
                    // No such account: create it once, else wait and start over.
                    robotSt.status = m_bAccountCreated ? 13 : 10;
                }
                break;
            case E_OP_TYPE.GET_ROLE_INFO:
                {
                    List<RoleLoginData> roles = new List<RoleLoginData>();
                    object id;
                    if (r.ReturnCode == 0 && r.Parameters != null && r.Parameters.TryGetValue(0, out id) && id != null)
                    {
                        RoleLoginData role = new RoleLoginData();
                        role.RoleID = long.Parse(id.ToString());
                        role.Name = r.Parameters[1].ToString();
                        role.RoleType = int.Parse(r.Parameters[2].ToString());
                        role.Sex = int.Parse(r.Parameters[3].ToString());
                        role.Level = int.Parse(r.Parameters[4].ToString());
                        roles.Add(role);
                    }
                    Robot_PlayerManager.Instance.m_UserData[Account] = roles;
                    robotSt.status = 5;
                }
                break;
            case E_OP_TYPE.CREATE_ROLE:
                if (r.ReturnCode == (byte)CREATE_ROLE_STATE.CR_SUCCESS)
                {
                    GetRoleListInfo();
                }
                else
                {
                    // The name is taken: the robot stops, showing its status.
                    robotSt.status = 3;
                }
                break;
            case E_OP_TYPE.ENTER_GAME:
                if (r.ReturnCode == 0)
                {
                    m_GameCurStatus = RobotGameStatus.eInGame;
                    robotSt.status = 9;
                }
                break;
        }
    }

    /// <summary>
    /// The match group's update names the id that the robot's ready answers (below 8388608, as
    /// GlobalTools.UpdateMatchInfo reads it; a larger one is the group's leader).
    /// </summary>
    public void OnEvent(EventData eventData)
    {
        if (eventData.Code == Constants.EV_CLIENT_MATCHGROUPUPDATE)
        {
            Hashtable match = (Hashtable)eventData[Constants.OV_ACTPRIM_BROADCASTED_STATE];
            long id = (long)match[(byte)matchReplyProperties.LeaderID];
            if (id < 8388608L)
            {
                nReadyId = id;
            }
        }
    }

    public void DebugReturn(DebugLevel level, string debug)
    {
        UTools.__LogInfo(debug);
    }
    #endregion
}
