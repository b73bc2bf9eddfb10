/*
 * Spawns and tracks the role objects of a scene: the local hero offline and, online, the master
 * and the other players. Start prepares the UI and empties the shared shadow-player dictionary.
 * Update's first pass creates the offline hero or queues a master Player, and each multiplayer
 * frame after that dequeues one Player and builds its role through InstantiateRole. Join and leave
 * events from MultiplayManager add or remove roles, and raw sync events are passed on to Game. The
 * static dictionary keyed by player id is shared by all these paths and stops a player from being
 * spawned twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

public class usePhoton : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened component.
    /// </summary>
    public static usePhoton Instance = null;

    /// <summary>
    /// Five prefab transforms, indexed by (role type - 1) * 2 + sex and filled once by
    /// InitCharacterTransform.
    /// </summary>
    public static Transform[] PlayerModels;
    /// <summary>
    /// Static, so entries outlive a scene unless ClearPlayerRole or RemoveLeaveRole removes them;
    /// InstantiateRole skips any id already present.
    /// </summary>
    public static Dictionary<int, ShadowPlayer> m_ShadowPlayerDict = new Dictionary<int, ShadowPlayer>();

    public RegionManager m_MonsterManager;
    /// <summary>
    /// Spawn points for the master role, matched by copy id; the loop in InstantiateRole does not
    /// break, so the last match wins.
    /// </summary>
    public BornTransform[] m_BornPoint;

    /// <summary>
    /// Holds the spawned instance in CreateLocalPlayer but the prefab itself in InstantiateRole.
    /// </summary>
    private Transform m_TransHandle;
    private int m_EventActID;
    /// <summary>
    /// Reset to 0 on the first frame and set by CreateMasterRoleComment to the master's network id.
    /// </summary>
    public static int m_nMasterPlayerID = 0;
    private CharacterMovementMotor m_MainMotor;
    private ShadowPlayer m_PlayerBuf;
    public Camera m_UICamera;
    public int RoleType = 1;
    public int Sex = 0;
    /// <summary>
    /// Per instance, so the spawn block in Update runs once for each scene load.
    /// </summary>
    private bool bFirstInitOk = true;
    private static bool m_FirstEnter = true;

    public string RoomName
    {
        get { return MultiplayManager.Instance.RoomID.ToString(); }
    }
    /// <summary>
    /// Spawn position that replaces every other choice when the current copy's group id is 302.
    /// </summary>
    public Vector3 Treasureboxpos = Vector3.zero;

	private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Loads "Character/zj" + i + "001" for i = 1 to 5 into slots 0 to 4; for example i = 3 fills
    /// slot 2. It runs only while the array is null, so later calls reuse the loaded prefabs.
    /// </summary>
    public static void InitCharacterTransform()
    {
        if (PlayerModels == null)
        {
            PlayerModels = new Transform[5];
            for (int i = 1; i <= 5; ++i)
            {
                GameObject go = Resources.Load("Character/zj" + i.ToString() + "001") as GameObject;
                PlayerModels[i - 1] = go.GetComponent<Transform>();
            }
        }
    }

    void Start()
    {
        // Clears any pending invite and fires the connect-fail callback before the scene is set
        // up.
        CopyManager.MyCopyManager.InvitePlayerReply(false, null); 

        if (CopyManager.MyCopyManager.onNetConnectFail != null)
            CopyManager.MyCopyManager.onNetConnectFail();

        InitCharacterTransform();

        // On the first entry the loaders run in order: language, then the prefab list, then the UI
        // that depends on them. Later entries only switch the UI back on.
        if (ResourceLoadingManager.s_Status == ResourceLoadingManager.STATUS.NONE)//第一次进入场景
        {
            Localization.instance.Init();					//语言加载 需要配置表
			PrefabManager.Init();							//加载预设列表，不加载具体prefab
			UIManager.Instance.LoadAllUI();					//加载UI装备具体的prebf
            GameConfig.Instance.Start();
            UIManager.Instance.Enable = true;                //UI模块
            CommonUIManager.Instance.HideAll(false);
            CommonUIManager.Instance.MainFrameEnable = true; //主界面
            UICamera cam = UICamera.FindCameraForLayer(10);   //UI相机
            cam.GetComponent<UnityEngine.Camera>().clearFlags = CameraClearFlags.Depth | CameraClearFlags.Skybox | CameraClearFlags.Color;
            CommonUIManager.Instance.SwitchStatus = false;
        }
        else
        {
            UIManager.Instance.Enable = true;
            CommonUIManager.Instance.MainFrameEnable = true;
            UICamera cam = UICamera.FindCameraForLayer(10);
            cam.GetComponent<UnityEngine.Camera>().clearFlags = CameraClearFlags.Depth | CameraClearFlags.Skybox | CameraClearFlags.Color;
            CommonUIManager.Instance.SwitchStatus = false;
        }

        m_MainMotor = null;
        // Keeps the game updating when the window loses focus, so the network traffic goes on.
        Application.runInBackground = true;
        // The dictionary is static, so ids left from a previous scene would otherwise make
        // InstantiateRole skip those players.
        ClearPlayerRole();
        EventDataQueue.Instance.ClearEventData();
        m_PlayerBuf = new ShadowPlayer();
        SavePlayerData();
    }

    void Update()
    {
        // These data requests go out on the first frame where online mode and a connection both
        // hold. The global flag is then cleared, so they are not repeated.
        if (Game.Instance.bFirstInitOk && Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            UTools.__LogInfo(" FirstInit Get Info ");
            Game.Instance.GetEquipments();
            NetLogic.Instance.GetLoginInfo();
            Game.Instance.GetActiveInfo();
            Game.Instance.GetActiveCount();
            Game.Instance.GetActivePetInfo();
            NetLogic.Instance.BranchMissionInfo();
            NetLogic.Instance.PetOperate_GetShouhu();
            Game.Instance.bFirstInitOk = false;
            ActivityManager.MyActivityManager.ApplyActivitiesInfo();
        }

        if (m_FirstEnter)
        {
            m_FirstEnter = false;
        }

        if (bFirstInitOk)
        {
            bFirstInitOk = false;
            // Empties the controller list before any role is made in this scene.
            PlayerController.m_AllPlayers.Clear();

            // The guider uses the role and sex stored in Game. Freedom and default modes use role
            // type 2, sex 0, which is index (2-1)*2+0 = 2. Online mode creates nothing here, and
            // its master comes through the queue instead.
            if (Game.Instance.IsGuider)
                CreateLocalPlayer(Game.Instance.GuiderRoleType, Game.Instance.GuiderSex);
            else if (Game.Instance.m_GameMode == GameMode.MODE_FREEDOM || Game.Instance.m_GameMode == GameMode.MODE_DEFAULT)
            { CreateLocalPlayer(2, 0); }
            // The role's data is in (the login's, or the local player's): the frames not shown yet load now.
            CommonUIManager.Instance.LoadUI();

            m_nMasterPlayerID = 0;

            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = Time.time;

            if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
            {
                int nCopyType = CopyManager.MyCopyManager.m_nCurrentCopyType;
                if (nCopyType != 0)
                {
                    CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = Time.time;
                }
                // A Player for the local id, marked as master, is queued. The dequeue step below
                // picks it up and InstantiateRole sends it to CreateMasterRoleComment.
                Player player_tmp = new Player(Hero.MyHero.m_nLocalPid);
                player_tmp.IsMasterPlayer = true;
                PlayerDataQueue.Instance.EnPlayerData(player_tmp);

                // Room members are fetched only for the listed copy types; type 8 also asks for
                // the player's current damage.
                if (nCopyType == 0 || nCopyType == 3 || nCopyType == 6 || nCopyType == 8 || nCopyType == 10 || nCopyType == 11 || nCopyType == 14)
                { Game.Instance.GetRoomMemberInfo(); }
                if (nCopyType == 8)
                {
                    NetLogic.Instance.GetCurSelfDamage();
                }
            }
        }

        // Offline modes, or lost connections, stop here, so the queue is read only while online in
        // multiplayer.
        if (!((Game.Instance.IsMultiPlayer()) && (Game.Instance.Connected)))
        {
            return;
        }
        Player p;
        // Only one Player is taken per frame, so several joins are spread over several frames.
        PlayerDataQueue.Instance.DePlayerData(out p);
        if (p != null)
        {
            InstantiateRole(p);
        }
    }

    /// <summary>
    /// Gives the guider a fixed outfit: slots 0 to 6 and the wing, each taken from the tables below
    /// at RoleType - 1. For example, RoleType 2 takes index 1, so slot 0 gets 160213. Only slot 0's
    /// item feeds the attribute callbacks. The old weapon is unhooked first, and the new one is
    /// removed and then added, so it is subscribed exactly once.
    /// </summary>
    private void AddGuiderEquip()
    {
        //给玩家身上加东西
        if (Hero.MyHero.myRoleData.Equipments[0] != null)
        {
            Hero.MyHero.AttrData.onBaseAttrCallback -= Hero.MyHero.myRoleData.Equipments[0].GetBaseAttrData;
            Hero.MyHero.AttrData.onAttrCallback -= Hero.MyHero.myRoleData.Equipments[0].GetAttrData;
        }
        Hero.MyHero.myRoleData.Equipments[0] = null;
        Hero.MyHero.myRoleData.Equipments[0] = InvGameItem.createNewItem(GuiderWeaponId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.Equipments[1] = null;
        Hero.MyHero.myRoleData.Equipments[1] = InvGameItem.createNewItem(GuiderHeadId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.Equipments[2] = null;
        Hero.MyHero.myRoleData.Equipments[2] = InvGameItem.createNewItem(BodyId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.Equipments[3] = null;
        Hero.MyHero.myRoleData.Equipments[3] = InvGameItem.createNewItem(HandId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.Equipments[4] = null;
        Hero.MyHero.myRoleData.Equipments[4] = InvGameItem.createNewItem(BeltId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.Equipments[5] = null;
		Hero.MyHero.myRoleData.Equipments[5] = InvGameItem.createNewItem(footId[Hero.MyHero.RoleType - 1], 1, 0);
		Hero.MyHero.myRoleData.Equipments[6] = null;
        Hero.MyHero.myRoleData.Equipments[6] = InvGameItem.createNewItem(shoulderId[Hero.MyHero.RoleType - 1], 1, 0);
        Hero.MyHero.myRoleData.WingID = wingID[Hero.MyHero.RoleType - 1];

        Hero.MyHero.AttrData.onBaseAttrCallback -= Hero.MyHero.myRoleData.Equipments[0].GetBaseAttrData;
        Hero.MyHero.AttrData.onAttrCallback -= Hero.MyHero.myRoleData.Equipments[0].GetAttrData;
        Hero.MyHero.AttrData.onBaseAttrCallback += Hero.MyHero.myRoleData.Equipments[0].GetBaseAttrData;
        Hero.MyHero.AttrData.onAttrCallback += Hero.MyHero.myRoleData.Equipments[0].GetAttrData;

        Hero.MyHero.UpdateAttrData();
        Hero.MyHero.RefreshPlayerEquipment();
    }

    /// <summary>
    /// Three entries per table, so RoleType must be 1 to 3 here.
    /// </summary>
    private int[] GuiderWeaponId = new int[] { 160113, 160213, 160313 };
    private int[] GuiderHeadId = new int[] { 712001, 722001, 742001 };
    private int[] BodyId = new int[] { 713001, 723001, 743001 };
    private int[] HandId = new int[] { 714001, 724001, 744001 };
    private int[] BeltId = new int[] { 715001, 725001, 745001 };
    private int[] footId = new int[] { 716001, 726001, 746001 };   
    private int[] shoulderId = new int[] { 717001, 727001, 747001 };
    
    private int[] wingID = new int[] { 370412, 371412, 372412 };

    /// <summary>
    /// Builds the offline hero at this component's position. It returns while a scene is loading or
    /// when the index is out of range; for example, role 3 with sex 1 gives index 5, which fails
    /// against five models.
    /// </summary>
    private void CreateLocalPlayer(int nRoleType, int nSex)
    {
        if (GameSceneManager.s_LoadScene) return;
        UTools.__LogInfo("CreateLocalPlayer");
        int index = (nRoleType - 1) * 2 + nSex;
        if (index + 1 > PlayerModels.Length) return;

        m_TransHandle = (Transform)Instantiate(PlayerModels[index], transform.position, transform.rotation);
        EanbleSpecialComponet(m_TransHandle, true);
        RoleData roletmp = m_TransHandle.gameObject.GetComponent<RoleData>();
        roletmp.RoleType = nRoleType;
        roletmp.IsMaster = true;
        roletmp.DataRaw.Sex = nSex;
        roletmp.DataRaw.RoleType = nRoleType;

        Hero.MyHero.heroObj = m_TransHandle.gameObject;

        PlayerController controller = m_TransHandle.gameObject.GetComponent<PlayerController>();
        // Marks the role as the master and gives it a PlayerInput tied to its controller.
        controller.m_bIsMaster = true;    
        PlayerInput input = m_TransHandle.gameObject.AddComponent(typeof(PlayerInput)) as PlayerInput;
        input.m_PlayerCtrl = controller;
        //改变Hero.cs
        Hero.MyHero.m_Controller = controller;
        Hero.MyHero.HeroInit();
        Hero.MyHero.OnHeroObjAttach();
        input.m_UICamera = m_UICamera;
        CharacterMovementMotor mainMotor = m_TransHandle.GetComponent<CharacterMovementMotor>();
        mainMotor.m_bHero = true;
        CameraController sCameraCtrl = Camera.main.gameObject.GetComponent<CameraController>();
        if (sCameraCtrl)
        {
            sCameraCtrl.m_Camera_type = CameraCtrlType.Camera_Follow;   //改变相机类型
            sCameraCtrl.m_ObjectFollow = m_TransHandle.gameObject;
        }

        // The offline hero is registered under id 0, not a network player id.
        RoleTransformDict.Instance.AddRoleTransform(0, m_TransHandle, true);

        Hero.MyHero.heroObj = m_TransHandle.gameObject;
        Health hl = m_TransHandle.gameObject.GetComponent<Health>();
        hl.MonsterLevel = Hero.MyHero.Level;

        // Test login data fills the role data before the controller copies it, and the attributes
        // and skills are then built from the role type.
        Hero.MyHero.TestLoginData();
        controller.ResetRoledataW(Hero.MyHero.myRoleData);
        Hero.MyHero.AttrData.InitHeroAttrData(nRoleType);
        Hero.MyHero.UpdateAttrData();
        Hero.MyHero.UpdateSkillData(false);
        if (Game.Instance.IsGuider)
        {
            Hero.MyHero.myRoleData.RoleName = Game.Instance.GuiderName;
            // The guider's level and equipment are set after the base attributes, and
            // AddGuiderEquip recomputes them.
            Hero.MyHero.Level = 45;
            AddGuiderEquip();   //指导角色的装备
        }
        else if (Hero.MyHero.myRoleData.IsMissionEmpty())
        {
            // A role with no mission accepts its current one.
            MissionLogic_Agent.instance.MissionAccept(Hero.MyHero.myRoleData.getCurrMission());
        }

        Hero.MyHero.InitRoleData();

        Hero.MyHero.InitHeroSkill();
        // The controller is attached and attributes reset only when InitAttrData reports success.
        if (Hero.MyHero.InitAttrData())
        {
            Hero.MyHero.SetPlayerController(controller);
            Hero.MyHero.ResetHeroAttrData();
        }
        
        Hero.MyHero.heroObj = m_TransHandle.gameObject;
    }

    void OnEnable()
    {
        // These subscriptions are paired with the removals in OnDisable, so a re-enabled component
        // is hooked once.
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        MultiplayManager.Instance.onSyncEvent += ProcessEventData;
    }

    void OnDisable()
    {
        // Clears the event queue, the roles, the transform dictionary, the object pool and the
        // simulated players before unhooking.
        EventDataQueue.Instance.ClearEventData();
        ClearPlayerRole();
        RoleTransformDict.Instance.ClearDict();
        ObjectPool.poolHandle.ClearAllObject();
        PlayerSimulate.Instance().Clear();
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        MultiplayManager.Instance.onSyncEvent -= ProcessEventData;
    }

    #region Event Callbacks
    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.PLAYER_JOIN:
                {
                    if (args.args != null)
                    {
                        // The first argument is the player id. InstantiateRole returns if the
                        // lookup gives null, but AddPlayer still receives the result.
                        int pid = (int)args.args[0];
                        Player tmpPl = MultiplayManager.Instance.GetPlayerByID(pid);
                        InstantiateRole(tmpPl);
                        PlayerSimulate.Instance().AddPlayer(tmpPl);
                    }
                    break;
                }
            case MPETypes.PLAYER_LEAVE:
                {
                    if (args.args != null)
                    {
                        int pid = (int)args.args[0];
                        // Drops the player from both dictionaries and the simulation. The pet,
                        // found by a net id derived from the player id, is destroyed only when a
                        // monster manager is set.
                        RoleTransformDict.Instance.RemoveLeaveRole(pid);
                        RemoveLeaveRole(pid);
                        PlayerSimulate.Instance().RemovePlayer(pid);
                        if (m_MonsterManager != null)
                        {
                            short petnetid = GlobalTools.Instance.GetPetNetIDFromPlayer(pid);
                            m_MonsterManager.DestroyPet(petnetid);
                        }
                    }
                    break;
                }
            case MPETypes.DISCONNECT:
            case MPETypes.NETWORKERROR:
                {
                    UTools.__LogWarning("MPETypes.DISCONNECT");
                    // Both kinds of connection loss hide the wait indicator, and only online mode
                    // shows the return-to-login box, which uses the same handler for both buttons.
                    GlobalTools.Instance.onShaLou(false);
                    if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                        MessageBox.Show("tip", "returnlogin", null, null, OnReturnLogin, OnReturnLogin, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Hides all UI, returns to login and closes every platform connection.
    /// </summary>
    private void OnReturnLogin(object[] args)
    {
        CommonUIManager.Instance.HideAll(true);
        Game.Instance.GoLogin(false);

        PlatAccountPeer.Instance.DisconnectAll();
    }

    private void ProcessEventData(EventData eventData)
    {
        // Wraps the raw Photon event in a one-element array for Game's event system.
        object[] eventArgs = new object[] { eventData };
        Game.Instance.AddNewEvent(GameETypes.AllPhotonEvent, eventArgs);
    }
    #endregion

    /// <summary>
    /// Switches every child Light and each object in the controller's m_unActives list. A
    /// PlayerController must exist in the children, since pc is used without a check.
    /// </summary>
    private void EanbleSpecialComponet(Transform t, bool enable)
    {
        if (null == t)
            return;
        #region 设置该角色的光效
        Light[] rolelights = t.GetComponentsInChildren<Light>();
        if (rolelights != null)
        {
            foreach (Light light in rolelights)
            {
                light.enabled = enable;
            }
        }
        #endregion
        #region 设置该角色的非消散光效
        PlayerController pc = t.gameObject.GetComponentInChildren<PlayerController>();
        GameObject[] unActivesGo = pc.m_unActives;
        if (unActivesGo != null)
        {
            foreach (GameObject unAc in unActivesGo)
            {
                unAc.SetActive(enable);
            }
        }
        #endregion
    }

    /// <summary>
    /// Spawns a network player's role. It returns early while a scene loads, on a null player, on
    /// an id already spawned, for a non-master when the copy type is 0, for role type 0, or when
    /// the model index is out of range.
    /// </summary>
    private void InstantiateRole(Player tp)
    {
        if (GameSceneManager.s_LoadScene) return;
        if (tp == null) return;

        int plid = tp.PlayerID;
        if (m_ShadowPlayerDict.ContainsKey(plid)) { UTools.__LogInfo(" m_ShadowPlayerDict = " + plid); return; }

        bool bMaster = tp.IsMasterPlayer;
        if (!bMaster && CopyManager.MyCopyManager.m_nCurrentCopyType == 0)
            return;
        int nRoleType = tp.RoleType;
        if (nRoleType == 0)
        {
            return;
        }
        int index = (nRoleType - 1) * 2 + tp.myRoleData.Sex;
        if (index + 1 > PlayerModels.Length) return;
        UTools.__LogInfo("InstantiateRole index " + index + " iPlID " + plid + " bMaster " + bMaster + "nRoleType" + nRoleType);
        
        m_TransHandle = PlayerModels[index];
        ShadowPlayer plsdw;
        plsdw = new ShadowPlayer();
        Vector3 trans_pos = transform.position;
        Quaternion trans_qua = transform.rotation;
        if (!bMaster)
        {
            if (tp.Position != null)
            {  //修改读取的玩家位置信息
                // Position holds x and z, and y is set to 0; for example {12, -4} gives (12, 0,
                // -4). A zero result leaves this component's position in use.
                Vector3 pos_tmp = new Vector3(tp.Position[0], 0, tp.Position[1]);
                if (pos_tmp != Vector3.zero)
                    trans_pos = pos_tmp;
            }
        }
        else
        {//测试需求修改位置 考虑其他pk方式
            // The master uses a born point only when one matches the current copy id.
            if (m_BornPoint != null && CopyManager.MyCopyManager.m_nCurrentCopyID != 0)
            {
                foreach (BornTransform btran in m_BornPoint)
                {
                    if (CopyManager.MyCopyManager.m_nCurrentCopyID == btran.m_nCopyID)
                    {
                        trans_pos = btran.m_Transform.position;
                        trans_qua = btran.m_Transform.rotation;
                    }
                }
            }
        }
        //暂时没办法 协议更改  好像是策划的需求
        if (CopyManager.MyCopyManager.GetCopyGroupID(CopyManager.MyCopyManager.m_nCurrentCopyID) == 302)
        {
            trans_pos = Treasureboxpos;
        }
        // Copies the prefab chosen above at the chosen position and rotation.
        Transform transbuf = (Transform)GameObject.Instantiate(m_TransHandle, trans_pos, trans_qua);
        RoleData roletmp = transbuf.GetComponent<RoleData>();
        roletmp.IsMaster = bMaster;
        roletmp.RoleType = nRoleType;
        roletmp.nPlayerId = plid;
        EanbleSpecialComponet(transbuf, true);
        if (!bMaster)
        {
            CreateOtherPlayerComment(transbuf, ref plsdw);
            // m_controller comes from CreateOtherPlayerComment, so the prefab needs a
            // PlayerController.
            plsdw.m_controller.UpdateNoMasterRoleData(tp.myRoleData);
            if (plsdw.m_controller != null && RegionManager.Instance != null)
            {
                short petnetid = GlobalTools.Instance.GetPetNetIDFromPlayer(plid);
                Vector3 pet_target = plsdw.m_controller.PetAppearPos().position;
                // The other player's pet is made at the controller's pet point, only while a
                // RegionManager exists.
                RegionManager.Instance.CreateOtherPet(plsdw.m_controller, tp.PetConfigId, petnetid, pet_target, tp.PetName, tp.PetClass, 100);
            }
        }
        else
        {
            CreateMasterRoleComment(transbuf, plid, ref plsdw);
        }
        // The animation component is looked for on the root first, then in the children.
        PlayerAnimation pAni = transbuf.GetComponent<PlayerAnimation>();
        if (pAni)
        {
            plsdw.m_plAni = pAni;
        }
        else
        {
            pAni = transbuf.GetComponentInChildren<PlayerAnimation>();
            if (pAni)
            {
                plsdw.m_plAni = pAni;
            }
        }
        // Only other players take their outfit from the network data here.
        if (!bMaster)
        {
            PlayerDress pDr = transbuf.GetComponent<PlayerDress>();
            if (pDr)
                pDr.UpdateModels(tp.myRoleData.DressingModels, tp.myRoleData.WeaponID, tp.myRoleData.WingModelID);
        }
        plsdw.m_health = transbuf.GetComponent<Health>();
        // Added only after the role is built; the earlier ContainsKey check keeps Add from seeing
        // a duplicate id.
        m_ShadowPlayerDict.Add(plid, plsdw);
        RoleTransformDict.Instance.AddRoleTransform(plid, transbuf, bMaster);
    }

    /// <summary>
    /// Makes the spawned role the local hero. It makes sure a movement motor exists, attaches
    /// input, points the camera at the role and hands the controller to Hero. The role data is set
    /// and the callbacks hooked only on Hero's first init, then the data requests follow. It always
    /// returns true.
    /// </summary>
    public bool CreateMasterRoleComment(Transform trans_tmp, int iPlID, ref ShadowPlayer spl)
    {
        m_nMasterPlayerID = iPlID;
        m_MainMotor = trans_tmp.GetComponent<CharacterMovementMotor>();
        if (m_MainMotor == null)
            m_MainMotor = trans_tmp.gameObject.AddComponent<CharacterMovementMotor>();
        m_MainMotor.m_bHero = true;
        PlayerController pc = trans_tmp.GetComponent<PlayerController>();
        PlayerInput input = trans_tmp.gameObject.AddComponent(typeof(PlayerInput)) as PlayerInput;
        input.m_PlayerCtrl = pc;
        input.m_UICamera = m_UICamera;
        
        CameraController sCameraCtrl = CameraController.s_CamController;
        if (sCameraCtrl)
        {
            sCameraCtrl.m_Camera_type = CameraCtrlType.Camera_Follow;   //改变相机类型
            sCameraCtrl.m_ObjectFollow = trans_tmp.gameObject;
        }

        spl.m_controller = pc;
        Hero.MyHero.heroObj = trans_tmp.gameObject;
        Hero.MyHero.OnHeroObjAttach();
        
        Hero.MyHero.SetPlayerController(pc);
        // The new controller takes the hero's attacks and skills, as the offline spawn's UpdateSkillData gives them.
        Hero.MyHero.UpdateHeroSkill();
        if (Hero.MyHero.m_bFirstInit)
        {
            Hero.MyHero.InitNetRoleDataRW();
            Hero.MyHero.InitRoleData();
            // Each handler is removed before it is added, so running this block again never
            // subscribes it twice.
            Hero.MyHero.AttrData.onAttrCallback -= SkillManager.MySkill.GetAttrData;
            Hero.MyHero.AttrData.onAttrCallback += SkillManager.MySkill.GetAttrData;
			Hero.MyHero.AttrData.onAttrCallback -= WingManager.MyWingManager.GetAttrData;
			Hero.MyHero.AttrData.onAttrCallback += WingManager.MyWingManager.GetAttrData;
			Hero.MyHero.AttrData.onAttrCallback -= GuildSkillManager.MyGuildSkillManager.GetGuildPersonalAttrData;
			Hero.MyHero.AttrData.onAttrCallback += GuildSkillManager.MyGuildSkillManager.GetGuildPersonalAttrData;
			// The fashion sets of the role's class, their pieces hooked to the new attributes.
			FashionManager.MyFashionManager.m_CurrentSet.Clear();
			FashionManager.MyFashionManager.InitSet();
		}

        spl.m_controller.ResetRoledataW(Hero.MyHero.myRoleData);
        if (Hero.MyHero.myRoleData.m_Pets != null)
        {
            // The controller is new for each spawn, so each pet's master is pointed at it.
            foreach (SinglePet pet in Hero.MyHero.myRoleData.m_Pets)
            {
                if (pet != null)
                    pet.m_Master = pc;
            }
        }

        PetManager.MyPetManager.m_PetNetUID = GlobalTools.Instance.GetPetNetIDFromPlayer(iPlID);

        Hero.MyHero.UpdateAttrData();

        // A sidekick is requested only outside the city.
        if (!Hero.MyHero.InCity)//不在城里
            Hero.MyHero.m_Controller.ApplyCreateSidekick();
        
        // Later spawns call the pet out after 4 seconds, while the first spawn only clears the
        // first-init flag.
        if (!Hero.MyHero.m_bFirstInit)
        {
            Hero.MyHero.m_Controller.Invoke("CallPetOut", 4.0f);
        }
        else
        {
            Hero.MyHero.m_bFirstInit = false;
        }
        Game.Instance.GetCopyInfo(false);
        Game.Instance.GetHeroCopyInfo();
        CopyManager.MyCopyManager.ApplyRandomCopyInfo();

        // Mission info is requested once, while bOnload is still false.
        if (!Game.Instance.bOnload)
        {
            Game.Instance.bOnload = true;
            Game.Instance.GetMissionInfo();
        }
        // Load gets true only on the first login, then the flag is cleared.
        if (Game.Instance.bFirstLogin)
        {
            Game.Instance.Load(true);
            Game.Instance.bFirstLogin = false;
        }
        else
        {
            Game.Instance.Load(false);
        }
        GameTipManager.instance.Init();
        return true;
    }

    /// <summary>
    /// Prepares another player's role: it enables the CharacterController, marks the motor as not
    /// the hero and stores the motor and controller. It always returns true.
    /// </summary>
    public bool CreateOtherPlayerComment(Transform trans_tmp, ref ShadowPlayer spl)
    {
        CharacterController cha_tmp = trans_tmp.gameObject.GetComponent<CharacterController>();
        if (cha_tmp != null)
        {
            cha_tmp.enabled = true;
        }
        CharacterMovementMotor rolemove = trans_tmp.GetComponent<CharacterMovementMotor>();
        if (rolemove)
        {
            spl.m_rolemove = rolemove;
            spl.m_rolemove.m_bHero = false;
        }
        PlayerController playercontroller = trans_tmp.GetComponent<PlayerController>();
        if (playercontroller)
        {
            spl.m_controller = playercontroller;
        }
        return true;
    }

    /// <summary>
    /// Drops only the dictionary entry, and missing ids are ignored.
    /// </summary>
    public static void RemoveLeaveRole(int pid)
    {
        if (m_ShadowPlayerDict.ContainsKey(pid))
            m_ShadowPlayerDict.Remove(pid);
    }

    private void ClearPlayerRole()
    {
        // The keys are copied first, because a Dictionary cannot be changed while its keys are
        // being enumerated.
        int[] pids = new int[m_ShadowPlayerDict.Count];
        m_ShadowPlayerDict.Keys.CopyTo(pids, 0);
        foreach (int key in pids)
        {
            m_ShadowPlayerDict.Remove(key);
        }
        m_ShadowPlayerDict.Clear();
    }

    /// <summary>
    /// Returns the static dictionary itself, so a caller's changes show up here.
    /// </summary>
    public Dictionary<int, ShadowPlayer> GetShadowPlayer()
    {
        return m_ShadowPlayerDict;
    }

    public void SavePlayerData()
    {
    }
}
