using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon.Lite;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum MPETypes
{
    NULL,
    CALL_LOGIN,
    LOGIN_OK,
    PLAYER_JOIN,
    PLAYER_LEAVE,
    ETNER_MAP,
    ARRIVED,
    CREATED_ROOM,
    JOINED_ROOM,
    SCENE_OK,
    ROOM_OK,
    S_INFO_UPDATE,
    ENTER_SCENE,
    ENTER_ROOM,
    MAP_INFO,
    ROOMLIST_CHANGED,
}
#endif

public class MultiplayManager
{
    /// <summary>
    /// 是否本服務端為房間主控
    /// </summary>
    public bool IsMaster;
    int mRoomID;
    string mRoomName;
    int mSceneID;
    SCENETYPE mSceneType;
    public int RoomCount = 0;
    List<MPRoomData> mRoomList;
    List<Player> mMembersInRoom;
    List<SinglePet> mPetsInRoom;
    public bool IsInRoom = false;
    public long RoomMasterID = -1;
    Queue<MPEventArgs> mEvents = new Queue<MPEventArgs>();

    public static bool mRoleListFresh = false;
    public static MultiplayManager mInstance = null;
    public MultiplayManager()
    {
        mRoomList = new List<MPRoomData>();
        mMembersInRoom = new List<Player>();
    }

    /// <summary>
    /// 重置房间状态
    /// </summary>
    public static void MutiManagerRecycle()
    {
        UTools.__LogInfo("=======================" + (mInstance == null ? " NULL " : " OK "));
        mInstance.RoomList.Clear();
        mInstance.MembersInRoom.Clear();
        mInstance.RoomMasterID = -1;
        mInstance.SceneType = SCENETYPE.SCENETYPE_MAIN;
        mInstance.IsMaster = false;
        mInstance.RoomID = -1;
        mInstance.mSceneID = -1;
    }

    ~MultiplayManager()
    {
    }

    #region Property
    public int RoomID
    {
        get { return mRoomID; }
        set { mRoomID = value; }
    }
    public string RoomName
    {
        get { return mRoomName; }
    }
    public int SceneID
    {
        get { return mSceneID; }
        set { mSceneID = value; }
    }
    public SCENETYPE SceneType
    {
        get { return mSceneType; }
        set { mSceneType = value; }
    }
    public List<MPRoomData> RoomList
    {
        get { return mRoomList; }
    }
    public List<Player> MembersInRoom
    {
        get { return mMembersInRoom; }
    }
    public List<SinglePet> PetsInRoom
    {
        get { return mPetsInRoom; }
    }
    #endregion
    #region Player

    #region Add Player
    /// <summary>
    /// Add a player to the current list
    /// </summary>
    /// <param name="player"></param>
    public void AddPlayer(Player player)
    {
        //如果之前有的话，要将之前的删除
        RemovePlayerByID(player.PlayerID);
        try
        {
            System.Threading.Monitor.Enter(mMembersInRoom);
            MembersInRoom.Add(player);
        }
        catch(Exception ex)
        {
            
        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }

        // PLAYER_JOIN is queued only after the member is in the list, so a handler run from
        // UpdateEvent can already find it with GetPlayerByID.
        object[] args = new object[] { player.PlayerID };
        MPEventArgs ev = new MPEventArgs();
        ev.Type = MPETypes.PLAYER_JOIN;
        ev.args = args;
        System.Threading.Monitor.Enter(mEvents);
        mEvents.Enqueue(ev);
        System.Threading.Monitor.Exit(mEvents);
    }
    #endregion

    public void LeavePlayer(int uID)
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPYTYPE_COMBAT || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPYTYPE_COMBAT_WAR ||CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPYTYPE_COMBAT_UNION)
        {
            // The name lookup must run before RemovePlayerByID below. Once removed, the leaving
            // member can no longer be found for the chat message.
            var player = GetPlayerByID(m_EventActID);
            if (player != null)
            {

                string message = Localization.instance.Get("PlayerLeaveRoom");
                Hashtable ht = new Hashtable{
                        {(byte)ParameterCode.MessageToWho, (byte)ChatPopupType.TEAM},
                        { (byte)ParameterCode.Content, string.Format(message, player.PlayerName)},
                };
                GlobalTools.Instance.ShowChatMessage(ht);
            }
        }
        
        RemovePlayerByID(uID);

        //发送离开
        MPEventArgs ev = new MPEventArgs();
        ev.Type = MPETypes.PLAYER_LEAVE;
        ev.args = new object[]{uID};
        System.Threading.Monitor.Enter(mEvents);
        mEvents.Enqueue(ev);
        System.Threading.Monitor.Exit(mEvents);
    }

    #region Remove
    /// <summary>
    /// Only the first entry with this ID is removed.
    /// </summary>
    private void RemovePlayerByID(int uID)
    {
        try
        {
            System.Threading.Monitor.Enter(mMembersInRoom);
            for (int i = 0; i < mMembersInRoom.Count; ++i)
            {
                if (mMembersInRoom[i].PlayerID == uID)
                {
                    MembersInRoom.RemoveAt(i);
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            
        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }
    }
    #endregion
    #region Get By Index
    /// <summary>
    /// 取得傳入索引值，在房间中的玩家
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Player GetPlayerByIndex(int index)
    {
        Player play = null;
        try
        {
            System.Threading.Monitor.Enter(mMembersInRoom);
            // Any index >= Count yields null. A negative index throws inside the try and also
            // yields null. With index = int.MaxValue, index + 1 wraps to int.MinValue, and the
            // indexer throws and is caught the same way.
            if (mMembersInRoom.Count < index + 1)
            {
                play = null;
            }
            else
            {
                play = mMembersInRoom[index];
            }
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }
        return play;
    }

    #endregion
    #region Get By UID
    /// <summary>
    /// 取得傳入UID玩家的資訊
    /// </summary>
    /// <param name="uID"></param>
    /// <returns></returns>
    public Player GetPlayerByID(int uID)
    {
        Player find = null;
        try
        {
            System.Threading.Monitor.Enter(mMembersInRoom);
            for (int i = 0; i < mMembersInRoom.Count; ++i)
            {
                if (mMembersInRoom[i].PlayerID == uID)
                {
                    find = mMembersInRoom[i];
                    break;
                }
            }
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }
        return find;
    }
    #endregion
    #region Get By Name
    /// <summary>
    /// 透過名稱取得玩家資訊
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Player GetPlayerByName(string name)
    {
        try
        {
            System.Threading.Monitor.Enter(MembersInRoom);
            foreach (Player p in MembersInRoom)
            {
                if (p.PlayerName == name)
                {
                    // Returning inside try still runs finally, so the lock is released. The first
                    // member with an exactly equal name wins.
                    return p;
                }
            }
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }
        return null;
    }
    #endregion
    /// <summary>
    /// 取得本地玩家的ActorID
    /// </summary>
    /// <returns></returns>
    public int GetHeroActorID()
    {
        // This returns 0 when no member is flagged as the local hero.
        int findID = 0;
        try
        {
            System.Threading.Monitor.Enter(MembersInRoom);
            foreach (Player p in MembersInRoom)
            {
                if (p.IsMasterPlayer == true)
                {
                    findID = p.PlayerID;
                    break;
                }
            }
        }
        catch
        {

        }
        finally
        {
            System.Threading.Monitor.Exit(mMembersInRoom);
        }
        return findID;
    }
    #endregion

    #region 单例
    /// <summary>
    /// Access creates the instance on first use.
    /// </summary>
    public static MultiplayManager Instance
    {
        get 
        {
            CreateInstance();
            return MultiplayManager.mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (MultiplayManager.mInstance == null)
        {
            MultiplayManager.mInstance = new MultiplayManager();
        }
    }
    #endregion

    public void ClearRoom()
    {
        System.Threading.Monitor.Enter(mMembersInRoom);
        mMembersInRoom.Clear();
        System.Threading.Monitor.Exit(mMembersInRoom);
    }

    private int m_EventActID = 0;

    private void ProcessEventData(EventData eventData)
    {
        if (eventData == null)
            return;

        switch (eventData.Code)
        {
            case (byte)EventCode.Join:
                // The actor number is recorded before the offline check, so LeavePlayer's chat
                // lookup sees the latest actor even when the join itself is ignored.
                m_EventActID = (int)eventData[ParameterCode.ActorNr];

                if (Game.Instance.m_GameMode == GameMode.Offline || !Game.Instance.Connected)
                    break;

                var hash = (Hashtable)eventData[ParameterCode.ActorProperties];
                if (hash == null)
                    break;

                var player = new Player(m_EventActID);
                // UniqueID, RoleType, UName, USex, USVIP, PeerageLevel and MasterUID are read
                // unconditionally. If one is missing or malformed, the exception reaches
                // BoardcastSyncEvent, which logs it, and the player is never added.
                var uid = long.Parse(hash[(byte)PlayerPropertyCode.UniqueID].ToString());
                player.myRoleData.RoleID = uid;
                // This flag marks the local hero's entry. GetHeroActorID finds the local actor
                // number by it.
                player.IsMasterPlayer = uid == Hero.MyHero.myRoleData.RoleID;
                player.RoleType = int.Parse(hash[(byte)PlayerPropertyCode.RoleType].ToString());
                player.PlayerName = hash[(byte)PlayerPropertyCode.UName].ToString();
                player.myRoleData.RoleName = player.PlayerName;
                player.myRoleData.RoleType = player.RoleType;
                player.myRoleData.Sex = int.Parse(hash[(byte)PlayerPropertyCode.USex].ToString());
                // A direct (int) cast only unboxes a boxed int. Any other numeric type throws
                // here, unlike the int.Parse(ToString()) reads above, which accept any number that
                // prints as an integer.
                player.myRoleData.mVIPLevel = (int)hash[(byte)PlayerPropertyCode.USVIP];
                player.myRoleData.mHeroPeerage.m_nLevel = (int)hash[(byte)PlayerPropertyCode.PeerageLevel];
                if (hash.ContainsKey((byte)PlayerPropertyCode.FightPower))
                    player.myRoleData.mFightPower = (int)hash[(byte)PlayerPropertyCode.FightPower];
                if (hash.ContainsKey((byte)PlayerPropertyCode.ArenaRanking))
                    player.myRoleData.m_nArenaRank = (int)hash[(byte)PlayerPropertyCode.ArenaRanking];
                if (hash.ContainsKey((byte)PlayerPropertyCode.Level))
                    player.myRoleData.Level = (int)hash[(byte)PlayerPropertyCode.Level];
                // If the outfit table is null, DressingModels and WeaponID keep their previous
                // values.
                var dressHash = (Hashtable)hash[(byte)PlayerPropertyCode.FashionDress];
                if (dressHash != null)
                {
                    player.myRoleData.DressingModels[(int)EquipPos.EP_CHEST] = int.Parse(dressHash[(byte)FashionDressPropertyCode.BodyModelID].ToString());
                    player.myRoleData.DressingModels[(int)EquipPos.EP_FASHION_PANTS] = int.Parse(dressHash[(byte)FashionDressPropertyCode.PantsModelID].ToString());
                    player.myRoleData.DressingModels[(int)EquipPos.EP_FASHION_BODY] = int.Parse(dressHash[(byte)FashionDressPropertyCode.FashionDressModelID].ToString());
                    player.myRoleData.DressingModels[(int)EquipPos.EP_SHOULDER] = int.Parse(dressHash[(byte)FashionDressPropertyCode.FashionWeaponModelID].ToString());
                    player.myRoleData.DressingModels[(int)EquipPos.EP_PANTS] = int.Parse(dressHash[(byte)FashionDressPropertyCode.HeadModelID].ToString());
                    player.myRoleData.WeaponID = int.Parse(dressHash[(byte)FashionDressPropertyCode.WeaponModelID].ToString());
                }
                if (hash.ContainsKey((byte)PlayerPropertyCode.WingId))
                    player.myRoleData.WingID = (int)hash[(byte)PlayerPropertyCode.WingId];
                var masterId = long.Parse(hash[(byte)PlayerPropertyCode.MasterUID].ToString());
                // The player whose UniqueID equals MasterUID is flagged as the room master.
                if (masterId == uid)
                    player.IsRoomMaster = true;
                player.myRoleData.HP = player.MaxHP;
                //传递角色公会信息
                if (hash.ContainsKey((byte)PlayerPropertyCode.GuildName))
                    player.guildName = (string)hash[(byte)PlayerPropertyCode.GuildName];
                //传递角色宠物信息
                if (hash.ContainsKey((byte)PlayerPropertyCode.PetName))
                {
                    string petName = (string)hash[(byte)PlayerPropertyCode.PetName];
                    if (!string.IsNullOrEmpty(petName))
                    {
                        // PetQuality must arrive boxed as a byte for this cast. The pet fields are
                        // read only when the pet name is non-empty.
                        byte petQuality = (byte)hash[(byte)PlayerPropertyCode.PetQuality];
                        int petLevel = (int)hash[(byte)PlayerPropertyCode.PetLevel];
                        int petConfigId = (int)hash[(byte)PlayerPropertyCode.PetConfigID];
                        
                        player.PetConfigId = petConfigId;
                        player.PetName = petName;
                        player.PetClass = petQuality;
                    }
                }
                AddPlayer(player);
                break;
            case (byte)EventCode.Leave:
            // Leave and ReoderCopy are handled alike, both removing the actor from the member
            // list.
            case (byte)EventCode.ReoderCopy:
                m_EventActID = (int)eventData[ParameterCode.ActorNr];
                LeavePlayer(m_EventActID);
                break;
            case (byte)EventCode.StartGame:
                AddNewEvent(MPETypes.ETNER_MAP, null);
                break;
            default:
                break;
        }
    }

    public delegate void OnEventHandler(MPEventArgs args);
    public delegate void OnSyncEventHandler(EventData eventData);

    public event OnEventHandler onMPEvent;
    public event OnSyncEventHandler onSyncEvent;

    public void BoardcastSyncEvent(EventData eventData)
    {
        try
        {
            // If ProcessEventData throws, onSyncEvent is skipped for this event. A throw from
            // either one is logged with every parameter, nested hashtables flattened.
            ProcessEventData(eventData);

            if (onSyncEvent != null)
            {
                onSyncEvent(eventData);
            }
        }
        catch (Exception ex)
        {
            string strParam = string.Empty;
            foreach (KeyValuePair<byte, object> keyPair in eventData.Parameters)
            {
                if (keyPair.Value is Hashtable)
                {
                    Hashtable ht = (Hashtable)keyPair.Value;
                    string strHashKeyVal = "《Hash ";
                    foreach (DictionaryEntry kp in ht)
                    {
                        strHashKeyVal += string.Format("key={0}, val={1};", kp.Key, kp.Value);
                    }
                    strHashKeyVal += "》;";
                    strParam += string.Format("Key={0},Value={1};", keyPair.Key, strHashKeyVal);
                }
                else
                {
                    strParam += string.Format("Key={0},Value={1};", keyPair.Key, keyPair.Value);
                }
            }
            string szMessage = string.Format("2 netcon={0} {1} {2}", eventData.Code, ex.Message, strParam);
            UTools.__LogError(szMessage);
            GlobalTools.Instance.ClientMessageCommit(szMessage);
        }
        finally
        {
            
        }
    }

    public void AddRoomItem(ArrayList list)
    {
        // Every element must be a string, or the foreach cast throws. A parse failure also
        // propagates, since nothing here catches it.
        foreach (string str in list)
        {

            UTools.__LogInfo("IN = " + str);
            // Fields are split by comma as 0 = RoomID, 2 = RoomName, 3 = SceneID, 4 = HardLevel.
            // For "5,x,Arena,12,2" that gives RoomID 5, SceneID 12 and HardLevel 2.
            string[] content = str.Split(',');
            // A room ID already listed is skipped, not updated, so a changed name or level for a
            // known room is ignored.
            if (IsExistRoom(int.Parse(content[0])))
                continue;

            MPRoomData item = new MPRoomData();

            item.RoomID = int.Parse(content[0]);
            item.RoomName = content[2];
            item.HardLevel = int.Parse(content[4]);
            item.SceneID = int.Parse(content[3]);
            System.Threading.Monitor.Enter(mRoomList);
            mRoomList.Add(item);
            System.Threading.Monitor.Exit(mRoomList);
        }
        //发送新的房间信息
        AddNewEvent(MPETypes.ROOMLIST_CHANGED);
    }

    public bool IsExistRoom(int RoomID)
    {
        bool result = false;
        try
        {
            System.Threading.Monitor.Enter(mRoomList);
            foreach (MPRoomData item in mRoomList)
            {
                if (item.RoomID != RoomID)
                    continue;
                result = true;
                break;
            }
        }
        catch (Exception ex)
        {
            UTools.__LogWarning(ex.Message);
        }
        finally
        {
            System.Threading.Monitor.Exit(mRoomList);
        }
        return result;
    }

    public void SetRoomInfo(int RoomID, string RoomName, int SceneID, SCENETYPE type)
    {
        mRoomID = RoomID;
        mRoomName = RoomName;
        mSceneID = SceneID;
        mSceneType = type;

        // This also sets the current copy ID, so the copy manager follows the room's scene.
        CopyManager.MyCopyManager.m_nCurrentCopyID = SceneID;
    }

    public void Init()
    {
        // Only the members and the room list are cleared; queued events stay.
        mMembersInRoom.Clear();
        mRoomList.Clear();
    }

    public void StartGame()
    {
        // ReceiverGroup.Others excludes the sender. The client that starts the match never gets
        // this event back, so it never queues ETNER_MAP through ProcessEventData.
        RaiseEventData raiseEventCmd = new RaiseEventData((byte)EventCode.StartGame, ReceiverGroup.Others);
        EventDataQueue.Instance.EnRaiseData(raiseEventCmd);
    }

    public void AddNewEvent(MPETypes nTypes, object[] arg = null)
    {
        MPEventArgs oE = new MPEventArgs();
        oE.Type = nTypes;
        oE.args = arg;
        System.Threading.Monitor.Enter(mEvents);
        mEvents.Enqueue(oE);
        System.Threading.Monitor.Exit(mEvents);
    }

    public void ClearEvent()
    {
        System.Threading.Monitor.Enter(mEvents);
        mEvents.Clear();
        System.Threading.Monitor.Exit(mEvents);
    }

    /// <summary>
    /// At most one event is dequeued per call, so a burst of five events needs five calls to drain.
    /// Handlers run outside the lock and may enqueue further events.
    /// </summary>
    public void UpdateEvent()
    {
        int iCount = 0;
        System.Threading.Monitor.Enter(mEvents);
        iCount = mEvents.Count;
        System.Threading.Monitor.Exit(mEvents);
        if (iCount > 0)
        {
            System.Threading.Monitor.Enter(mEvents);
            MPEventArgs oE = mEvents.Dequeue();
            System.Threading.Monitor.Exit(mEvents);

            try
            {
                if (onMPEvent != null)
                {
                    onMPEvent(oE);
                }
            }
            catch (Exception ex)
            {
                string paras = "[";
                if (oE.args != null)
                {
                    for (int kk1 = 0; kk1 < oE.args.Length; kk1++)
                    {
                        paras += string.Format("{0};", oE.args[kk1]);
                    }
                }
                paras += "];";
                string szMessage = string.Format("M UpdateEvent {0} {1} {2}", oE.Type, paras, ex.Message);
                UTools.__LogError("2 onMPEvent value=" + paras + ",type=" + oE.Type.ToString());
                GlobalTools.Instance.ClientMessageCommit(szMessage);
            }
        }
    }
}
