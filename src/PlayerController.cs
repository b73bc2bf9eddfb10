/*
 * Drives one player character: the local hero, a sidekick copy, or a remote player in a multi-copy
 * game. It turns input and network events into a small command state machine held in m_CurrentCmd
 * and m_NextCmd. Movement goes through SetEndPoint and SetMoveDirByInput to the
 * CharacterMovementMotor. Attacks and skills go through MouseDown, CmdSkills and CastSkills into
 * BeginAction, which charges MP, starts the action cooldown and plays the start animation.
 * Animation events then call AttackAniEnd, AToSAniEnd, DoAttackDmg, HitEffect and the Do_Bullet_*
 * methods to chain combos, apply hits and release bullets. FixedUpdate ticks the rest, and state
 * crosses the network as RaiseEventData queued on EventDataQueue or Photon hashtables applied by
 * the *Input methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon.Lite;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Component placed on each player character object; pets, sidekicks, traps, copy timers and
/// equipment refresh also hang off it and share its RoleData.
/// </summary>
public class PlayerController : AnimateMsgAccepter
{
    /// <summary>
    /// Shared by all instances: Start adds this controller and OnDestroy removes it, so an object
    /// destroyed before its Start ran is never listed.
    /// </summary>
    public static List<PlayerController> m_AllPlayers = new List<PlayerController>();
    public float m_DistUnit = 1f;
    public GameObject TargetCircle;
    /// <summary>
    /// Critical-hit effect ids indexed by the current skill's Type in DamageTarget, so the array
    /// needs an entry for every Type value a skill can carry.
    /// </summary>
    public int[] PlayerCriHitEffect;
    float[] m_StopPosTmp;
    public MeleeWeaponTrail m_Trail;
    CharacterMovementMotor m_Motor;
    public PlayerAnimation m_PlayerAni;
    public GameObject[] m_unActives;
    bool m_NetGame;
    RoleData m_PcRoleData;
    CharacterController m_CCControl;
    PlayerInput m_Input;
    /// <summary>
    /// Time.time at which a command was queued into m_NextCmd while another action was playing;
    /// AToSAniEnd compares it with m_CmdCanDelay to decide whether the queued command is still
    /// fresh, and PerformCmd resets it to 0.
    /// </summary>
    float m_lastCmdTime;
    /// <summary>
    /// Command buffered while the current one plays; it is read at animation ends (AttackAniEnd,
    /// AToSAniEnd, ContinueHurt), by UpdateRun for attack-on-arrival, and by FixedUpdate to hold
    /// off auto attacks while a run is queued.
    /// </summary>
    PlayerCommond m_NextCmd;
    /// <summary>
    /// Index into m_CurrentSkills of the skill queued in m_NextCmd, used when that ePC_skill
    /// command is later performed.
    /// </summary>
    int m_nCmdSkillIdx;
    /// <summary>
    /// Current command. The code compares commands by enum order: values at or below ePC_run may
    /// start an attack at once, and values above ePC_attack make MouseDown and CmdSkillsByIdx
    /// refuse new input.
    /// </summary>
    PlayerCommond m_CurrentCmd;
    public eSkillState m_SkillState;
    float m_SkillHoldEnd;
    /// <summary>
    /// Config row of the attack or skill being performed. Hit, effect, sound and bullet callbacks
    /// all read it, so SetSkillId, GetAttackCmd, CastSkills, PerformCmd, SkillInput or
    /// DoSkillPosSelect must set it before those animation events fire.
    /// </summary>
    skillsconfig m_CurSkillData;
    /// <summary>
    /// Last non-zero facing or move direction handed to the motor; BeginAction snaps the facing to
    /// it at once when an action starts.
    /// </summary>
    Vector3 m_LastMoveDir;
    /// <summary>
    /// Set by JumpStart and cleared by EndOfCmd and DoDie; skill commands refuse to start while
    /// this or the motor's own jump flag is set.
    /// </summary>
    bool IsJump;
    /// <summary>
    /// Ground height recorded at jump start; JumpEnd puts the character back at this y.
    /// </summary>
    float JumpTargetY;
    /// <summary>
    /// True from BeHitFly until EndHurted or RealRelive; it blocks MouseDown, CmdSkills and
    /// CanControl, and makes FixedUpdate run UpdateHitFly.
    /// </summary>
    bool m_bHurting;
    /// <summary>
    /// Remaining knock-back frames and the per-frame displacement, both set by BeHitFly and used up
    /// by UpdateHitFly.
    /// </summary>
    int m_HitFlyForce;
    Vector3 m_HitFlyDir;
    public int m_nStandAniId;
    public int m_nStandAniId2;
    public int m_nRunAniId;
    public int m_nMoveAniId;
    public int m_nDieAniId;
    public int m_nDieAniId2;
    public int m_nVicAniId;
    public int m_nVicAniId2;
    public int[] m_Attacks;
    public int[] m_Skills;
    public int[] m_SkillsInCity;
    public KeyParticleInfo[] m_HitEffect;
    public GameObject m_preLoopDamage;
    Plane m_playerMovementPlane;
    /// <summary>
    /// Target point taken from a networked skill (SkillInput); bullets of skills with SelectPos set
    /// start from it.
    /// </summary>
    Vector3 m_PosSelect;
    /// <summary>
    /// Reused three-float buffer holding targetPos when SendSkillEvent packs it, so each send puts
    /// the same array instance into the event.
    /// </summary>
    float[] m_SelectPosData;
    /// <summary>
    /// Reused two-float buffer for the facing x and z sent with skill events.
    /// </summary>
    float[] m_skillFacing;
    GameObject m_BulletNewed;
    /// <summary>
    /// Marks that the hit effect of the current skill has already been spawned; HitEffect uses it
    /// to play a continuous skill's effect only once, and BeginAction and SkillInput clear it.
    /// </summary>
    bool m_EffectHitted;
    public Transform[] PetPosition;
    public ActionManager m_ActionManager;
    /// <summary>
    /// Three local cooldown slots, see CheckIfCoolDown; a slot with skill id 0 is free.
    /// </summary>
    SkillCDData[] m_SkillCDData;
    bool isMaster;
    bool isEnemy;
    int mi;
    public GameObject[] m_UnActiveAtStart;
    int m_MouseDownTick;
    /// <summary>
    /// Set when a held skill has been held long enough; MouseUp then finishes the hold instead of
    /// cancelling it.
    /// </summary>
    bool m_bHoldEnough;
    float m_HoldEnoughEnd;
    Transform mTrans;
    Vector3 m_TargetPos;
    float m_ContinueStartTime;
    float m_ContinueLastTime;
    /// <summary>
    /// Raised whenever the Target setter accepts a new living target; SendAutoFightingEvent
    /// consumes it to choose between a target sync and a position sync.
    /// </summary>
    bool TargetChanged;
    public WeaponInf m_wpInf;
    [HideInInspector]
    public bool m_bDieing;
    bool m_bVictory;
    public int m_ReceiveEffect;
    float m_MPRecv;
    float m_HPRecv;
    float MPTime;
    /// <summary>
    /// Bullet release state: 1 after Bullet_Loaded has parented fresh bullets to the character, 2
    /// after they were fired. FixedUpdate fires bullets still at 1 once the character is neither
    /// attacking nor casting.
    /// </summary>
    byte m_bBulletRelease;
    bool m_bCanPause;
    BuffManager m_buffmanager;
    public Dictionary<int, List<GameObject>> m_Traps;
    /// <summary>
    /// One-shot flag: the next PlayerNoramlRun call is swallowed and clears it.
    /// </summary>
    bool isTouchStopCube;
    public playerautopath m_autoPath;
    Playerskillai skillAI;
    DateTime? GetGPTime;
    /// <summary>
    /// Last visibility reported by the renderer callbacks; only changes reach OnStatusChanged.
    /// </summary>
    bool m_IsVisible;
    float m_AutoPathSyncTime;
    /// <summary>
    /// Whether a non-zero direction is being input; SetMoveDirByInput flips it only on the
    /// zero/non-zero transitions, and NetDirInput sets it directly for remote players.
    /// </summary>
    bool m_bDirInput;
    float m_HurtRate;
    /// <summary>
    /// Deferred fire: when a fire animation event arrives before the bullet prefab has loaded,
    /// Do_Bullet_Fire or Do_Bullet_Fire2 records the bind-node pose here with CanFire true and a
    /// fire type of 0 or 1, and Bullet_Loaded fires the bullets on arrival.
    /// </summary>
    bool CanFire;
    int bullet_FireType;
    Vector3 m_FirePos;
    Quaternion m_FireQuatation;
    EffectSet curEffectSet;
    /// <summary>
    /// Auto-battle switch toggled by AutoFight; FixedUpdate then runs DoAutoFight for the master or
    /// a sidekick outside the city, and DoDie turns it off.
    /// </summary>
    public bool m_bAutoFighting;
    /// <summary>
    /// Auto-battle phase: AutoPicking moves it to Picking or Fighting, AutoPickEnd and AutoFight
    /// reset it to None, and only Fighting lets DoAutoFight call AutoFighting.
    /// </summary>
    AutoStatus status;
    public SinglePet m_PetOutside;
    public float PetTime;
    public float PetCD;
    public bool PetDead;
    public int PetHP;
    public float BuffCD;
    /// <summary>
    /// Time.time of the last AutoUseSkill cast; it enforces a 2 s gap for sidekicks and 4 s for
    /// everyone else.
    /// </summary>
    float UseSkillTime;
    /// <summary>
    /// Marks this controller as a sidekick copy; CallSidekickReturn sets it, and it suppresses
    /// hero-only callbacks such as OnStartMove and onMpNotEnough.
    /// </summary>
    public bool m_bsidekick;
    public int m_nCallSidekickTime;
    /// <summary>
    /// Window in seconds after queueing in which AToSAniEnd still performs a queued attack or
    /// skill; later only a queued run survives.
    /// </summary>
    float m_CmdCanDelay = 0.1f;
    int m_curAttackIdx = -1;
    int m_curSkillIdx = -1;
    /// <summary>
    /// Skill index remembered while waiting for the ground point of a SelectPos skill;
    /// DoSkillPosSelect casts it.
    /// </summary>
    int m_curSelectPosSkill = -1;
    int m_CurAttackSkill = 1;
    /// <summary>
    /// Seconds an idle clip keeps replaying before IdlecAniEnd switches to m_nStandAniId.
    /// </summary>
    public float m_nStandSwitchTime = 1f;
    public int m_HurtedAniId = -1;
    /// <summary>
    /// Skill id to [skill level, focus level 1, focus level 2, focus level 3], filled by
    /// UpdatePlayerSkill; passed to SkillLogic and bullets, and OnLoaded reads entry i + 1 for the
    /// i-th focus.
    /// </summary>
    public Dictionary<int, int[]> m_SkillLv = new Dictionary<int, int[]>();
    /// <summary>
    /// Vertical offset of the movement plane built in Start; the default -0.4 places it 0.4 below
    /// the character's start position.
    /// </summary>
    public float m_playerPlaneHeight = -0.4f;
    /// <summary>
    /// Move destination; Vector3.zero means no destination and is what UpdateRun, AToSAniEnd and
    /// DoAutoFight test for.
    /// </summary>
    Vector3 m_endPos = Vector3.zero;
    /// <summary>
    /// Counter for the gold-mode sequence in CopyTimeLimit: five one-second warm-up ticks take it
    /// from -5 to 0, then it counts drop ticks up to the computed leave time.
    /// </summary>
    int i = -5;
    /// <summary>
    /// Coefficient rows 2 and 3 of the gold drop speed define feed CopyTimeLimit's leave time,
    /// kills times ratio plus baseTime; all three are read once when the component is created.
    /// </summary>
    int lastTime = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 1);
    int baseTime = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 2);
    int ratio = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 3);
    /// <summary>
    /// Effect objects spawned for a remote player, keyed by network uid for traps and by buff id
    /// for buffs; a new effect for a key destroys the old one first.
    /// </summary>
    Dictionary<int, GameObject> m_NotMaster_TrapEffectList = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> m_NotMaster_BuffEffectList = new Dictionary<int, GameObject>();

    /// <summary>
    /// One slot of the three-slot cooldown table; m_CDTime is the Time.time of the last cast in
    /// seconds and m_CDFullTime the full cooldown in milliseconds.
    /// </summary>
    struct SkillCDData
    {
        public int m_SkillID;
        public float m_CDTime;
        public int m_CDFullTime;
    }

    /// <summary>
    /// Layer of this object; CheckHitted uses it to look up the enemy and friend layer masks, and
    /// DoDie drops it to 0.
    /// </summary>
    public int MyselfLayer
    {
        get
        {
            return gameObject.layer;
        }
    }
    public RoleData mRoleData
    {
        get
        {
            return m_PcRoleData;
        }
    }
    /// <summary>
    /// True only when both role datas exist and this role's id equals the local hero's.
    /// </summary>
    public bool bHero
    {
        get
        {
            if (Hero.MyHero.myRoleData != null && mRoleData != null && Hero.MyHero.myRoleData.RoleID == mRoleData.RoleID)
            {
                return true;
            }
            return false;
        }
    }
    public PlayerCommond m_Cmd
    {
        get
        {
            return m_CurrentCmd;
        }
    }
    public PlayerCommond m_NCmd
    {
        get
        {
            return m_NextCmd;
        }
    }
    public bool m_Jump
    {
        get
        {
            return IsJump;
        }
    }
    public float JTargetY
    {
        get
        {
            return JumpTargetY;
        }
    }
    /// <summary>
    /// Inside the city after PK has ended and outside guide mode, the city skill set is used;
    /// otherwise m_Skills. Every skill index in this class refers to whichever array this returns
    /// at that moment.
    /// </summary>
    public int[] m_CurrentSkills
    {
        get
        {
            if (Hero.MyHero.InCity && ArenaManager.MyArenaManager.pkEnd && !Game.Instance.IsGuider)
            {
                return m_SkillsInCity;
            }
            return m_Skills;
        }
    }
    /// <summary>
    /// Sets the current attack skill and its config directly, without any range, cooldown or cost
    /// check.
    /// </summary>
    public void SetSkillId(int nSkillId)
    {
        m_CurAttackSkill = nSkillId;
        m_CurSkillData = skillsconfig.dic[nSkillId];
    }
    /// <summary>
    /// For copy type 15 and the local hero, repeats UpdateHeroPosToServer every 5 s starting after
    /// 1 s. The CheckTime chain is then restarted 10 s out, after cancelling any pending one so
    /// repeated calls do not stack two chains.
    /// </summary>
    void InitInvokeEvent()
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 15 && bHero)
        {
            InvokeRepeating("UpdateHeroPosToServer", 1f, 5f);
        }
        LastCheckTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        CancelInvoke("CheckTime");
        Invoke("CheckTime", 10f);
    }
    
    /// <summary>
    /// Copies only the five identity fields (sex, name, role type, level, role id) into the
    /// existing raw data, leaving attributes and equipment untouched.
    /// </summary>
    public void UpdateNoMasterRoleData(RoleDataRaw rdw)
    {
        if (m_PcRoleData == null)
        {
            m_PcRoleData = gameObject.GetComponent<RoleData>();
        }
        m_PcRoleData.DataRaw.Sex = rdw.Sex;
        m_PcRoleData.DataRaw.RoleName = rdw.RoleName;
        m_PcRoleData.DataRaw.RoleType = rdw.RoleType;
        m_PcRoleData.DataRaw.Level = rdw.Level;
        m_PcRoleData.DataRaw.RoleID = rdw.RoleID;
    }
    /// <summary>
    /// Replaces the whole raw data object, then calls HpRecover, which re-invokes itself every 5 s.
    /// </summary>
    public void ResetRoledataW(RoleDataRaw rdw)
    {
        if (m_PcRoleData == null)
        {
            m_PcRoleData = gameObject.GetComponent<RoleData>();
        }
        m_PcRoleData.DataRaw = rdw;
        HpRecover();
    }
    /// <summary>
    /// Write-only: sets the active state of every non-null object in m_unActives to the value,
    /// touching only those that differ.
    /// </summary>
    private bool UnAcitve
    {
        set
        {
            if (m_unActives != null)
            {
                foreach (GameObject t in m_unActives)
                {
                    if (null != t && t.activeSelf != value)
                    {
                        t.SetActive(value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Setting this also shows the m_unActives objects for the master and hides them for anyone
    /// else.
    /// </summary>
    public bool m_bIsMaster
    {
        get
        {
            return isMaster;
        }
        set
        {
            isMaster = value;
            UnAcitve = isMaster;
        }
    }
    public bool m_bIsEnemy
    {
        get
        {
            return isEnemy;
        }
        set
        {
            isEnemy = value;
        }
    }
    public int AttackPower
    {
        private get;
        set;
    }
    public int HitRate
    {
        private get;
        set;
    }
    /// <summary>
    /// Falls back to gameObject.transform until Start caches the transform in mTrans.
    /// </summary>
    Transform m_transform
    {
        get
        {
            if (mTrans != null)
            {
                return mTrans;
            }
            return gameObject.transform;
        }
        set { mTrans = value; }
    }
    public Vector3 targetPos
    {
        get { return m_TargetPos; }
        set { m_TargetPos = value; }
    }
    public GameObject Target
    {
        get
        {
            return m_Target;
        }
        // A non-null object different from the current one is processed only if it has a Health
        // component; an object without Health leaves the target unchanged. Setting null clears the
        // target and sends a cancel event, but only when one was set.
        set
        {
            if (value != null)
            {
                Debug.Log("targetName:  " + value.transform.name);
                if (m_Target != value)
                {
                    Health val = value.GetComponent<Health>();
                    MonsterAI mai = value.GetComponent<MonsterAI>();
                    if (val != null)
                    {
                        // Monsters announce themselves through OnMonsterApear with -1 for the two
                        // trailing arguments.
                        if (mai != null)
                        {
                            if (GlobalTools.Instance.OnMonsterApear != null)
                            {
                                GlobalTools.Instance.OnMonsterApear(val, mai.m_szName, -1, -1);
                            }
                        }
                        // Subscription happens before the health check, so a sidekick also listens
                        // to an object that is then rejected as dead.
                        if (m_bsidekick)
                        {
                            val.OnDie += OnTargetDie;
                            val.OnHurt += OnTargetHurt;
                        }
                        // Only a living target is stored; a dead one instead clears any current
                        // target with a cancel event.
                        if (val.health > 0)
                        {
                            m_Target = value;
                            TargetChanged = true;
                            // The pet is sent after the new target only when it has no target of
                            // its own, and never after a treasure case or its own object.
                            if (PetOutside != null && PetOutside.m_Ai != null && value.tag != "TreasureCase" && PetOutside.m_Ai.m_MonsterTarget == null && PetOutside.PetObj != value)
                            {
                                PetOutside.m_Ai.FollowAttack(value.transform);
                            }
                        }
                        else
                        {
                            if (m_Target != null)
                            {
                                SendTargetCancelEvent();
                                m_Target = null;
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log("TargetDie......set Get!!");
                if (m_Target != null)
                {
                    SendTargetCancelEvent();
                    m_Target = null;
                }
            }
        }
    }
    public int MFValue
    {
        get;
        set;
    }
    /// <summary>
    /// Reads and writes MP in the raw role data; only the master raises Hero.onAttrDataChanged, so
    /// the attribute UI follows local changes only.
    /// </summary>
    public int MP
    {
        get
        {
            return m_PcRoleData.DataRaw.MP;
        }
        set
        {
            m_PcRoleData.DataRaw.MP = value;
            if (m_bIsMaster)
            {
                if (Hero.onAttrDataChanged != null)
                {
                    Hero.onAttrDataChanged(Hero.E_ATTR_DATA.MP);
                }
            }
        }
    }
    public int HP
    {
        get
        {
            return m_PcRoleData.DataRaw.HP;
        }
        // Unlike MP, the HP change event also fires when this object carries the local hero's role
        // id without being the master.
        set
        {
            m_PcRoleData.DataRaw.HP = value;
            if (m_bIsMaster || m_PcRoleData.DataRaw.RoleID == Hero.MyHero.myRoleData.RoleID)
            {
                if (Hero.onAttrDataChanged != null)
                {
                    Hero.onAttrDataChanged(Hero.E_ATTR_DATA.HP);
                }
            }
        }
    }
    public Vector3 GetEndPos()
    {
        return m_Motor.EndPos;
    }
    public void DebugLog(string str)
    {
    }
    /// <summary>
    /// Write-only; OnStatusChanged runs only when the value really changes.
    /// </summary>
    public bool IsVisible
    {
        set
        {
            if (m_IsVisible != value)
            {
                m_IsVisible = value;

                // 状态有改变
                OnStatusChanged();
            }
        }
    }
    /// <summary>
    /// Outside the city, a non-master player that goes off screen gets a FRIEND tip in
    /// MonsterTipSystem and loses it when it becomes visible again; the city and the local player
    /// are left alone.
    /// </summary>
    void OnStatusChanged()
    {
        // 城镇不异步
        if (Hero.MyHero.InCity)
        {
            return;
        }

        // 如果是当前主角则不改变任何状态
        if (isMaster)
        {
           return;
        }

        if (m_IsVisible)
        {

            if (null != MonsterTipSystem.Instance && null != transform)
            {
                MonsterTipSystem.Instance.Remove(transform);
            }
        }
        else
        {
            if (null != MonsterTipSystem.Instance && null != transform)
                MonsterTipSystem.Instance.Add(transform, MonsterTipType.FRIEND);
        }
    }
    /// <summary>
    /// Unity renderer callback; together with OnBecameInvisible and OnWillRenderObject it drives
    /// IsVisible.
    /// </summary>
    void OnBecameVisible()
    {
        IsVisible = true;
    }

    void OnBecameInvisible()
    {
        IsVisible = false;
    }
    /// <summary>
    /// Drops the off-screen tip so a disabled player leaves none behind.
    /// </summary>
    void OnDisable()
    {
        if (null != MonsterTipSystem.Instance && null != transform)
        {
            MonsterTipSystem.Instance.Remove(transform);
        }
    }
    public Health m_MainHealth;
    [System.NonSerialized]
    CameraController m_camCtrler; 
	
	void Start ()
	{
        // Start caches components and resets state. m_PcRoleData must be resolved before
        // m_bIsMaster is read from it, and m_transform before the movement plane is built from it.
        if (null != TargetCircle)
        {
            TargetCircle.gameObject.SetActive(false);
        }
        
		m_StopPosTmp = new float[3];
		
	    m_transform = transform;
        m_MainHealth = GetComponent<Health>();
        m_autoPath = gameObject.GetComponent<playerautopath>();
        m_Motor = GetComponent<CharacterMovementMotor>();
        m_PlayerAni = GetComponent<PlayerAnimation>();

        if (m_PcRoleData == null)
        {
            m_PcRoleData = gameObject.GetComponent<RoleData>();
        }

        m_CurrentCmd = PlayerCommond.ePC_idle;
        m_MouseDownTick = 0;

		m_SelectPosData = new float[3];
        m_skillFacing = new float[2];

        
        m_NetGame = Game.Instance.IsMultiCopy();
        
        // Assigning through the property also applies the m_unActives visibility for master or
        // non-master.
        m_bIsMaster = m_PcRoleData.IsMaster;
        
        skillAI = gameObject.GetComponent<Playerskillai>();
		DebugLog("Start");

        if (m_bIsMaster)
        {
            m_camCtrler = CameraController.s_CamController;
        }
        
        foreach (GameObject g in m_UnActiveAtStart)
        {
            if (g)
            {
                g.SetActive(false);
            }
        }
        // Plane facing the character's up axis, passing m_playerPlaneHeight below or above the
        // current position.
        m_playerMovementPlane = new Plane(m_transform.up, m_transform.position + new Vector3(0.0f, m_playerPlaneHeight, 0.0f));
        m_CCControl = gameObject.GetComponent<CharacterController>();

        // MP starts full and both regeneration timestamps start now only when attribute data is
        // already present.
        if (m_PcRoleData.DataRaw.m_AttrData != null)
        {
            MPTime = m_PcRoleData.DataRaw.m_AttrData.GetHeroMPRecvTime();
            m_MPRecv = Time.time;
            m_HPRecv = Time.time;

            MP = m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxSp();
        }
        // All three cooldown slots start free (skill id 0) with no cooldown running.
        m_SkillCDData = new SkillCDData[3];
        for (int i = 0; i < 3; ++i)
        {
            m_SkillCDData[i].m_CDTime = 0.0f;
            m_SkillCDData[i].m_SkillID = 0;
        }
        
        m_Input = gameObject.GetComponent<PlayerInput>();
        m_buffmanager = gameObject.GetComponent<BuffManager>();
        m_Traps = new Dictionary<int, List<GameObject>>();

        // Registered last, once every cached reference is in place, and then the timers start.
        m_AllPlayers.Add(this);

        InitInvokeEvent();
    }

    /// <summary>
    /// Unity calls this for each camera about to render the object, which keeps IsVisible true
    /// while it is on screen.
    /// </summary>
    void OnWillRenderObject()
    {
        IsVisible = true;
    }

    /// <summary>
    /// Besides unregistering and removing the tip, CancelInvoke with no arguments stops every
    /// pending Invoke on this component, such as HpRecover, CheckTime and CopyTimeLimit.
    /// </summary>
    void OnDestroy()
    {
        m_AllPlayers.Remove(this);
        if (null != MonsterTipSystem.Instance && null != transform)
        {
            MonsterTipSystem.Instance.Remove(transform);
        }
        CancelInvoke();
    }
    public void OnTargetHurt(Health h)
    {
    }
    /// <summary>
    /// Clearing through the setter also sends the target-cancel event, and the selection circle is
    /// hidden if shown.
    /// </summary>
    public void OnTargetDie(Health h)
    {
        Target = null;
        if (null != TargetCircle)
        {
            if (TargetCircle.activeSelf)
            {
                TargetCircle.SetActive(false);
            }
        }
    }
    public Vector3 GetSelectPos()
    {
        return m_PosSelect;
    }
    /// <summary>
    /// Runs toward endPos with an attack queued; UpdateRun then stops and attacks once
    /// Check_Target_In_Dist finds the target in range. It is refused while a CANT_USESKILL buff is
    /// active or the motor is jumping, and it leaves an attack or skill in progress as the current
    /// command.
    /// </summary>
    public void PlayerAttackRun(Vector3 endPos)
    {
        if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return;
        }
        if (m_Motor.IsJump)
        {
            return;
        }
        if (m_bIsMaster && !m_bsidekick && Hero.OnStartMove != null)
        {
            Hero.OnStartMove();
        }
        // Movement stays in the horizontal plane, so the destination takes the character's own
        // height.
        endPos.y = m_transform.position.y;
        SetEndPoint(endPos);
        SetMoveDirByInput(endPos - m_transform.position);
        if (m_CurrentCmd != PlayerCommond.ePC_attack && m_CurrentCmd != PlayerCommond.ePC_skill)
        {
            m_CurrentCmd = PlayerCommond.ePC_run;
			DebugLog("PlayerAttackRun");
            m_NextCmd = PlayerCommond.ePC_attack;
        }
    }
    public void PlayerNoramlRun(Vector3 endPos)
    {
        // Click-to-move: checks run in order (arena lock, CANT_MOVE buff, one-shot stop cube,
        // jump, attack walk), and any one of them drops the request.
        if (ArenaManager.MyArenaManager.bcantmove)
        {
            return;
        }
        if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE))
        {
            return;
        }

        //stop move event Callback
        if (isTouchStopCube)
        {
            isTouchStopCube = false;
            return;
        }

        if (m_Motor.IsJump)
        {
            return;
        }
        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }
        if (m_bIsMaster && !m_bsidekick && Hero.OnStartMove != null)
        {
            Hero.OnStartMove();
        }
        endPos.y = m_transform.position.y;
        SetEndPoint(endPos);
        
        // While busy, a skill whose Operation is 1 only turns toward the point, Operation 2 moves
        // during the skill and queues a run, and an attack keeps playing with a run queued for
        // when it ends.
        if (m_CurrentCmd >= PlayerCommond.ePC_attack)
        {
            //允许技能释放时转向
            if (m_CurrentCmd == PlayerCommond.ePC_skill && CanTurnFaceDuringSkill())
            {
                SetFaceDir(endPos - m_transform.position);
            }
            //允许技能释放时移动
            else if (m_CurrentCmd == PlayerCommond.ePC_skill && CanMoveDuringSkill())
            {
                SetMoveDirByInput(endPos - m_transform.position);
                m_NextCmd = PlayerCommond.ePC_run;
            }
            else if (m_CurrentCmd == PlayerCommond.ePC_attack)
            {
                SetMoveDirByInput(endPos - m_transform.position);
                m_NextCmd = PlayerCommond.ePC_run;
            }
        }
        else
        {
            m_CurrentCmd = PlayerCommond.ePC_run;
            SetMoveDirByInput(endPos - m_transform.position);
        }
        DebugLog("PlayerNoramlRun ");
        // A plain move drops the current target, so a move click cancels an attack chase.
        if (Target)
        {
            Target = null;
        }
    }
    void FixedUpdate()
    {

        // FixedUpdate ticks action cooldowns, sidekick lifetime, guild title expiry and the DS
        // counter for everyone. A remote player in a multi-copy game then only replays its state,
        // while any other controller runs auto-path, auto-fight, target approach, MP regeneration,
        // bullet release and auto potion.
        if (m_ActionManager != null)
            m_ActionManager.UpdateCD();

        // While a sidekick exists its controller is forced back to master every tick, and it is
        // sent back 25 s after it came out.
        if (m_Sidekick != null)
        {
            if (sidekickpcon != null && !sidekickpcon.isMaster)
            {
                sidekickpcon.isMaster = true;
            }

            if ((Time.time - (float)m_fSidekickComeout) > 25f && m_Sidekick.activeSelf)
            {
                SidekickBack();
            }
        }
        // The keys are copied into a new list so expired titles can be removed during the loop; on
        // expiry the title's begin time and LastTime are cleared first, and the master also tells
        // the server and refreshes the main frame.
        if (m_PcRoleData.DataRaw.m_GuildCurrentTitle != null)
        {
            foreach (int index in new List<int>(m_PcRoleData.DataRaw.m_GuildCurrentTitle.Keys))
            {
                if (m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].m_EndTime.HasValue)
                {
                    if (m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].m_EndTime.Value < LocalTimeAdjustment.Localtimeadjustment.Now)
                    {
                        m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].m_BeginTime = null;
                        m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].LastTime = -1;
                        m_PcRoleData.DataRaw.m_GuildCurrentTitle.Remove(index);
                        if (m_bIsMaster)
                        {
                            NetLogic.Instance.GuildSkillTimeEnd(index);
                            Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
                        }
                    }
                }
            }
        }
        // Recovers one DS charge per tick once the recover time has passed, pushing the next
        // recover time one hour later only while still below the maximum. Example: 3 of 5 with the
        // time passed gives 4 and a time an hour later; reaching 5 leaves the time as it is.
        if (CopyManager.MyCopyManager.m_nDSTime < CopyManager.MyCopyManager.m_nDSMaxTime)
		{
			TimeSpan delta = CopyManager.MyCopyManager.m_DSRecoverTime - LocalTimeAdjustment.Localtimeadjustment.Now;
            if (CopyManager.MyCopyManager.m_DSRecoverTime.CompareTo(LocalTimeAdjustment.Localtimeadjustment.Now) <= 0)
			{
				CopyManager.MyCopyManager.m_nDSTime++;
                if (CopyManager.MyCopyManager.m_nDSTime < CopyManager.MyCopyManager.m_nDSMaxTime)
					CopyManager.MyCopyManager.m_DSRecoverTime = CopyManager.MyCopyManager.m_DSRecoverTime.AddHours(1);
            }
        }
		
        
        // Remote players in a multi-copy game stop here: the network drives them, so they only
        // play knock-back, follow their synced auto path, show the weapon trail and release
        // pending bullets.
        if (m_NetGame && !m_bIsMaster)
        {    
            if (!m_bDieing && m_bHurting)
            {
                UpdateHitFly();
            }

            m_autoPath.AutoPath();
            if (m_Trail)
            {
                if (m_CurrentCmd == PlayerCommond.ePC_attack || m_CurrentCmd == PlayerCommond.ePC_skill)
                {
                    m_Trail.Emit = true;
                }
                else
                {
                    m_Trail.Emit = false;
                }
            }
            
            UpdateRun();
            // Pending bullets (state 1) are released only once the character is neither attacking
            // nor casting, and the state becomes 2 so they fire once.
            if ((m_CurrentCmd != PlayerCommond.ePC_attack && m_CurrentCmd != PlayerCommond.ePC_skill) || m_CurrentCmd == PlayerCommond.ePC_idle)
            {
                if (m_bBulletRelease == 1)
                {
                    Do_Bullet_Fire();
                    m_bBulletRelease = 2;
                }
            }
            return;
        }

        // Until first init is done, the daily game-point offer is raised from hour 12 when
        // nDayPointtime is 0 and from hour 19 when it is 1; any other value clears the offer. The
        // local variable named day holds the hour.
        if (!Game.Instance.bFirstInitOk)
        {
            DateTime dt = LocalTimeAdjustment.Localtimeadjustment.Now;
            int day = dt.Hour;
            if (Hero.MyHero.myRoleData.nDayPointtime == 0)
            {
                if ((day >= 12) && (GiftManager.MyGiftManager.IsCanGetGP == false))
                {
                    ShowDayGamePoint();
                }
            }
            else if (Hero.MyHero.myRoleData.nDayPointtime == 1)
            {
                if (((day >= 19)) && (GiftManager.MyGiftManager.IsCanGetGP == false))
                {
                    ShowDayGamePoint();
                }
            }
            else
            {
                GiftManager.MyGiftManager.IsCanGetGP = false;
            }
        }
        
        if (!m_bDieing && m_bHurting)
        {
            UpdateHitFly();
        }
        
        //Auto Path control
        if (m_autoPath)
        {
            // The auto path only advances while idle or running; any attack or skill stops it.
            if (m_CurrentCmd == PlayerCommond.ePC_idle || m_CurrentCmd == PlayerCommond.ePC_run)
            {
                m_autoPath.AutoPath();
            }
            else
            {
                m_autoPath.StopPath();
            }
        }
        
        // Auto battle runs for the master or a sidekick, never inside the city.
        if (isMaster || m_bsidekick)
        {
            if (m_bAutoFighting && !Hero.MyHero.InCity)
                DoAutoFight();
        }
        if (m_Trail)
        {
            if (m_CurrentCmd == PlayerCommond.ePC_attack || m_CurrentCmd == PlayerCommond.ePC_skill)
            {
                m_Trail.Emit = true;
            }
            else
            {
                m_Trail.Emit = false;
            }
        }
        // Auto-attack on approach: once a target other than a treasure case is within the default
        // attack distance and no attack walk is running, the character faces it and attacks.
        if (Target && Target.tag != "TreasureCase")
        {
            if (m_Motor.m_SpeedAddjuest == 0f)
            {
                float dis = Vector3.Distance(gameObject.transform.position, Target.transform.position);
                if (dis < GetDefautlSkillDistance())
                {
                    // Within 1 m the attack is only allowed when PK has ended or is under control.
                    // Example: a target at 0.8 m during a running, uncontrolled PK does not
                    // trigger the attack.
                    if (ArenaManager.MyArenaManager.pkEnd || ArenaManager.MyArenaManager.IsControlPK || !(dis < 1f))
                    {
                        if (m_CurrentCmd == PlayerCommond.ePC_idle || m_CurrentCmd == PlayerCommond.ePC_attack)
                        {
                            if (CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
                            {
                                // A queued run or a pending ground pick wins over the automatic
                                // attack.
                                if (m_NextCmd != PlayerCommond.ePC_run && m_SkillState != eSkillState.eSS_SelectPos)
                                {
                                    if (m_bAutoFighting)
                                    {
                                        Vector3 start = Target.transform.position;
                                        start.y++;
                                        Vector3 end = Hero.MyHero.heroObj.transform.position;
                                        end.y++;
                                        Vector3 direction = start - end;
                                        direction.Normalize();
                                        float distance = Vector3.Distance(start, end);
                                        // Line of sight from 1 unit above both feet against layers
                                        // 21, 17 and 11; a blocked line makes auto battle path to
                                        // the target instead of swinging at it.
                                        bool isCollider = Physics.Raycast(end, direction, distance, (1 << 21) + (1 << 17) + (1 << 11));
                                        Debug.DrawRay(end, direction * distance, Color.red, 1);
                                        if (isCollider)
                                        {
                                            AutoRunTo(Target.transform.position, null);
                                        }
                                        else
                                        {
                                            Vector3 moveVec = Target.transform.position;
                                            moveVec.y = base.gameObject.transform.position.y;
                                            SetFaceDir(moveVec - base.gameObject.transform.position);
                                            MouseDown();
                                            // Besides the basic attack, auto battle tries a skill
                                            // only while the hero's MP exceeds the configured
                                            // minimum.
                                            int minMpValue = (int)SceneDefine.instance.DefineCoefficients(
                                                GameDefineNum.GameDefine_UseSkill_MinMPValue, 0);
                                            if ((Hero.MyHero.MP) > minMpValue)
                                            {
                                                AutoUseSkill();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Vector3 moveVec = Target.transform.position;
                                        moveVec.y = base.gameObject.transform.position.y;
                                        SetFaceDir(moveVec - base.gameObject.transform.position);
                                        MouseDown();
                                    }
                                }
                            }
                        }
                    }
                }
                // An idle pet is handed this target every tick the approach check runs.
                if (PetOutside != null && PetOutside.m_Ai != null && PetOutside.m_Ai.m_MonsterTarget == null)
                {
                    PetOutside.m_Ai.m_MonsterTarget = Target.transform;
                }
            }
        }
        
        UpdateRun();
        if (m_SkillState == eSkillState.eSS_SelectPos)
        {
            UpdatePadInput();
        }
        MpRecover();
        if ((m_CurrentCmd != PlayerCommond.ePC_attack && m_CurrentCmd != PlayerCommond.ePC_skill) || m_CurrentCmd == PlayerCommond.ePC_idle)
        {
            if (m_bBulletRelease == 1)
            {
                Do_Bullet_Fire();
                m_bBulletRelease = 2;
            }
        }
        // Auto potion: outside challenge mode and with potion uses left, HP at or below 35% of max
        // uses skill index 5. The float division keeps the fraction; example: 340 of 1000 gives
        // 0.34, so the potion fires.
        if (m_bAutoFighting)
        {
            if (!CopyManager.MyCopyManager.m_bIsInChallenge)
            {
                if (CopyManager.MyCopyManager.m_nUsePotionTime > 0)
                {
                    float val1 = m_PcRoleData.DataRaw.HP;
                    float val2 = m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
                    float val = val1 / val2;
                    if (val <= .35f)
                        CmdSkillsByIdx(5);
                }
            }
        }
        }
    void UpdateRun()
    {
		// Vector3.zero means no destination, so nothing is checked when not moving.
		if (m_endPos!= Vector3.zero)
		{
			// With an attack queued, reaching attack range ends the run early and attacks;
			// otherwise the run ends on arrival and a run command falls back to idle.
			if (m_NextCmd == PlayerCommond.ePC_attack)
			{
				if (Check_Target_In_Dist() != null)
				{
					//Target arrived so stop move
					StopMove();
					
					FaceToTarget();
					MouseDown();	
				}
				else
				{
					//Target not arrive
					if (CheckArrived)
					{
						StopMove();
						if (m_CurrentCmd < PlayerCommond.ePC_attack)
						{
							m_CurrentCmd = PlayerCommond.ePC_idle;
						}
					}
				}					
			}
			else
			{
				//Not ePC_attack
				if (CheckArrived)
				{
					StopMove();
					if (m_CurrentCmd < PlayerCommond.ePC_attack)
					{
						m_CurrentCmd = PlayerCommond.ePC_idle;
					}	
				}				
			}
        }
	}
	
	public void OnTriggerEnter(Collider other)
	{
	}

    private void JumpStart()
    {
        // Invoked as the jump starts: stops movement, then jumps toward the target (or in place
        // without one). The horizontal distance is capped at the animation's maxDistance; example:
        // a target 12 m away with a cap of 8 jumps 8. The motor calls JumpEnd by name on landing.
        UTools.__LogInfo("JUMP START");
        IsJump = true;
        UTools.__LogInfo("Jump .. " + targetPos.ToString());
        m_Motor.SetMoveDir(Vector3.zero, true);
        m_Motor.SetEndPos(Vector3.zero);
        Vector2 srcPos = new Vector2();
        Vector2 tagPos = new Vector2();
        srcPos.x = m_transform.position.x;
        srcPos.y = m_transform.position.z;
        JumpTargetY = m_transform.position.y;
        if (this.Target != null)
        {
            targetPos = this.Target.transform.position;
        }
        else
        {
            targetPos = gameObject.transform.position;
        }
        tagPos.x = targetPos.x;
        tagPos.y = targetPos.z;
        float dist = Vector2.Distance(tagPos, srcPos);
        if (dist > m_PlayerAni.LastAniJumpArgs.maxDistance)
        {
            dist = m_PlayerAni.LastAniJumpArgs.maxDistance;
        }
        m_PlayerAni.SetAniState(m_PlayerAni.LastAniJumpArgs.jumpAni, false);
        m_Motor.Jump(dist, m_PlayerAni.LastAniJumpArgs.speed, "JumpEnd", m_PlayerAni.LastAniJumpArgs.jumpAni, m_PlayerAni.LastAniJumpArgs.m_JumpType);
        if (m_bIsMaster && m_PlayerAni.LastAniJumpArgs.AudioClipId > 0)
        {
            AudioConfig ac = AudioConfig.dic[m_PlayerAni.LastAniJumpArgs.AudioClipId];
            // The master also loads the jump sound; the 1.0f volume travels as the request
            // argument and is unboxed in OnJumpStartSound.
            ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnJumpStartSound, 1.0f);
        }
    }
    void OnJumpStartSound(UnityEngine.Object clip, object arg)
    {
        NGUITools.PlaySound((AudioClip)clip, (float)arg);
    }
    /// <summary>
    /// Snaps back to the height recorded at jump start and plays the current skill's end animation.
    /// </summary>
    void JumpEnd()
    {
        transform.position = new Vector3(transform.position.x, JumpTargetY, transform.position.z);
        SetAnimationId(GetCurrentSkillEDId());
    }

   
    
    
    /// <summary>
    /// Arrival test in the horizontal plane: the destination takes the character's height, and
    /// arrival means within 0.2 units.
    /// </summary>
    bool CheckArrived
    {
        get
        {
            Vector3 target = m_endPos;
            target.y = m_transform.position.y;
            return Vector3.Distance(m_transform.position, target) < 0.2;
        }
    }

    /// <summary>
    /// Returns the target only if its collider lies in an overlap sphere on layers 12 and 9 and its
    /// pivot is within the default attack distance. The sphere has radius distance minus 1, or 2
    /// for treasure cases; example: distance 3 gives radius 2, and a collider touching it with its
    /// pivot 2.5 away passes.
    /// </summary>
    Transform Check_Target_In_Dist()
    {
        if (Target == null)
        {
            return null;
        }
        float dist = GetDefautlSkillDistance();
        Collider[] col = Physics.OverlapSphere(m_transform.position, dist - 1, 1 << 12 | 1 << 9);
        if (Target.tag == "TreasureCase")
        {
            col = Physics.OverlapSphere(m_transform.position, 2, 1 << 12 | 1 << 9);
        }
        else
        {
            col = Physics.OverlapSphere(m_transform.position, dist - 1, 1 << 12 | 1 << 9);
        }
        foreach (Collider c in col)
        {
            if (c.gameObject == Target)
            {
                if (Vector3.Distance(Target.transform.position, m_transform.position) < dist)
                    return Target.transform;
            }
        }
        return null;
    }
    GameObject m_Target;

    /// <summary>
    /// Clears the destination and direction input and empties the queued command but keeps
    /// m_CurrentCmd; StopMoving below also drops a run to idle. The master's path marker is hidden.
    /// </summary>
    public void StopMove()
    {
        m_endPos = Vector3.zero;
        m_Motor.SetEndPos(Vector3.zero);
        // A zero direction turns direction input off, which also plays the stand animation when
        // not busy.
        SetMoveDirByInput(m_endPos);
        m_NextCmd = PlayerCommond.ePC_idle;
        if (m_bIsMaster && PathControllerManager.Me != null)
            PathControllerManager.Me.ShowPoint(false);
    }

    public void StopMoving()
    {
        m_endPos = Vector3.zero;
        m_Motor.SetEndPos(Vector3.zero);
        SetMoveDirByInput(m_endPos);
        if (m_CurrentCmd < PlayerCommond.ePC_attack)
        {
            m_CurrentCmd = PlayerCommond.ePC_idle;
        }
        m_NextCmd = PlayerCommond.ePC_idle;
        if (m_bIsMaster && PathControllerManager.Me != null)
            PathControllerManager.Me.ShowPoint(false);
    }

    /// <summary>
    /// Turns horizontally toward Target, which the caller must have set.
    /// </summary>
    void FaceToTarget()
    {
        Vector3 facePos = Target.transform.position;
        facePos.y = m_transform.position.y;
        SetFaceDir(facePos - m_transform.position);
    }
    
    void UpdatePadInput()
    {
        if (m_NetGame && m_bIsMaster)
        {
            return;
        }
    }

    /// <summary>
    /// Moves by the stored displacement times the remaining force, one step per call. From BeHitFly
    /// the force counts 8 down to 1 with a step of direction / 8, so the whole knock-back covers 36
    /// / 8 = 4.5 units.
    /// </summary>
    void UpdateHitFly()
    {
        if (m_HitFlyForce > 0 && null != m_CCControl)
        {
            m_CCControl.Move(m_HitFlyDir * m_HitFlyForce);
            m_HitFlyForce--;
        }
    }
    /// <summary>
    /// Spawns the level-up effect attached to the character, then revives Health and refills MP,
    /// even when the prefab failed to load.
    /// </summary>
    void OnPlayUpLevelEffectLoaded(UnityEngine.Object go, object arg)
    {
        if (go != null)
        {
            GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, m_transform.position, Quaternion.identity);
            //bind newed to the character
            newed.transform.parent = m_transform;
        }
        if (m_MainHealth)
        {
            m_MainHealth.Revive();
        }
        MP = m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxSp();
    }

    void OnPlayEffectLoaded(UnityEngine.Object go, object arg)
    {
        if (go != null)
        {
            GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, m_transform.position, Quaternion.identity);
            //bind newed to the character
            newed.transform.parent = m_transform;
        }
    }

    /// <summary>
    /// The master gets a level-up font tip with its new level; every player loads effect prefab
    /// entry 14.
    /// </summary>
    public void PlayUpLevelEffect()
    {
        if (isMaster)
        {
            string[] arr = new string[] { Hero.MyHero.Level.ToString() };
            UIFontEffectManager.AddFontEffect("LevelUpTip", arr, true, 3, 0.2f, 0, 0.3f, 0);
        }
        ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[14].m_Name, "Effect", OnPlayUpLevelEffectLoaded, null);
    }
    public void PlayMissionCompleteEffect()
    {
        ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[502].m_Name, "Effect", OnPlayEffectLoaded, null);
    }
    public void SendUpLevelEvent()
    {
        // Only the master in a multi-copy game announces its level-up to the others.
        if (m_NetGame && m_bIsMaster)
        {
            RaiseEventData data = new RaiseEventData((byte)NetEventType.Copy_Player_UpLevel);
            
            EventDataQueue.Instance.EnRaiseData(data);
        }
    }

    void OnPlayPotionEffectLoaded(UnityEngine.Object go, object args)
    {
        if (go != null)
        {
            GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, m_transform.position, Quaternion.identity);
            //bind newed to the character
            newed.transform.parent = m_transform;
        }
    }

    public void PlayPotionEffect(bool isRed)
    {
        // Prefab entry 29 is loaded when isRed is true, 30 otherwise.
        ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[isRed ? 29 : 30].m_Name, "Effect", OnPlayPotionEffectLoaded, null);
    }
    
	
	public void SetFaceDir(Vector3 vec3, bool imm = false)
	{
		// Facing requests are ignored for a zero vector, without a motor, while jumping and during
		// an attack walk (non-zero m_SpeedAddjuest).
		if (vec3 == Vector3.zero) return;
        if (null == m_Motor) return;
        if (m_Motor.IsJump) return;
        if (m_Motor.m_SpeedAddjuest != 0f) return;
        m_LastMoveDir = vec3;
		m_Motor.SetFaceDir(vec3, imm);
	}
    
	public Vector3 GetFaceDir()
	{
	    // Reports zero while jumping, since facing is frozen then.
	    if (m_Motor.IsJump) return Vector3.zero;
		return m_Motor.facingDirection;
	}

    public void MouseDown()
    {
        // Attack input. The checks run in order, and the first one that fails drops the click; the
        // path marker is hidden and, past the city check, any auto path stops even if a later
        // check rejects the attack.
        PathControllerManager.Me.ShowPoint(false);
        if (m_bIsMaster && Hero.MyHero.InCity && !Game.Instance.IsGuider && ArenaManager.MyArenaManager.pkEnd)
        {
            return;
        }
        if (m_autoPath)
            m_autoPath.StopPath();

        if (m_bDieing)
            return;

        if (m_bHurting)
            return;

        if (null == m_Motor)
            return;

        if (m_Motor.IsJump)
            return;

        // Skills (above ePC_attack) are not interrupted by attack clicks, while an attack in
        // progress still lets GetAttackCmd queue the next swing.
        if (m_CurrentCmd > PlayerCommond.ePC_attack)
            return;

        // While a skill waits for its ground point, a click supplies that point instead of
        // attacking.
        if (m_SkillState == eSkillState.eSS_SelectPos)
        {
            //do skill pos select
            DoSkillPosSelect(Input.mousePosition);   
            return;
        }

        if (m_Motor.m_SpeedAddjuest != 0f)
        {
			
            return;
        }

        if (m_Attacks.Length < 0)
        {
            return;
        }
        //check skill avaliable first
        if (!Can_Use_Skill(m_Attacks[0]))
        {
            return;
        }
        GetAttackCmd();
    }
    /// <summary>
    /// Distance of the first basic attack, used as the range for approach, auto attack and in-range
    /// checks.
    /// </summary>
    public float GetDefautlSkillDistance()
    {
        int nAtk = m_Attacks[0];
        return skillsconfig.dic[nAtk].Distance;
    }
    public bool Can_Use_Skill(int skill)
    {
        // Checks run in order: arena lock, CANT_USESKILL buff, the action cooldown on this
        // object's ActionManager (or the global one without it), then for the master only the
        // weapon rule.
        if (ArenaManager.MyArenaManager.bcantmove)
        {
            return false;
        }

        if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return false;
        }

        if (m_ActionManager == null)
        {
            if (!ActionManager.Instance.IsCDFinishedByActID((int)skillsconfig.dic[skill].actionId))
            {
                return false;
            }
        }
        else
        {
            if (!m_ActionManager.IsCDFinishedByActID((int)skillsconfig.dic[skill].actionId))
            {
                return false;
            }
        }
        
        if (!m_bIsMaster)
        {
            return true;
        }
        // The weapon is the first WeaponInf found in the children, or WT_NONE without one.
        // Example: a WT_SWORD_BOW skill passes with a bow and fails with a stick; a WT_NONE skill
        // needs empty hands.
        WeaponInf wI = gameObject.GetComponentInChildren<WeaponInf>();
        WEAPON_TYPE mwp = WEAPON_TYPE.WT_NONE;
        if (null != wI)
        {
            mwp = wI.m_Weanpon_Type;
        }
        WEAPON_TYPE skilllltp = (WEAPON_TYPE)(int)skillsconfig.dic[skill].WeaponType;
        switch (skilllltp)
        {
            case WEAPON_TYPE.WT_ANY:
                return true;
            case WEAPON_TYPE.WT_NONE:
                if (mwp != WEAPON_TYPE.WT_NONE)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_SWORD:
                if (mwp != WEAPON_TYPE.WT_SWORD)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_BOW:
                if (mwp != WEAPON_TYPE.WT_BOW)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_STICK:
                if (mwp != WEAPON_TYPE.WT_STICK)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_SWORD_BOW:
                if (mwp != WEAPON_TYPE.WT_SWORD && mwp != WEAPON_TYPE.WT_BOW)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_SWORD_STICK:
                if (mwp != WEAPON_TYPE.WT_SWORD && mwp != WEAPON_TYPE.WT_STICK)
                {
                    return false;
                }
                return true;
            case WEAPON_TYPE.WT_BOW_STICK:
                if (mwp != WEAPON_TYPE.WT_BOW && mwp != WEAPON_TYPE.WT_STICK)
                {
                    return false;
                }
                return true;
            default:
                return true;
        }
    }
    void GetAttackCmd()
    {
        DebugLog("GetAttackCmd");
        // From idle or run the first combo step starts at once; otherwise an attack is queued, and
        // the attack event is sent only when the queue changes.
        if (m_CurrentCmd <= PlayerCommond.ePC_run)
        {
            m_curAttackIdx = 0;
            m_CurrentCmd = PlayerCommond.ePC_attack;
            DebugLog("GetAttackCmd2");
            m_CurAttackSkill = m_Attacks[m_curAttackIdx];
            m_CurSkillData = (skillsconfig)skillsconfig.dic[m_CurAttackSkill];
            m_NextCmd = PlayerCommond.ePC_idle;
            BeginAction();
            SendAttackEvent();
        }
        else
        {
            m_lastCmdTime = Time.time;
            if (m_NextCmd != PlayerCommond.ePC_attack)
            {
                m_NextCmd = PlayerCommond.ePC_attack;
                SendAttackEvent();
            }
        }
    }
    public void MouseUp()
    {
        if (m_bDieing || m_bHurting)
        {
            m_MouseDownTick = 0;
            return;
        }
        // Releasing a held skill: with enough hold it is finished and the peers are told to do it;
        // otherwise the command ends and the peers are told to cancel.
        if (m_MouseDownTick > 0)
        {
            if (m_CurrentCmd == PlayerCommond.ePC_skill)
            {
                if (m_bHoldEnough)
                {
                    m_SkillState = eSkillState.eSS_End;
                    m_MouseDownTick = 0;
                    m_bHoldEnough = false;
                    SendNetHoldSkillDo();
                }
                else
                {
                    EndOfCmd();
                    m_MouseDownTick = 0;
                    m_SkillState = eSkillState.eSS_None;
                    SendNetHoldSkillCancle();
                }

            }
            else
            {
                m_MouseDownTick = 0;
            }
        }

    }
    public void OnSkillsMouseUp()
	{
        
	}
    private bool CheckIfCoolDown(int nID, int nCoolTime)
    {
        // Cooldown in milliseconds; example: 1500 gives 1.5 s. A tracked skill still cooling
        // returns false, otherwise its slot restarts and it returns true.
        float fCT = nCoolTime / 1000f;

        int index = -1;
        for (int i = 0; i < 3; ++i)
        {
            if (m_SkillCDData[i].m_SkillID == nID)
            {
                if ((Time.time - m_SkillCDData[i].m_CDTime) < fCT)
                {
                    return false;
                }
                else
                {
                    m_SkillCDData[i].m_CDTime = Time.time;
                    m_SkillCDData[i].m_CDFullTime = nCoolTime;
                    return true;
                }
            }
            else
            {
                // The first free slot (skill id 0) is remembered for a skill not yet tracked.
                if (m_SkillCDData[i].m_SkillID == 0 && index == -1)
                {
                    index = i;
                }
            }
        }
        // A new skill takes the free slot; with all three slots busy the skill is allowed but not
        // tracked.
        if (index >= 0 && index < 3)
        {
            m_SkillCDData[index].m_SkillID = nID;
            m_SkillCDData[index].m_CDTime = Time.time;
            m_SkillCDData[index].m_CDFullTime = nCoolTime;
        }
        return true;
    }

    public int GetFullCDTimeBySkillID(int nID)
    {
        for (int i = 0; i < 3; ++i)
        {
            if (m_SkillCDData[i].m_SkillID == nID)
            {
                return m_SkillCDData[i].m_CDFullTime;
            }
        }
        return 0;
    }

    /// <summary>
    /// Remaining cooldown in milliseconds, never negative. Example: full 3000 ms cast 1.2 s ago
    /// gives 3000 - 1200 = 1800; untracked skills report 0.
    /// </summary>
    public int GetLeftCDTimeBySkillID(int nID)
    {
        for (int i = 0; i < 3; ++i)
        {
            if (m_SkillCDData[i].m_SkillID == nID)
            {
                float ft = Time.time - m_SkillCDData[i].m_CDTime;
                int et = (int)(ft * 1000);
                return Mathf.Max(m_SkillCDData[i].m_CDFullTime - et, 0);
            }
        }
        return 0;
    }
    public bool IsMPEnoughByIdx(int idx)
    {
        skillsconfig sd = skillsconfig.dic[m_CurrentSkills[idx]];
        return CheckSkillCost(sd);
    }

    public bool IsMPEnoughById(int id)
    {
        skillsconfig sd = skillsconfig.dic[id];
        return CheckSkillCost(sd);
    }

    /// <summary>
    /// Only ConsumeType 1 or 4 costs MP, and a null config counts as affordable. The base cost is
    /// adjusted by the buff delta for CON_HAO; example: 20 with a delta of -5 needs 15 MP.
    /// </summary>
    private bool CheckSkillCost(skillsconfig sd)
    {
        if (sd != null)
        {
            if (sd.ConsumeType == 1 || sd.ConsumeType == 4)
            {
                float consume = (int)sd.Consume;
                consume += BuffFixHeroAttrData((int)FossettedConfig.DAMAGEFIXTYPE.CON_HAO, consume);
                if (MP < consume)
                {
                    // The hero (not a sidekick) is told through onMpNotEnough when MP is short.
                    if (m_bIsMaster && !m_bsidekick && Hero.onMpNotEnough != null)
                    {
                        Hero.onMpNotEnough();
                    }
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Sex 0 reads the *_Man column and 1 the *_Woman column; any other value returns -1. The
    /// effect, sound and end-animation lookups below use the same rule.
    /// </summary>
    int GetCurrentSkillStId()
    {

        switch (m_PcRoleData.DataRaw.Sex)
        {
            case 0:
                return (int)m_CurSkillData.nAni_St_Man;
            case 1:
                return (int)m_CurSkillData.nAni_St_Woman;
            default:
                return -1;
        }
    }

    public int GetEffectId()
    {
        switch (m_PcRoleData.DataRaw.Sex)
        {
            case 0:
                return (int)m_CurSkillData.id_effect_Man;
            case 1:
                return (int)m_CurSkillData.id_effect_Woman;
            default:
                return -1;
        }
    }

    public int GetSoundId1()
    {
        switch (m_PcRoleData.DataRaw.Sex)
        {
            case 0:
            return (int)m_CurSkillData.id_sound1_Man;
            case 1:
            return (int)m_CurSkillData.id_sound1_Woman;
            default:
            return -1;
        }
    }

    public int GetSoundId2()
    {
        switch (m_PcRoleData.DataRaw.Sex)
        {
            case 0:
                return (int)m_CurSkillData.id_sound2_Man;
            case 1:
                return (int)m_CurSkillData.id_sound2_Woman;
            default:
                return -1;
        }
    }

    int GetCurrentSkillEDId()
    {
        switch (m_PcRoleData.DataRaw.Sex)
        {
            case 0:
                return (int)m_CurSkillData.nAni_end_Man;
            case 1:
                return (int)m_CurSkillData.nAni_end_Woman;
            default:
                return -1;
        }
    }
    public void BeginAction()
    {
        // Starts m_CurSkillData as an action; the caller must have set the command and the skill
        // data first. A skill that cannot be used ends the command instead.
        if (!Can_Use_Skill(m_CurAttackSkill))
        {
            EndOfCmd();
            DebugLog("BeginAction");
            m_CurAttackSkill = -1;
            return;
        }

        // A treasure case in range is opened instead of attacked: the command goes idle, an
        // unopened case gets MonsterDie and the target is cleared, and no animation plays.
        if (Check_Target_In_Dist() != null)
        {
            TreasureCase mtc = Target.gameObject.GetComponent<TreasureCase>();
            if (mtc != null)
            {
                m_CurrentCmd = PlayerCommond.ePC_idle;
                m_CurAttackSkill = -1;
                Health hh = Target.gameObject.GetComponent<Health>();
                if (hh != null && !mtc.m_bdead)
                {
                    hh.MonsterDie();
                    Target = null;
                }
                return;
            }
        }
        // The cost is the buff-adjusted Consume truncated to int; example: 12.7 becomes 12. Only
        // ConsumeType 1 is charged here, and only when MP covers it.
        float consume = (int)m_CurSkillData.Consume;
        consume += BuffFixHeroAttrData((int)FossettedConfig.DAMAGEFIXTYPE.CON_HAO, consume);
        if (m_CurSkillData.ConsumeType == 1 && MP >= (int)consume)
        {
            int oldmp = MP;
            MP -= (int)consume;
        }
		m_EffectHitted = false;
        // An action id of -1 means no cooldown action is played.
        if ((int)m_CurSkillData.actionId != -1)
        {
            if (m_ActionManager == null)
            {
                ActionManager.Instance.PlayAction((int)m_CurSkillData.actionId);
            }
            else
            {
                m_ActionManager.PlayAction((int)m_CurSkillData.actionId);
            }
        }
        // Destination and movement are cleared so the action plays in place.
        SetEndPoint(Vector3.zero);
        if (null != m_Motor)
        {
            m_Motor.movementDirection = Vector3.zero;
        }

        int stAniID = GetCurrentSkillStId();

        if (stAniID != -1)
        {
            SetAnimationId(stAniID);
        }
        // The facing snaps to the last input direction at once, so a skill fires where the player
        // last pointed.
        if (m_LastMoveDir != Vector3.zero && null != m_Motor)
        {
            m_Motor.SetFaceDir(m_LastMoveDir, true);
        }
        // Peers learn of the cast only for attack or skill commands.
        if (m_CurrentCmd == PlayerCommond.ePC_skill || m_CurrentCmd == PlayerCommond.ePC_attack)
        {
            SendSkillEvent(m_CurAttackSkill);
        }
        // Without a start animation no event would end the action, so the command ends here.
        if (stAniID == -1)
        {
            m_CurrentCmd = PlayerCommond.ePC_idle;
            m_CurAttackSkill = -1;
        }
    }
    //上下左右的轴方向
    public void SetMoveDirByInput(Vector3 dir, bool end = false)
    {
        // Applies a stick or drag direction: ignored while jumping or not controllable (dying or
        // hurt), and the direction is normalised first.
        if (m_Motor.IsJump)
        {
            return;
        }
        
        if (!CanControl())
            return;
        
        dir.Normalize();

        
        // Direction input is switched only on the zero/non-zero transitions, so SendDirInput runs
        // once per start or stop.
        if(m_bDirInput)
        {
            if(dir == Vector3.zero)
            {
                m_bDirInput = false;
                SendDirInput(m_bDirInput, dir);
            }
        }
        else 
        {
            if(dir != Vector3.zero)
            {
                m_bDirInput = true;
                SendDirInput(m_bDirInput, dir);
            }
        }
        
        // During a continuous skill (skillOperatorType 1), Operation 1 lets input turn the caster
        // and Operation 2 turns and moves it.
        if (m_CurSkillData != null && m_CurSkillData.skillOperatorType == 1 && m_CurrentCmd == PlayerCommond.ePC_skill)
        {
            if (m_CurSkillData.Operation == 1)
            {
                m_Motor.SetFaceDir(dir, false);
            }
            else if (m_CurSkillData.Operation == 2)
            {
                m_Motor.SetFaceDir(dir, false);
                m_Motor.SetMoveDir(dir, false);
            }
        }
        // Any non-zero input cancels a pending ground pick and is consumed by that.
        if ((m_SkillState == eSkillState.eSS_SelectPos) && dir != Vector3.zero)
        {
            CancleSkillPosSelect();
            return;
        }
        // When not busy, stopping plays the stand clip and moving plays the run clip, with a
        // flattened direction sent to the motor for both movement and facing.
        if (m_CurrentCmd <= PlayerCommond.ePC_run)
        {
            if (!m_bDirInput)
            {
                if (m_nStandAniId != m_PlayerAni.GetAniState())
                {
                    SetAnimationId(m_nStandAniId, false, true);
                }
            }
            else
            {
                if (m_nRunAniId != m_PlayerAni.GetAniState())
                {
                    PlayRunAni();
                }

                dir.y = 0;
                dir.Normalize();
                m_Motor.SetMoveDir(dir, true);
                if (m_bDirInput)
                {
                    m_Motor.SetFaceDir(dir, false);
                }
            }
        }
        else if(m_bDirInput)
        {
            // When busy, input queues a run and keeps steering the motor so the run continues once
            // the action ends.
            m_NextCmd = PlayerCommond.ePC_run;
            m_Motor.SetMoveDir(dir, true);
        }
        m_LastMoveDir = dir;
    }
    public void SetEndPoint(Vector3 vec3)
    {
        // Ignored without a motor and while jumping; Vector3.zero clears the destination.
        if (null == m_Motor)
            return;
        if (m_Motor.IsJump)
        {
            return;
        }
        m_endPos = vec3;
        m_Motor.SetEndPos(m_endPos);
    }
    void UseInstantSkill(int nIdx)
    {
        // Instant item skill (index 5): needs potion uses left, a Type 1 skill, enough MP and a
        // usable skill. Inside a copy the use is counted in the evaluation, then one use is spent.
        if (ArenaManager.MyArenaManager.bcantmove)
        {
            return;
        }
        if (CopyManager.MyCopyManager.m_nUsePotionTime <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughPotionTime", null, true, 3, 0.2f, 0, 0.3f, 0);
            return;
        }

        skillsconfig sd = skillsconfig.dic[m_CurrentSkills[nIdx]];
        if (sd.Type != 1)
        {
            return;
        }
        if (!CheckSkillCost(sd))
        {
            return;
        }
        if (!Can_Use_Skill(sd.SkillID))
        {
            return;
        }
        if (CopyManager.MyCopyManager.m_nCurrentCopyID != 0)
        {
            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.Potion++;
        }
        CopyManager.MyCopyManager.m_nUsePotionTime--;
        ActionManager.Instance.PlayAction((int)skillsconfig.dic[m_CurrentSkills[nIdx]].actionId);
        SkillLogic sl = skillLogicManager.Instance().GetLogicByID((int)skillsconfig.dic[m_CurrentSkills[nIdx]].LogicID);
        if (null == sl)
        {
            return;
        }
        // Casts the skill logic at once with null in the first list and a list holding only this
        // object in the second; CheckHitted passes targets then friends in that order.
        List<GameObject> tars = new List<GameObject>();
        List<GameObject> friends = null;
        tars.Add(gameObject);
        sl.Init(friends, tars, gameObject, (skillsconfig)skillsconfig.dic[m_CurrentSkills[nIdx]], transform, null);
        sl.CastSkill(false);
    }

    public void CmdSkillsByIdx(int nIdx)
    {
        // Checks run in order: dying, empty skill list, index out of range, either jump flag.
        if (m_bDieing)
        {
            return;
        }
        if (m_CurrentSkills.Length <= 0)
        {
            return;
        }
        if (nIdx >= m_CurrentSkills.Length)
        {
            return;
        }
        if (m_Motor.IsJump || IsJump)
            return;
        // Index 5 routes to UseInstantSkill before the busy check, so it also works during an
        // attack or skill.
        if (nIdx == 5)
        {
            UseInstantSkill(nIdx);
            return;
        }
        if (m_CurrentCmd> PlayerCommond.ePC_attack)
            return;
        CmdSkills(nIdx);
    }

    /// <summary>
    /// Casts the first slot holding this skill id; an id not in the current set does nothing.
    /// </summary>
    public void CmdSkillsById(int nId)
    {
        if (m_bDieing)
        {
            return;
        }
        if (m_Motor.IsJump || IsJump)
            return;
        bool findid = false;
        int hitidx = -1;
        for (int i=0; i<m_CurrentSkills.Length; i++)
        {
            if (m_CurrentSkills[i] == nId)
            {
                findid = true;
                hitidx = i;
                break;
            }
        }
        if (findid)
        {
            CmdSkills(hitidx);
        }
    }
    public float GetSkillDistanceByIdx(int nidx)
    {
        skillsconfig sd = skillsconfig.dic[m_CurrentSkills[nidx]];
        return sd.Distance;
    }
    void CmdSkills(int nidx)
    {
        // Hides the path marker first, then drops the command while hurt, dying, jumping or for an
        // index out of range.
        PathControllerManager.Me.ShowPoint(false);
        if (m_bHurting)
        {
            return;
        }
        if (m_bDieing)
        {
            return;
        }
        if (m_Motor.IsJump || IsJump)
            return;
        if (nidx >= m_CurrentSkills.Length)
        {
            return;
        }
        // An empty slot (id 0) ends the current command.
        if (m_CurrentSkills[nidx] == 0)
        {
            m_NextCmd = PlayerCommond.ePC_idle;
            EndOfCmd();
            return;
        }

        // In challenge mode, slots beyond index 5 are battle strategies; strategy nidx - 6 must
        // still be usable.
        if (CopyManager.MyCopyManager.m_bIsInChallenge && nidx>5 && !CopyManager.MyCopyManager.BattleStrategyCanUse(nidx - 6))
        {
            return;
        }
        skillsconfig sd;
        if (!skillsconfig.dic.TryGetValue(m_CurrentSkills[nidx], out sd))
        {
            return;
        }
        // Only Type 1 skills are cast from slots.
        if (sd.Type != 1)
        {
            return;
        }
        if (!CheckSkillCost(sd))
        {
            return;
        }
        if (!Can_Use_Skill(sd.SkillID))
        {
            return;
        }
        DebugLog("CmdSkills");
        // When free, a SelectPos skill waits for a ground pick in idle with movement stopped, and
        // any other skill casts now; when busy the skill is queued and picked up at the next
        // animation end.
        if (m_CurrentCmd <= PlayerCommond.ePC_attack)
        {
            if (sd.SelectPos != 0)
            {
                StopMove();
                m_curSelectPosSkill = nidx;
                BeginSkillPosSelect();
                m_CurrentCmd = PlayerCommond.ePC_idle;
            }
            else
            {
                CastSkills(nidx);
            }
        }
        else
        {
            m_lastCmdTime = Time.time;
            m_NextCmd = PlayerCommond.ePC_skill;
            m_nCmdSkillIdx = nidx;
        }
    }

    void CastSkills(int nIdx)
    {
        if (m_SkillState == eSkillState.eSS_SelectPos)
        {
            CancleSkillPosSelect();
        }


        //jump doesn't respond to cmd
        if (m_Motor.IsJump || IsJump)
            return;
        
        // A skill cannot start while another skill is running; that command is ended instead.
        if (m_CurrentCmd > PlayerCommond.ePC_attack)
        {
            EndOfCmd();
            return;
        }

        m_curSkillIdx = nIdx;
        m_CurAttackSkill = m_CurrentSkills[m_curSkillIdx];
        m_CurSkillData = (skillsconfig)skillsconfig.dic[m_CurAttackSkill];

        m_CurrentCmd = PlayerCommond.ePC_skill;
        StopAutoPath();
        BeginAction();

        //this is continued skill
        if (m_CurSkillData.skillOperatorType == 1)
        {
            // Continuous skills repeat ContinueHurt every Interval seconds starting now;
            // ContinueHurt stops itself after ContinuousTime.
            InvokeRepeating("ContinueHurt", 0, m_CurSkillData.Interval);
            m_ContinueStartTime = Time.time;
        }

        // Using a strategy slot in a challenge reports strategy nIdx - 6 to the server, if the
        // network is up.
        if (CopyManager.MyCopyManager.m_bIsInChallenge && nIdx >5)
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.NetWork_ShiLian_CostCeLue(nIdx-6);
            }
        }
    }

    public void ContinueHurt()
    {
        // Stops the repetition on death, on a CANT_USESKILL buff or after ContinuousTime.
        // Cancelling does not return, so that last tick still runs the throttle and hit check
        // below.
        if (m_bDieing)
        {
            CancelInvoke("ContinueHurt");
        }
		if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            CancelInvoke("ContinueHurt");
            EndOfCmd();
        }
        if ((Time.time - m_ContinueStartTime) >= m_CurSkillData.ContinuousTime)
        {
            CancelInvoke("ContinueHurt");
			
			// A queued run, outside auto battle, starts through AToSAniEnd when the skill ends;
			// otherwise the command simply ends.
			if (m_NextCmd == PlayerCommond.ePC_run && !m_bAutoFighting)
			{
				AToSAniEnd();
			}
			else
			{
				EndOfCmd();
			}
        }
        // A tick arriving less than 90% of Interval after the last hit is skipped. Example:
        // Interval 0.5 and ContinuousTime 3 hit at about 0, 0.5, 1, 1.5, 2, 2.5 and 3 s.
        if (m_ContinueLastTime != 0 && (Time.time - m_ContinueLastTime) < m_CurSkillData.Interval * 0.9f)
        {
            return;
        }
        m_ContinueLastTime = Time.time;

        CheckHitted(m_CurSkillData.RangeType, m_CurSkillData.Distance, m_CurSkillData.Cos);
    }
    public void CheckHitted(int nType, float fDist, float nFanDegree)
    {
        // In a network game after PK, remote players do not simulate hits.
        if (m_NetGame && ArenaManager.MyArenaManager.pkEnd && !m_bIsMaster)
        {
            //net mode , not simulated any more
            return;
        }

        TargetsFindLogic t = FindLogicManager.Instance().GetLogicByID(nType);
        if (null == t)
        {
            return;
        }
        // Layer 9 characters start with layers 12 and 8 and others with 12 and 9; the SetFindLayer
        // calls below then replace the mask per list.
        int layer = 0;
        if(base.gameObject.layer == 9)
        {
            layer = (1 << 12) + (1 << 8);
        }
        else
        {
            layer = (1 << 12) + (1 << 9);
        }
        if (Target != null)
        {
            t.Init(layer, Target.transform);
        }
        else
        {
            t.Init(layer, null);
        }
        SkillLogic sl = skillLogicManager.Instance().GetLogicByID((int)m_CurSkillData.LogicID);
        if (null == sl)
        {
            return;
        }
        List<GameObject> targs = null; //目标 
        List<GameObject> friends = null; // 友方 
        // nFriendType 0 finds both enemies and friends, -1 only enemies and 1 only friends.
        if (m_CurSkillData.nFriendType == 0)
        {
            t.SetFindLayer(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(MyselfLayer));
            targs = t.Find(gameObject, nType, fDist, nFanDegree);
            t.SetFindLayer(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(MyselfLayer));
            friends = t.Find(gameObject, nType, fDist, nFanDegree);
        }
        else if (m_CurSkillData.nFriendType == -1)
        {
            t.SetFindLayer(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(MyselfLayer));
            targs = t.Find(gameObject, nType, fDist, nFanDegree);
        }
        else if (m_CurSkillData.nFriendType == 1)
        {
            t.SetFindLayer(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(MyselfLayer));
            friends = t.Find(gameObject, nType, fDist, nFanDegree);
        }
        //need to add the target on the list;
        if (m_CurSkillData.nNeedAddTarget == 1 || skillsconfig.dic[m_CurAttackSkill].nNeedAddTarget == 1)
        {
            // Skills flagged to need a target pick one when none is set and no run is queued: the
            // first hit that is not on the monster layer, not this object and still alive.
            if (Target == null)
            {
                if (m_NextCmd != PlayerCommond.ePC_run)
                {
                    if (null == Target && null != targs && targs.Count > 0)
                    {
                        for (int i = 0; i < targs.Count; ++i)
                        {
                            if (Target != null)
                            {
                                break;
                            }
                            if (targs[i].layer != (int)(LAYERENUM.layer_Monster))
                            {
                                if(targs[i] != base.gameObject)
                                {
                                    Health enemyHealth = targs[i].GetComponent<Health>();
                                    if(enemyHealth != null && enemyHealth.health > 0)
                                        Target = targs[i];
                                }
                            }
                        }
                    }
                    if (null == targs || targs.Count == 0)
                    {
                        if (null != Target)
                        {
                            targs.Add(Target);
                        }
                    }
                }
            }
        }

        // Skill levels default to null for skills missing from m_SkillLv.
        int[] levels = null;
        m_SkillLv.TryGetValue((int)m_CurSkillData.SkillID, out levels);

        sl.Init(targs, friends, gameObject, (skillsconfig)m_CurSkillData, transform, levels);
        sl.CastSkill(false);
    }
    public void AttackWalkStart()
    {
        StopAutoPath();
        // Animation-driven lunge: speed factor and friction come from the current animation, and
        // the motor moves along the facing. A non-zero m_SpeedAddjuest is what many methods test
        // to ignore input during this walk.
        float ratio = m_PlayerAni.GetLastAniWalkSpeedFactor();
        float fric = m_PlayerAni.GetLastAniWalkFriction();
        m_Motor.m_SpeedAddjuest = ratio;
        m_Motor.m_friction = fric;
        m_Motor.movementDirection = m_Motor.facingDirection;
    }
    public void AttackAniBeginPause()
    {
        // Pause is allowed only between AttackAniBeginPause and AttackAniEndPause; ending the
        // window resumes the animation.
        m_bCanPause = true;
    }
    public void AttackAniEndPause()
    {
        m_bCanPause = false;
        m_PlayerAni.Continue();
    }
    public void AttackAniPause()
    {
        if (m_bCanPause)
        {
            m_PlayerAni.Pause();
        }
    }
    public void AttackAniContinue()
    {
        m_PlayerAni.Continue();
    }
    public void AttackWalkEnd()
    {
        // A negative walking speed (backward lunge) also clears the motor's speed, then friction
        // returns to 4.8 and movement stops.
        if (m_Motor.walkingSpeed < 0)
        {
            CharacterMovementMotor cmm = gameObject.GetComponent<CharacterMovementMotor>();
            if (cmm)
                cmm.ClearSpeed();
        }
        m_Motor.m_SpeedAddjuest = 0f;
        m_Motor.m_friction = 4.8f;
        m_Motor.movementDirection = Vector3.zero;
    }
    void PerformCmd(PlayerCommond eCmd,int nCmdIdx)
    {
        // A pending ground pick survives command changes; any other skill state is cleared.
        if (m_SkillState != eSkillState.eSS_SelectPos)
        {
            m_SkillState = eSkillState.eSS_None;
        }
        m_CurrentCmd = eCmd;
		DebugLog("PerformCmd");
        if (m_CurrentCmd == PlayerCommond.ePC_attack)
        {
            // An attack step past the end of m_Attacks or with no config does nothing further.
            if (nCmdIdx >= m_Attacks.Length)
                return;
            m_curAttackIdx = nCmdIdx;
            m_CurAttackSkill = m_Attacks[m_curAttackIdx];
            if (!skillsconfig.dic.TryGetValue(m_CurAttackSkill, out m_CurSkillData))
            {
                return;
            }
            BeginAction();
        }
        else if (m_CurrentCmd == PlayerCommond.ePC_skill)
        {
            m_nCmdSkillIdx = nCmdIdx;
            CastSkills(m_nCmdSkillIdx);
        }
        // The command is no longer pending, so its queue time is cleared.
        m_lastCmdTime = 0;
    }
    public void EndOfCmd()
    {
        m_MouseDownTick = 0;
        // Returns to idle; the stand clip, cleared destination and stopped motor are applied only
        // when neither stand clip is already playing. The city uses m_nStandAniId and elsewhere
        // m_nStandAniId2.
        if (m_SkillState != eSkillState.eSS_SelectPos)
        {
            m_SkillState = eSkillState.eSS_None;
        }
        m_CurrentCmd = PlayerCommond.ePC_idle;
        IsJump = false;
        if (m_nStandAniId != m_PlayerAni.GetAniState() && m_nStandAniId2 != m_PlayerAni.GetAniState())
        {
            SetAnimationId(SceneDefine.instance.m_bCity ? m_nStandAniId : m_nStandAniId2);
            SetEndPoint(Vector3.zero);
            m_Motor.SetMoveDir(Vector3.zero, true);
        }
    }
    float m_LastTime = -1f;
    public void IdlecAniEnd()
    {
        if (m_bDieing)
        {
            return;
        }
        if (m_CurrentCmd != PlayerCommond.ePC_idle)
        {
            return;
        }
        // Measures from the clip's BeginTime on the first call; until m_nStandSwitchTime has
        // passed, the current idle clip restarts. Example: switch time 1, BeginTime 10.0: ends at
        // 10.6 replay, at 11.2 the stand clip plays and the timer resets to -1.
        m_LastTime = m_LastTime <= 0 ? m_PlayerAni.BeginTime : m_LastTime;
        if ((Time.time - m_LastTime) < m_nStandSwitchTime)
        {
            m_PlayerAni.SetAniState(m_PlayerAni.GetAniState(), false, true);
            return;
        }
        m_LastTime = -1f;
        SetAnimationId(m_nStandAniId);
    }
    public void AttackAniEnd()
    {
        if (m_bDieing)
        {
            return;
        }
        // A queued attack advances the combo while steps remain; example: with three attacks, step
        // 1 with an attack queued goes to step 2 and the queue empties.
        if (m_CurrentCmd == PlayerCommond.ePC_attack && m_NextCmd == PlayerCommond.ePC_attack
            && m_curAttackIdx < (m_Attacks.Length - 1))
        {
            PerformCmd(PlayerCommond.ePC_attack, m_curAttackIdx + 1);
            m_NextCmd = PlayerCommond.ePC_idle;
            return;
        }
        if (m_CurrentCmd == PlayerCommond.ePC_attack)
        {
            if (m_NextCmd == PlayerCommond.ePC_idle || m_NextCmd == PlayerCommond.ePC_run)
            {
                // Without a queued attack, the combo still advances when Attack finds the hero's
                // target in range. Otherwise the end clip plays if the skill has one, else the
                // next step is performed anyway.
                if (m_curAttackIdx < (m_Attacks.Length - 1))
                {
                    //perform attack idx
                    if (Attack(m_curAttackIdx + 1))
                    {
                        m_NextCmd = PlayerCommond.ePC_idle;
                        return;
                    }
                    if (GetCurrentSkillEDId() > 0)
                    {
                        m_Motor.SetMoveDir(Vector3.zero, true);
                        SetAnimationId(GetCurrentSkillEDId());
                        return;
                    }
                    PerformCmd(PlayerCommond.ePC_attack, m_curAttackIdx + 1);
                    m_NextCmd = PlayerCommond.ePC_idle;
                    return;
                }
                // On the last step, an end clip takes over if the skill has one; without one the
                // code falls through to EndOfCmd.
                if (GetCurrentSkillEDId() > 0)
                {
                    m_Motor.SetMoveDir(Vector3.zero, true);
                    SetAnimationId(GetCurrentSkillEDId());
                    return;
                }
            }
        }
        // A skill chains into a queued skill; otherwise only its end clip plays and the command
        // stays ePC_skill.
        if (m_CurrentCmd == PlayerCommond.ePC_skill)
        {
            if (m_NextCmd == PlayerCommond.ePC_skill)
            {
                PerformCmd(m_NextCmd, m_nCmdSkillIdx);
                return;
            }
            if (GetCurrentSkillEDId() > 0)
            {
                SetAnimationId(GetCurrentSkillEDId());
            }
            return;
        }
        // From idle or run, a queued attack starts at step 0 and a queued skill at its stored
        // index; otherwise an end clip plays, or the queued command is performed.
        if (m_NextCmd > PlayerCommond.ePC_idle)
        {
            if (m_NextCmd == PlayerCommond.ePC_attack)
            {
                PerformCmd(m_NextCmd, 0);
                return;
            }
            if (m_NextCmd == PlayerCommond.ePC_skill)
            {
                PerformCmd(m_NextCmd, m_nCmdSkillIdx);
                return;
            }
            if (GetCurrentSkillEDId() > 0)
            {
                SetAnimationId(GetCurrentSkillEDId());
            }
            else
            {
                PerformCmd(m_NextCmd, 0);
            }
        }
        UTools.__LogInfo("+++++++++++++++++++++++++++OUTOUTOUTOUTOUTOUT++++++++++++++++++++++++++++++++");
        EndOfCmd();
    }

    bool Attack(int index)
    {
        if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return false;
        }
        // Only the local hero continues combos on its own, and only against its current target on
        // layer 9 inside the default distance; treasure cases are excluded.
        if (gameObject == Hero.MyHero.heroObj)
        {
            Collider[] col = Physics.OverlapSphere(m_transform.position, GetDefautlSkillDistance(), 1 << 9);
            if (col.Length > 0)
            {
                Transform tran = null;
                foreach (Collider c in col)
                {
                    if (c.gameObject == Target && c.tag != "TreasureCase")
                    {
                        tran = c.transform;
                        break;
                    }
                }
                if (null != tran)
                {
                    Vector3 curPos = m_transform.position;
                    Vector3 target = Target.transform.position;
                    target.y = curPos.y;
                    SetFaceDir(target - curPos, true);
                    PerformCmd(PlayerCommond.ePC_attack, index);
                    return true;
                }
            }
        }
        return false;
    }
    public void AToSAniEnd()
    {
        // Queued commands within m_CmdCanDelay seconds of queueing are performed. Example: queued
        // at 5.00 and ending at 5.05 performs it; at 5.30 only a queued run survives and
        // everything else is dropped.
        if (m_NextCmd > PlayerCommond.ePC_idle)
        {
            if ((Time.time - m_lastCmdTime) < m_CmdCanDelay)
            {
                if (m_NextCmd == PlayerCommond.ePC_attack)
                {
                    PerformCmd(m_NextCmd, 0);
                    return;
                }
                else if (m_NextCmd == PlayerCommond.ePC_skill)
                {
                    PerformCmd(m_NextCmd, m_nCmdSkillIdx);
                    return;
                }
                else if (m_NextCmd == PlayerCommond.ePC_run && m_endPos != Vector3.zero)
                {
                    m_CurrentCmd = m_NextCmd;
                    PlayerNoramlRun(m_endPos);
                    return;
                }
            }
            else
            {
                // A late queued run restarts as a plain move without a target, or as an attack run
                // with one.
                if (m_NextCmd == PlayerCommond.ePC_run && m_endPos != Vector3.zero)
                {
                    m_CurrentCmd = m_NextCmd;
                    if (Target == null)
                    {
                        PlayerNoramlRun(m_endPos);
                    }
                    else
                    {
                        PlayerAttackRun(m_endPos);
                    }
                    return;
                }
                m_NextCmd = PlayerCommond.ePC_idle;
                m_lastCmdTime = 0;
                EndOfCmd();
                return;
            }
        }
        EndOfCmd();
    }
    
    public void RightMouseDown()
    {
    }
    public void RightMouseUp()
    {
    }
    public void EndHurted()
    {
        // Hurt recovery ends the command, except while dying or celebrating a victory.
        if (m_bDieing)
        {
            return;
        }
        if (m_bVictory)
        {
            return;
        }
        m_bHurting = false;
        EndOfCmd();
    }
    /// <summary>
    /// Animation event that applies the current skill's hit once; ignored while dying.
    /// </summary>
    public void DoAttackDmg()
    {
        if (m_bDieing)
        {
            return;
        }
        CheckHitted(m_CurSkillData.RangeType, m_CurSkillData.Distance, m_CurSkillData.Cos);
    }
    public void OnLoaded(UnityEngine.Object go, object args)
    {
		// Bullet prefab callback. The flag from nParam1[0] == 0 is passed on as bNeedTrans.
		bool bFriend = ((int)m_CurSkillData.nParam1[0]) == 0;
        
        // Damage rate: nDamageUpPer plus AttrAdd at the player's level of each type 0 focus,
        // divided by 100. Example: 120 plus a focus bonus of 15 gives 1.35.
        m_HurtRate = (float)m_CurSkillData.nDamageUpPer;
        SkillFocusConfig skillFocus = null;
        PSkill skill = m_PcRoleData.DataRaw.GetSkill((int)m_CurSkillData.SkillID);
        for (int i = 0; i < m_CurSkillData.SkillFocus.Length; i++)
        {
            if (SkillFocusConfig.dic.TryGetValue((int)m_CurSkillData.SkillFocus[i], out skillFocus))
            {
                if (skillFocus.FocusType == 0 && m_SkillLv.ContainsKey((int)m_CurSkillData.SkillID))
                {
                    m_HurtRate += SkillFocusConfig.dic[(int)m_CurSkillData.SkillFocus[i]].AttrAdd[m_SkillLv[(int)m_CurSkillData.SkillID][i + 1]];
                }
            }
        }
        m_HurtRate = m_HurtRate / 100.0f;
        // Flat bonus damage is nParam5 at the skill's level, or 0 when the skill is unknown or the
        // level lies past the table.
        int lvpos = null != skill ? skill.m_nSkillLevel : 0;
        int addDamage = m_CurSkillData.nParam5.Length > lvpos ? (int)m_CurSkillData.nParam5[lvpos] : 0;
        int[] pskz = null;
        m_SkillLv.TryGetValue((int)m_CurSkillData.SkillID, out pskz);
        Bullet_Loaded((GameObject)go, (int)m_CurSkillData.bullet_num, (float)m_CurSkillData.bullet_angle, m_CurSkillData.sz_bindNode, m_HurtRate, pskz, 0, bFriend, addDamage);
    }

    public void Do_Bullet_Loaded(float hurtRate = 1f)
    {
        if (!CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return;
        }
        // Fire state is reset before the prefab request, so a fire event arriving during loading
        // is recorded for Bullet_Loaded.
        CanFire = false;
        m_HurtRate = hurtRate;

        int nEffectId = GetEffectId();
        SkillPrefabConfig spc;
        if (SkillPrefabConfig.dic.TryGetValue(nEffectId, out spc))
        {
            ResourceManager.MyResMgr.AddRequest(spc.m_Name, "Effect", OnLoaded, null);
        }
        else
        {
            UTools.__LogWarning(" GetEffectId = " + nEffectId + "skill:" + m_CurSkillData.SkillName);
        }
    }
    public void Do_Bullet_Fire()
    {
        // Releases bullets already parented to the character: each is detached and enabled. When
        // the prefab has not arrived yet, the bind-node pose is recorded with fire type 0 so
        // Bullet_Loaded fires on arrival.
        m_bBulletRelease = 2; 
		SimpleBullet[] bullets = gameObject.GetComponentsInChildren<SimpleBullet>();
		if(bullets != null && bullets.Length > 0)
		{
			foreach (SimpleBullet newed in bullets)
			{
				if (newed.m_bNeedTrans)
				{
					// A lone bullet that needs turning with a target gets its right axis pointed
					// from the target toward itself, flattened.
					if (Target != null && bullets.Length == 1)
					{
						Vector3 pos = newed.transform.position - Target.transform.position;
						pos.y = 0;
						newed.transform.right = pos;
					}
				}
				newed.transform.parent = null;
				newed.enabled = true;
			}
            CanFire = false;
		}
		else
		{
			Transform tran = m_transform;
			Transform[] children = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				if (child.name == m_CurSkillData.sz_bindNode)
				{
					tran = child;
                    m_FirePos = tran.position;
                    m_FireQuatation = tran.rotation;
				    break;
				}
			}
            
            CanFire = true;
            bullet_FireType = 0;
        }
    }
    /// <summary>
    /// Deferred fire for type 0: the bullets are detached and moved to the pose saved when the fire
    /// event came.
    /// </summary>
    public void Do_Bullet_FireLoaded()
    {
        m_bBulletRelease = 2;
        SimpleBullet[] bullets = gameObject.GetComponentsInChildren<SimpleBullet>();
        if (bullets != null && bullets.Length > 0)
        {
            foreach (SimpleBullet newed in bullets)
            {
                newed.transform.parent = null;
                newed.enabled = true;
                newed.transform.position = m_FirePos;
                newed.transform.rotation = m_FireQuatation;
            }
            CanFire = false;
        }
    }
    
    /// <summary>
    /// Deferred fire for type 1: saved pose first, then the right axis points away from targetPos.
    /// </summary>
    public void Do_Bullet_Fire2Loaded()
    {
        m_bBulletRelease = 2; 
        SimpleBullet[] bullets = gameObject.GetComponentsInChildren<SimpleBullet>();
        if (bullets != null && bullets.Length > 0)
        {
            foreach (SimpleBullet newed in bullets)
            {
                newed.transform.position = m_FirePos;
                newed.transform.rotation = m_FireQuatation;
                newed.transform.parent = null;
                Vector3 fth = targetPos - newed.transform.position;
                newed.transform.right = -fth;
                newed.enabled = true;
            }
            CanFire = false;
        }
    }
    
    /// <summary>
    /// Fire type 1: each bullet's right axis points from targetPos toward the bullet instead of the
    /// target object; without loaded bullets the pose is saved for Bullet_Loaded.
    /// </summary>
    public void Do_Bullet_Fire2()
    {
        m_bBulletRelease = 2; 
        SimpleBullet[] bullets = gameObject.GetComponentsInChildren<SimpleBullet>();
        if (bullets != null && bullets.Length > 0)
        {
            foreach (SimpleBullet newed in bullets)
            {
                newed.transform.parent = null;
                Vector3 fth = targetPos - newed.transform.position;
                newed.transform.right = -fth;
                newed.enabled = true;
            }
            CanFire = false;
        }
		else
		{
			Transform tran = m_transform;
			Transform[] children = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				if (child.name == m_CurSkillData.sz_bindNode)
				{
					tran = child;
                    m_FirePos = tran.position;
                    m_FireQuatation = tran.rotation;
					break;
				}
			}
			CanFire = true;
            bullet_FireType = 1;
        }
    }

    /// <summary>
    /// Reads curEffectSet when the load completes, so it uses whatever HitSetEffect stored last;
    /// the effect attaches to that bind node, or the root when none matches.
    /// </summary>
    void OnHitSetEffectLoaded(UnityEngine.Object go, object args)
    {
        //根据配置表的bingnodename来绑定
        Transform tran = m_transform;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.name == curEffectSet.m_bindNode)
            {
                tran = child;
                break;
            }
        }
        GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, tran.position, Quaternion.identity);
        newed.SetActive(true);
        //bind newed to the character
        newed.transform.parent = tran;
        newed.transform.localPosition = Vector3.zero;
        newed.transform.localRotation = Quaternion.identity;
        newed.transform.localScale = Vector3.one;
        // Each spawned effect carries an AutoDestroy component, adding one when the prefab lacks
        // it.
        AutoDestroy ad = newed.GetComponent<AutoDestroy>();
        if (null == ad)
        {
            ad = newed.AddComponent<AutoDestroy>();
        }
    }
    public void HitSetEffect(int id)
    {
        // Effect sets come from the player animation; an unknown id does nothing.
        EffectSet eff = m_PlayerAni.GetEffectSetById(id);
        if (eff == null)
        {
            return;
        }
        curEffectSet = eff;
        string sPrefabName = SkillPrefabConfig.dic[eff.m_effectId].m_Name;
        ResourceManager.MyResMgr.AddRequest(sPrefabName, "Effect", OnHitSetEffectLoaded, null);
    }

    void OnHitEffectLoaded(UnityEngine.Object go, object arg)
    {
        // Marks the effect as spawned so a continuous skill does not spawn it again on each tick.
        m_EffectHitted = true;
        //根据配置表的bingnodename来绑定
        Transform tran = m_transform;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.name == m_CurSkillData.sz_bindNode)
            {
                tran = child;
                break;
            }
        }
        GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, tran.position, Quaternion.identity);
        newed.SetActive(true);
        //bind newed to the character
        newed.transform.parent = tran;
        newed.transform.localPosition = Vector3.zero;
        newed.transform.localRotation = Quaternion.identity;
        newed.transform.localScale = Vector3.one;
        AutoDestroy ad = newed.GetComponent<AutoDestroy>();
        if (null == ad)
        {
            ad = newed.AddComponent<AutoDestroy>();
        }
    }


    public void HitEffect()
    {
		// Continuous skills spawn their hit effect only once until BeginAction or SkillInput
		// clears the flag.
		if ((int)m_CurSkillData.skillOperatorType == 1 && m_EffectHitted)
		{
			return;
		}
		
        int nEffectId = GetEffectId();
        if (!SkillPrefabConfig.dic.ContainsKey(nEffectId))
        {
            return;
        }
        string sPrefabName = SkillPrefabConfig.dic[nEffectId].m_Name;
        ResourceManager.MyResMgr.AddRequest(sPrefabName, "Effect", OnHitEffectLoaded, null);
    }

    void PlaySound3()
    {
        // Only the master plays the current animation set's sound, at the configured volume.
        if(!isMaster)
        {
            return;
        }
        AnimationSet aset = m_PlayerAni.LastAniSet;
        if (aset.m_playSound != null && aset.m_playSound.sound >= 0 && AudioConfig.dic.ContainsKey(aset.m_playSound.sound))
        {
            AudioConfig ac = AudioConfig.dic[aset.m_playSound.sound];
            ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnPlaySound3, ac.m_Volume);
        }
    }
    void OnPlaySound3(UnityEngine.Object clip, object arg)
    {
        if(null != gameObject)
            NGUITools.PlaySound((AudioClip)clip, (float)arg,gameObject);
    }
    /// <summary>
    /// The two sound ids come from the current skill by sex; 3D clips play at this object and 2D
    /// clips without a position.
    /// </summary>
    public void PlaySound1()
    {
        if (!AudioConfig.dic.ContainsKey(GetSoundId1()))
        {
            return;
        }
        AudioConfig ac = AudioConfig.dic[GetSoundId1()];
        if (ac != null)
        {
            if (ac.m_Is3D == 1)
            {
                ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnPlay3dSound, ac.m_Volume);
            }
            else
            {
                ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnPlay2dSound, ac.m_Volume);
            }
        }
    }

    public void PlaySound2()
    {
        if (!AudioConfig.dic.ContainsKey(GetSoundId2()))
        {
            return;
        }
        AudioConfig ac = AudioConfig.dic[GetSoundId2()];
        if (ac != null)
        {
            if (ac.m_Is3D == 1)
            {
                ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnPlay3dSound, ac.m_Volume);
            }
            else
            {
                ResourceManager.MyResMgr.AddRequest(ac.m_Name, "Audio", OnPlay2dSound, ac.m_Volume);
            }
        }
    }
    void OnPlay3dSound(UnityEngine.Object clip, object arg)
    {
        if(null != gameObject)
            NGUITools.PlaySound((AudioClip)clip, (float)arg,gameObject);
    }
    void OnPlay2dSound(UnityEngine.Object clip, object arg)
    {
        if (null != gameObject)
            NGUITools.PlaySound((AudioClip)clip, (float)arg);
    }
    public void Bullet_Loaded(GameObject go, int num, float angle, string bindNode, float hurtRate, int[] level, int nCount = 0, bool bNeedTrans =true,int addDamage = 0)
    {
        // Spawns bullets from the loaded prefab at the bind node (or the root) disabled, so they
        // wait for a fire event. Damage is base attack times hurtRate, plus addDamage for a single
        // bullet.
        Transform tran = m_transform;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.name == bindNode)
            {
                tran = child;
                break;
            }
        }

        if (num <= 1)
        {
            //single
            GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, tran.position, Quaternion.identity);
            if (newed == null)
            {
                return;
            }
            newed.SetActive(true);
            SimpleBullet newedBullet = newed.GetComponent<SimpleBullet>();
            if (null == newedBullet)
            {
                newedBullet = newed.AddComponent<SimpleBullet>();
            }
            // Kept disabled and parented so the bullet follows the hand until Do_Bullet_Fire
            // releases it.
            newedBullet.enabled = false;

            //bullet 的时候才这样做
            newed.transform.parent = tran;
            newed.transform.localPosition = Vector3.zero;
            newed.transform.localRotation = Quaternion.identity;
            newed.transform.localScale = Vector3.one;
            newedBullet.AttackType = m_CurSkillData.Attribute;
            newedBullet.damageValue = GetBaseAttackValue() * hurtRate + addDamage;
            newedBullet.dist = m_CurSkillData.Distance;
            newedBullet.m_Shooter = gameObject;
            newedBullet.speed = (float)m_CurSkillData.speed;
            newedBullet.lifeTime = m_CurSkillData.lifeTime;
            newedBullet.m_Gravity = m_CurSkillData.m_Gravity;
            newedBullet.m_ShoujiEffectID = m_CurSkillData.id_effect_shouji;
            newedBullet.m_ShoujiAudioID = m_CurSkillData.id_audio_shouji;
            newedBullet.m_bNeedTrans = bNeedTrans;
			newedBullet.Target = Target == null ? null : Target.transform;
			newedBullet.cos = m_CurSkillData.Cos;
            newedBullet.rangeType = m_CurSkillData.RangeType;
            newedBullet.damageradiu = m_CurSkillData.damageRadius;
            newedBullet.m_curSkillID = m_CurSkillData.SkillID;
            // Missing levels become four zeros.
            newedBullet.level = null != level ? level : new int[4];
            
            // The start point is the picked ground point for SelectPos skills, else the target
            // position when there is one.
            if (m_CurSkillData.SelectPos != 0)
            {
                newedBullet.StartPositon = m_PosSelect;
            }
            else if (Target != null)
            {
                newedBullet.StartPositon = Target.transform.position;
            }
            
            // Marks a pending release, which FixedUpdate fires once the attack or skill ends.
            m_bBulletRelease = 1;
        }
        else
        {
            // Fan of num bullets spread evenly across angle degrees about the up axis. Example:
            // angle 60 and 3 bullets give 30, 0 and -30; 5 bullets over 40 give 20, 10, 0, -10 and
            // -20.
            float half = angle / 2.0f;
            float sg = angle / (num - 1);
            for (int idx = 0; idx < num; idx++)
            {
                GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, tran.position, Quaternion.identity);
                newed.SetActive(true);
                SimpleBullet newedBullet = newed.GetComponent<SimpleBullet>();
                if (null == newedBullet)
                {
                    newedBullet = newed.AddComponent<SimpleBullet>();
                }
                newedBullet.enabled = false;

                newed.transform.parent = tran;
                //bullet 的时候才这样做
                newed.transform.parent = tran;
                newed.transform.localPosition = Vector3.zero;
                newed.transform.localRotation = Quaternion.identity;
         
                newed.transform.localScale = Vector3.one;
                float curDeg = half - sg * idx;
                newed.transform.localRotation = Quaternion.AngleAxis(curDeg, Vector3.up);
                newedBullet.AttackType = m_CurSkillData.Attribute;
                newedBullet.damageValue = GetBaseAttackValue() * hurtRate;
                newedBullet.dist = m_CurSkillData.Distance;
                newedBullet.m_Shooter = gameObject;
                newedBullet.lifeTime = m_CurSkillData.lifeTime;
                newedBullet.speed = (float)m_CurSkillData.speed;
                newedBullet.m_Gravity = m_CurSkillData.m_Gravity;
                newedBullet.m_ShoujiEffectID = m_CurSkillData.id_effect_shouji;
                newedBullet.m_ShoujiAudioID = m_CurSkillData.id_audio_shouji;
                if (Target != null)
                {
					newedBullet.Target = Target.transform;
				}
				newedBullet.cos = m_CurSkillData.Cos;
                newedBullet.rangeType = m_CurSkillData.RangeType;
                newedBullet.damageradiu = m_CurSkillData.damageRadius;
                newedBullet.m_curSkillID = m_CurSkillData.SkillID;
                if (m_CurSkillData.SelectPos != 0)
                {
                    newedBullet.StartPositon = m_PosSelect;
                }
                else if (Target != null)
                {
                    newedBullet.StartPositon = Target.transform.position;
                }
            }
            m_bBulletRelease = 1;

        }
        // A fire event that arrived before loading fires the new bullets now with the recorded
        // fire type.
        if (CanFire)
        {
            switch (bullet_FireType)
            {
                case 0:
                    Do_Bullet_FireLoaded();
                    break;
                case 1:
                    Do_Bullet_Fire2Loaded();
                    break;
            }
        }

    }
    void SendSkillEvent(int nSkillID)
    {
        // Master or enemy controllers in a network game broadcast the cast with the target's
        // player id (-1 for no target or a non-player), the skill id, targetPos and the facing x
        // and z.
        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Cast_Skill);
                if (null != Target)
                {
                    RoleData role = Target.gameObject.GetComponent<RoleData>();
                    if (role == null)
                    {
                        data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(-1));
                    }
                    else
                    {
                        data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(role.nPlayerId));
                    }
                }
                else
                {
                    data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(-1));
                }
                data.HashData.Add((byte)RaiseEventDataType.SkillID, nSkillID);
				m_SelectPosData[0] = targetPos.x;
				m_SelectPosData[1] = targetPos.y;
				m_SelectPosData[2] = targetPos.z;
                data.HashData.Add((byte)RaiseEventDataType.targetPos, m_SelectPosData);
                m_skillFacing[0] = m_Motor.facingDirection.x;
                m_skillFacing[1] = m_Motor.facingDirection.z;
                data.HashData.Add((byte)RaiseEventDataType.Skill_Face_Dir, m_skillFacing);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    void SendAttackEvent()
    {
        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Attack);
                // The attack event carries only the target player id (-1 when absent or not a
                // player) and the facing x and z.
                if (null == Target)
                {
                    data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(-1));
                }
                else
                {
                    RoleData role = Target.gameObject.GetComponent<RoleData>();
                    if (role == null)
                    {
                        data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(-1));
                    }
                    else
                    {
                        data.HashData.Add((byte)RaiseEventDataType.Target_PlayerID, (Int16)(role.nPlayerId));
                    }
                }
                float[] ffir = new float[2];
                ffir[0] = m_Motor.facingDirection.x;
                ffir[1] = m_Motor.facingDirection.z;
                data.HashData.Add((byte)RaiseEventDataType.Skill_Face_Dir, ffir);
                //net only now
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    void SendDirInput(bool bInput, Vector3 ver)
    {
    }
    void SendSkillCancleEvent()
    {
        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Skill_Cancle);
                //net only now
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }

    public void GetNetCancleLaser()
    {
        CancleSkill();
    }
    private void DamageTarget(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // Falls back to the parent's Health for hits on child colliders.
        Health enemyHealth = target.GetComponent<Health>();
        if (enemyHealth == null)
        {
            enemyHealth = target.transform.parent.gameObject.GetComponent<Health>();
        }
        if (enemyHealth)
        {
            enemyHealth.m_Attacker = gameObject;
            // Damage is computed only on the master, and the attacker is recorded on the Health of
            // every hit.
            if (m_bIsMaster)
            {
                int hitEffectId = m_CurSkillData.id_effect_shouji;
                int hitAudioId = m_CurSkillData.id_audio_shouji;
                // Type 1 skills can be dodged, which reports a zero hit.
                if ((int)m_CurSkillData.Type == 1 && enemyHealth.onDodge(m_PcRoleData.DataRaw.Level))
                {
                    enemyHealth.OnDamage(0, -m_transform.forward, 0, 1, 0, 0, hitAudioId, false);
                    return;
                }
                float damage = GetBaseAttackValue();
                if ((int)m_CurSkillData.Type == 1)
                {
                    int attack_type = (int)skillsconfig.dic[m_CurAttackSkill].Attribute;
                    float xishu1 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
                    float xishu2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
                    float xishu3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
                    float defence = enemyHealth.GetDefence(attack_type);
                    // Defence reduction: defence / (defence + (a + b * level) * level + c), capped
                    // at the configured maximum, where level is this player's Health MonsterLevel.
                    // Example with sample coefficients a 10, b 1, c 50, defence 100 and level 20:
                    // 100 / 750 ≈ 0.13.
                    float d_Damage = defence / (defence + (xishu1 + xishu2 * m_MainHealth.MonsterLevel) * m_MainHealth.MonsterLevel + xishu3);
                    float xishu_Max = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
                    if (d_Damage > xishu_Max)
                    {
                        d_Damage = xishu_Max;
                    }
                    // Final Type 1 damage: base minus defence over the reduce coefficient, times
                    // one minus the reduction, never below 1.
                    damage = (damage - enemyHealth.GetDefence(attack_type) / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0)) * (1f - d_Damage);
                    if (damage <= 0)
                    {
                        damage = 1;
                    }
                }
                // Random integer 0 to 9999; a roll at or below HitRate is a critical, so 1500
                // crits about 15% of the time. A critical uses the multiplier plus flat crit
                // damage and the crit effect for the skill Type.
                float nRandN = UnityEngine.Random.Range(0, 10000);
                int beAttackType = enemyHealth.GetBeAttackType();
                HitRate = m_PcRoleData.DataRaw.m_AttrData.GetHeroHitRate();
                if (nRandN <= HitRate)
                {
                    damage = damage * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Multiple, 0) + m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_CRI_DAMAGE, true);
                    beAttackType = enemyHealth.GetCriticalBeAttackType();
                    hitEffectId = PlayerCriHitEffect[(int)m_CurSkillData.Type];
                }
                enemyHealth.OnDamage((int)damage, -m_transform.forward, hitEffectId, beAttackType, 0, 0, hitAudioId, false);
            }
        }
    }
    // 基础伤害计算系数
    public float GetBaseAttackValue()
    {
        // 物攻或法攻
        return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_DAMAGE, true);
    }

    public float GetAttackPower(int type)
    {
        // Returns the attack power attribute whatever type is passed.
        return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_ATTACK_POWER, true);
    }

    public float GetAttackExtraPower(int type)
    {
        // Types 1 to 4 map to cold, fire, light and poison attack; any other type gives 0.
        switch (type)
        {
            case 1:
                return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_ATK, true);
            case 2:
                return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_ATK, true);
            case 3:
                return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_ATK, true);
            case 4:
                return m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_ATK, true);
            default:
                return 0;
        }
    }
    void BeginSkillPosSelect()
    {
        m_SkillState = eSkillState.eSS_SelectPos;
    }
    void CancleSkillPosSelect()
    {
        m_SkillState = eSkillState.eSS_None;
        m_curSkillIdx = -1;
        m_CurrentCmd = PlayerCommond.ePC_idle;
        DebugLog("CancleSkillPosSelect");
    }
    public void DoSkillPosSelect(Vector3 posSel, bool IsTouch=true)
    {
        // A city player outside guide mode cannot pick positions.
        if(m_bIsMaster && Hero.MyHero.InCity && !Game.Instance.IsGuider)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(posSel);
        Vector3 tPos = Vector3.zero;

        // With touch input the screen point is raycast from the main camera onto layer 16 and the
        // caster faces the hit; otherwise posSel is already a world point. A missed ray still
        // starts the skill.
        if (IsTouch == true)
        {
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 16))
            {
                if (hit.collider.gameObject.layer == 16)
                {
                    tPos = hit.point;
                    Vector3 fPos = hit.point;
                    fPos.y = gameObject.transform.position.y;
                    Vector3 fth = fPos - gameObject.transform.position;
                    SetFaceDir(fth);
                }
            }
        }
        else
        {
            tPos = posSel;
            Vector3 fPos = posSel;
            fPos.y = gameObject.transform.position.y;
            Vector3 fth = fPos - gameObject.transform.position;
            SetFaceDir(fth);
        }
        Vector3 pos1 = m_transform.position;
        tPos.y = 0;
        pos1.y = 0;
        // The pick starts the remembered skill as a real cast through BeginAction.
        m_SkillState = eSkillState.eSS_Begin;
        
        m_CurrentCmd = PlayerCommond.ePC_skill;
        m_curSkillIdx = m_curSelectPosSkill;
        m_CurAttackSkill = m_CurrentSkills[m_curSkillIdx];
        m_CurSkillData = (skillsconfig)skillsconfig.dic[m_CurAttackSkill];

        BeginAction();
    }
    void CancleSkill()
    {
        // Destroys the held bullet if any and returns to the stand clip for the current scene.
        if (null != m_BulletNewed)
        {
            ObjectPool.poolHandle.DestroyObject(m_BulletNewed.gameObject);
            m_BulletNewed = null;
        }
        m_SkillState = eSkillState.eSS_None;
        SetAnimationId(SceneDefine.instance.m_bCity ? m_nStandAniId : m_nStandAniId2);
    }

    public void NetDirInput(bool bInput)
    {
        m_bDirInput = bInput;
        int animationID = m_PlayerAni.GetAniState();
        // Remote direction input: starting switches from a stand clip to running, and the master
        // also shows the path marker; stopping switches run or move clips back to stand.
        if (m_bDirInput)
        {
            if(animationID == m_nStandAniId || animationID == m_nStandAniId2)
            {
                PlayRunAni();
                if (m_bIsMaster)
                {
                    PathControllerManager.Me.ShowPoint(true);
                }
            }
        }
        else if(!m_bDirInput)
        {
            if (animationID == m_nRunAniId || animationID == m_nMoveAniId)
            {
                m_PlayerAni.SetAniState(m_nStandAniId);
            }
        }
    }
    public void SkillInput(ExitGames.Client.Photon.Hashtable skilldata)
    {
        // Replays a remote player's skill from a Photon hashtable carrying SkillID, Skill_Face_Dir
        // and targetPos; the receiver skips cost and cooldown checks.
        if (m_bDieing)
        {
            return;
        }
        m_CurrentCmd = PlayerCommond.ePC_skill;
        int skillID = (int)skilldata[(byte)RaiseEventDataType.SkillID];
        m_CurAttackSkill = skillID;
        m_CurSkillData = (skillsconfig)skillsconfig.dic[m_CurAttackSkill];
        // The facing arrives as x and z only; a zero facing is ignored.
        float[] datadir = (float[])skilldata[(byte)RaiseEventDataType.Skill_Face_Dir];
        Vector3 facedir = new Vector3(datadir[0], 0, datadir[1]);
        if (facedir != Vector3.zero)
        {
            SetFaceDir(facedir, true);
        }
		
		float[] posdata = (float[])skilldata[(byte)RaiseEventDataType.targetPos];
		Vector3 tagpos;
		tagpos.x = posdata[0];
		tagpos.y = posdata[1];
		tagpos.z = posdata[2];
		targetPos = tagpos;
		m_PosSelect = targetPos;

        SetAnimationId(GetCurrentSkillStId());
        // Continuous skills restart their ticking locally, timed from now.
        if ((int)m_CurSkillData.skillOperatorType == 1)
        {
            UTools.__LogInfo("Sync Continue Hurt : " + GetCurrentSkillStId().ToString());
            InvokeRepeating("ContinueHurt", 0, m_CurSkillData.Interval);
            m_ContinueStartTime = Time.time;

        }
		m_EffectHitted = false;
    }

    public void BeHitFly(GameObject Attacker)
    {
        // Knock-back away from the attacker, flattened and normalised, in 8 decreasing steps of
        // one eighth of a unit; a held skill is interrupted first.
        if (m_bDieing)
        {
            return;
        }
        if (m_SkillState == eSkillState.eSS_Hold)
        {
            InteruptHoldSkill();
        }
        m_bHurting = true;
        m_Motor.SetMoveDir(Vector3.zero, true);
        SetAnimationId(m_HurtedAniId, false);
        m_HitFlyDir = this.m_transform.position - Attacker.transform.position;
        m_HitFlyDir.y = 0;
        m_HitFlyDir.Normalize();
        m_HitFlyDir = m_HitFlyDir / 8f;
        m_HitFlyForce = 8;
    }

    public void PlayRunAni()
    {
        {
            m_PlayerAni.SetAniState(m_nRunAniId);
        }
    }

    public void PlayStand()
    {
        SetAnimationId(SceneDefine.instance.m_bCity ? m_nStandAniId : m_nStandAniId2);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
    }
    void AddOnWatchTarget(GameObject Obj)
    {
    }
    void DamageOnWatchTarget(GameObject target)
    {
        if (!target)
        {
            return;
        }
        Health enemyHealth = target.GetComponent<Health>();
        if (enemyHealth)
        {
        }
    }
	
	public void SetAnimationId(int newid, bool bStop = false, bool bResetCurState = false)
	{
        if (null == m_PlayerAni)
        {
            return;
        }
        m_PlayerAni.SetAniState(newid, bStop, bResetCurState);
	}
    public void HoldAni0End()
    {
        if (m_bDieing)
        {
            return;
        }
        if (m_bVictory)
        {
            return;
        }
    }
    public void SetWeaponInf(WeaponInf wpInf)
    {
        if(wpInf)
            m_wpInf = wpInf;
    }

    public void SetWeaponTrail(MeleeWeaponTrail wpTra)
    {
        if (wpTra)
            m_Trail = wpTra;
    }
    public void EnableWeaponTrail()
    {
        if (m_Trail)
        {
            m_Trail.Use = true;
        }
    }
    
    /// <summary>
    /// True when Ta lies within the cone in front of Tb whose cosine is fdot; 0.6 is a half-angle
    /// of about 53 degrees.
    /// </summary>
    bool AinfrontB(Transform Ta, Transform Tb, float fdot)
    {
        Vector3 a = Ta.position - Tb.position;
        a.Normalize();
        Vector3 b = Tb.forward;
        b.Normalize();
        float fd = Vector3.Dot(b, a);
        if (fd >= fdot)
        {
            return true;
        }
        return false;
    }
    public void AutoFaceTarget()
    {
        // Faces the nearest collider on layer 9 within 20 units that lies in the front cone.
        Collider[] col = Physics.OverlapSphere(m_transform.position, 20f, 1 << 9);
        if (col.Length > 0)
        {
            int i = 0;
            int idx = -1;
            float mindis = 0f;
            for (i = 0; i < col.Length; i++)
            {
                if (AinfrontB(col[i].gameObject.transform, m_transform, 0.6f))
                {
  
                    float cdis = Vector3.Distance(col[i].gameObject.transform.position, m_transform.position);
                    if (idx == -1)
                    {
                        mindis = cdis;
                        idx = i;
                    }
                    else if (cdis < mindis)
                    {
                        mindis = cdis;
                        idx = i;
                    }
                }
            }
            if (idx >= 0)
            {
                Vector3 dir = col[idx].gameObject.transform.position - m_transform.position;
                m_Motor.SetFaceDir(dir, true);
            }
        }
    }

    void SendNetHoldSkillCancle()
    {
        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_HoldSkill_Cancle);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    void SendNetHoldSkillDo()
    {

        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_HoldSkill_Do);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }  
    public void GetNetHoldSkillCancle()
    {        
        EndOfCmd();
        m_MouseDownTick = 0;
        m_SkillState = eSkillState.eSS_None;

    }
    public void GetNetHoldSkillDo()
    {
        m_SkillState = eSkillState.eSS_End;
        m_MouseDownTick = 0;
        m_bHoldEnough = false;
    }
    
    public void DoDie()
    {        
        // Dying is handled once. Movement, the character controller and input are disabled and the
        // layer drops to 0; the master's camera turns grey, and auto battle and the jump flag are
        // cleared.
        if (m_bDieing)
        {
            return;
        }
        m_bDieing = true;
        if (m_SkillState == eSkillState.eSS_Hold)
        {
            InteruptHoldSkill();
        }
        SetAnimationId(m_nDieAniId, false);
        m_Motor.SetMoveDir(Vector3.zero, true);

        m_CCControl.enabled = false;
        if (null != m_Input)
        {
            m_Input.enabled = false;
        }
        gameObject.layer = 0;
        if (m_bIsMaster && null != m_camCtrler)
        {
            m_camCtrler.EnableGrayScale(true);
        }
        m_bAutoFighting = false;
        IsJump = false;
    }
    void DieAniEnd()
    {
        m_PlayerAni.Stop();
    }
    void SendReviveEvent(bool bisfree)
    {        
        if(Game.Instance.IsMultiPlayer() )
        {
            if(m_bIsMaster || m_bIsEnemy)
            {
                if(!bisfree)
                {
                    NetLogic.Instance.NetWork_Revive();
                }
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Revive);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    public void DoRevive(bool bIsFree = false)
    {
        // Only a dying player revives. A paid revive by the master outside guide mode needs enough
        // gems, and is only requested here; a free one revives locally at once.
        if (m_bDieing == false)
        {
            return;
        }
        if (m_bIsMaster && !Game.Instance.IsGuider)
        {
            if (!bIsFree)
            {
                if (Hero.MyHero.Gem < CopyManager.MyCopyManager.GetReviveNeedGem())
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3, 0.2f, 0, 0.3f, 0);
                    return;
                }
            }
        }
        if (bIsFree)
        {
            SendReviveEvent(true);
            RealRelive();
        }
        else
        {
            SendReviveEvent(false);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }        
    }
    public void RealRelive()
    {
        // Restores the player layer, controller, input, idle state, Health and full MP, and clears
        // the local cooldown table and target; the master's camera leaves grey scale.
        if (gameObject == null)
            return;
        gameObject.layer = (int)LAYERENUM.layer_Player;
        m_bDieing = false;
        m_bHurting = false;
        if (m_CCControl != null)
        {
            m_CCControl.enabled = true;
        }
        if (null != m_Input)
        {
            m_Input.enabled = true;
        }
        if (m_Motor != null)
        {
            m_Motor.SetMoveDir(Vector3.zero, true);
            m_Motor.IsJump = false;
        }
        SetAnimationId(SceneDefine.instance.m_bCity ? m_nStandAniId : m_nStandAniId2);
        m_CurrentCmd = PlayerCommond.ePC_idle;
        m_SkillState = eSkillState.eSS_None;
        if (null != m_MainHealth)
        {
            m_MainHealth.Revive();
        }
        MP = m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxSp();
        for (int i = 0; i < 3; ++i)
        {
            m_SkillCDData[i].m_CDTime = 0.0f;
            m_SkillCDData[i].m_SkillID = 0;
        }
        if (m_bIsMaster)
        {
            Camera.main.gameObject.SendMessage("EnableGrayScale", false, SendMessageOptions.DontRequireReceiver);
        }
        Target = null;
		
    }
    public void PefromBuff()
    {
        if (m_bDieing)
        {
            return;
        }
        if (m_bVictory)
        {
            return;
        }
    }
	public void PefromBuff(int id)
    {
		if (m_bDieing)
        {
            return;
        }
        if (m_bVictory)
        {
            return;
        }
		if (m_buffmanager != null)
		{
			m_buffmanager.AddBuff(id);
		}
    }
    public void ReVictory()
    {
        m_bVictory = false;
    }
    public void DoVictory()
    {
        m_bVictory = true;
        if (m_bDieing)
        {
            DoRevive(true);
        }
        if(m_nVicAniId>0)
            SetAnimationId(m_nVicAniId);
    }
    public void VictoryAinEnd()
    {
        if(m_nVicAniId2>0)
            SetAnimationId(m_nVicAniId2);
    }
    public void SkillMpContinueCost()
    {
        // Per-tick MP drain of a held skill: not enough MP cancels it (and the master tells the
        // peers), otherwise Consume is subtracted.
        if (MP < (int)m_CurSkillData.Consume)
        {
            CancleSkill();
            if (m_bIsMaster)
            {
                SendSkillCancleEvent();
            }
        }
        else
        {
            MP -= (int)m_CurSkillData.Consume;
        }
    }
    public void InteruptHoldSkill()
    {

    }
    public void OnShake(int i)
    {
        // Only the local hero's role shakes the camera.
        if (m_PcRoleData.DataRaw.RoleID == Hero.MyHero.myRoleData.RoleID)
        {
            if(null != Camera.main)
                Camera.main.gameObject.SendMessage("OnShake", i, SendMessageOptions.RequireReceiver);
        }
    }
    
    public void OnCameraShake()
    {
        if (null != Camera.main)
        {
            CameraShake shake = Camera.main.gameObject.GetComponent<CameraShake>();
            shake.shakeLastTime = 0.2f;
            shake.shakeWidth = 0.1f;
            shake.shakeHeight = 0.1f;
            shake.shakeDepth = 0f;
            shake.shakeTime = 3;
            Camera.main.gameObject.SendMessage("OnShake", 1, SendMessageOptions.RequireReceiver);
        }

    }

    public void MotionBlur(int enable)
    {
        bool blur = false;
        if (enable == 1)
        {
            blur = true;
        }
        Camera.main.gameObject.SendMessage("EnableMotionBlur", blur, SendMessageOptions.RequireReceiver);    
    }

    public void OnTimeScale()
    {      
        // Toggles between normal speed and 0.03 slow motion.
        if (Time.timeScale == 1.0f)
        {
            Time.timeScale = 0.03f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// Returns the buff delta to add to fBase, so 0 without a buff manager leaves the value
    /// unchanged.
    /// </summary>
    public float BuffFixHeroAttrData(int nType, float fBase)
    {
        if (m_buffmanager)
        {
            return m_buffmanager.BuffFixValue(nType, fBase, 0);
        }
        return default(float);
    }

    /// <summary>
    /// Applies each guild title's buffs of the given type as fBase += fBase * nParam1% + nParam2,
    /// so several buffs compound. Example: 100 with 10 and 5 gives 115. A title with id 0 stops the
    /// loop and returns the value reached so far.
    /// </summary>
    public float ForeverBuffFixValue(int type, float fBase)
    {
        if (m_PcRoleData == null)
        {
            return fBase;
        }
        if (m_PcRoleData.DataRaw == null)
        {
            return fBase;
        }
        if (m_PcRoleData.DataRaw.m_GuildCurrentTitle == null)
            return fBase;
        foreach(var index in m_PcRoleData.DataRaw.m_GuildCurrentTitle.Keys)
        {
            if (m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].id == 0)
            {
                return fBase;
            }

            int buffId = -1;
            for (int i = 0; i < m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].BuffID.Length; ++i)
            {
                buffId = m_PcRoleData.DataRaw.m_GuildCurrentTitle[index].BuffID[i];
                if (buffId <= 0)
                    continue;
                if (buffconfig.dic.ContainsKey(buffId))
                {
                    buffconfig bc = buffconfig.dic[buffId];
                    if (bc.nParam0 == type)
                    {
                        fBase += fBase * bc.nParam1 * 0.01f + bc.nParam2;
                    }
                }
            }
        }
        return fBase;
    }

    public void CleanBuff()
    {        
        if (m_buffmanager)
        {
            m_buffmanager.CleanBuff();
        }
    }
	/// <summary>
	/// Everything is allowed without a buff manager.
	/// </summary>
	public bool CanDoAction(BUFF_LIMIT limitType)
	{
		if (m_buffmanager)
		{
			return m_buffmanager.CanDoActioon(limitType);
		}
        return true;
	}

    public void UpdateTraps(GameObject trap, int nSubType, int count)
    {
        // Negative subtypes are ignored; otherwise a trap is added unless its subtype list already
        // holds count or more. Example: count 3 with 2 listed adds the trap, with 3 listed it is
        // ignored.
        if (nSubType < 0)
            return;
        if (m_Traps.ContainsKey(nSubType))
        {
            if (m_Traps[nSubType].Count > 0)
            {
                if (count <= m_Traps[nSubType].Count)
                    return;
                else
                    m_Traps[nSubType].Add(trap);
            }
            else
            {
                m_Traps[nSubType].Add(trap);
            }
        }
        else
        {
            List<GameObject> list = new List<GameObject>();
            list.Add(trap);
            m_Traps[nSubType] = list;
        }

    }

    public void DelTraps(GameObject trap, int key)
    {
        if (m_Traps.ContainsKey(key))
        {
            m_Traps[key].Remove(trap);
        }
    }

    /// <summary>
    /// Always returns true; when the subtype list is full, the oldest trap's start effect and trap
    /// data are cleaned and it is returned to the pool first.
    /// </summary>
    public bool canAddTrap(int key, int count)
    {
        if (m_Traps.ContainsKey(key))
        {
            if (m_Traps[key].Count > 0 && count <= m_Traps[key].Count)
            {
                GameObject trap = m_Traps[key][0];
                Trap traps = trap.GetComponent<Trap>();
                if (traps != null)
                {
                    if (traps.m_TrapData.effectStart != null)
                        GameObject.Destroy(traps.m_TrapData.effectStart);
                    traps.Clean();
                }
                ObjectPool.poolHandle.DestroyObject(m_Traps[key][0]);
                m_Traps[key].RemoveAt(0);
                return true;
            }
            else
            {
                return true;
            }
        }
            
        else
        {
            return true;
        }
    }

    public void StopAutoPath()
    {
        if (m_autoPath)
            m_autoPath.StopPath();
    }

    public void AutoRunTo(Vector3 pos, GameObject obj)
    {
        // Ignored during an attack walk, and only an enabled auto-path component runs.
        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }
        if (m_autoPath && m_autoPath.enabled == true)
            m_autoPath.RunToTarget(pos, obj);
    }
    public bool NeedToAutoRun(Vector3 pos)
    {
        if (m_autoPath)
        {
            return m_autoPath.CheckNeedAutoTarget(pos);
        }
        return false;
    }
    public PlayerCommond SkillStats()
    {
        return m_CurrentCmd;
    }

    public void NetGetMovePos()
    {
        if (CanControl())
        {
            // Remote movement: starts the run clip only while a stand clip is playing (or none)
            // and the pending state is also a stand clip.
            if(m_nStandAniId == m_PlayerAni.GetAniState() || m_nStandAniId2 == m_PlayerAni.GetAniState() || m_PlayerAni.GetAniState()==-1)
            {
                if(m_nStandAniId == m_PlayerAni.m_newState || m_nStandAniId2 == m_PlayerAni.m_newState)
                    PlayRunAni();
            }
        }
    }
	
	public bool CanControl()
	{
		return !m_bDieing && !m_bHurting;
	}
	
    public void CopyTimeLimit()
    {
        // Copy timer for the master: skipped before the copy starts and for copy types 3 and 11,
        // otherwise re-invoked until time runs out.
        if (m_bIsMaster && CopyManager.MyCopyManager.m_nCurrentCopyID != 0)
        {
            if (CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime != 0.0f)
            {
                if (CopyManager.MyCopyManager.m_nCurrentCopyType != 3 && CopyManager.MyCopyManager.m_nCurrentCopyType != 11)
                {
                    float leftTime = CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fLimitTime;

                    // A collect-item type 5 copy out of time enters gold mode: all monsters are
                    // killed and waves stop, then five warm-up ticks pass. Example: 4 kills, ratio
                    // 2 and baseTime 10 give 18 one-second drop ticks before leaving.
                    if (CopyManager.MyCopyManager.m_nCurrentCopyType == 5 && CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == (int)(CompleteType.CollectItem) && leftTime <= 0)
                    {
                        CopyManager.MyCopyManager.m_MonsterCreator.KillAll();
                        CopyManager.MyCopyManager.m_MonsterCreator.canCreateMonsterWave = false;

                        int timeToLeave = Hero.MyHero.killGoldGeBuLinNum * ratio + baseTime;
                        if (i < 0)
                        {
                            Invoke("CopyTimeLimit", 1f);
                            i++;
                        }
                        else if (i < timeToLeave)
                        {
                            if (i == 0)
                            {
                                CopyManager.MyCopyManager.m_MonsterCreator.enterGoldMonde = true;
                                string[] value = new string[] { Hero.MyHero.killGoldGeBuLinNum.ToString() ,timeToLeave.ToString()};
                                UIFontEffectManager.AddFontEffect("OpenGoldMode", value, true, 5, 0f, 0, 0.3f, 0);
                            }

                            CopyManager.MyCopyManager.m_MonsterCreator.Invoke("DropGoldMode",0f);
                            Invoke("CopyTimeLimit", 1f);
                            i++;
                        }
                        else
                        {
                            CommonUIManager.Instance.HideAll(true);
                            onLeaveCopy();
                        }
                    }
                    else if (leftTime <= 0.0f)
                    {
                        // Out of time in a running challenge turn kills everything and raises
                        // onChallengeTimeUp; otherwise the UI hides and the copy is left.
                        leftTime = 0f;
                        if (CopyManager.MyCopyManager.m_bIsInChallenge && CopyManager.MyCopyManager.m_MonsterCreator.TurnBegin)
                        {
                            CopyManager.MyCopyManager.m_MonsterCreator.KillAll();
                            if (CopyManager.MyCopyManager.onChallengeTimeUp != null)
                            {
                                CopyManager.MyCopyManager.onChallengeTimeUp();
                            }
                        }
                        else
                        {
                            CommonUIManager.Instance.HideAll(true);
                            onLeaveCopy();
                        }
                    }
                    else
                    {
                        // With time left the check repeats every 3 s.
                        Invoke("CopyTimeLimit", 3f);
                    }
                }
            }
        }
    }

    public void onLeaveCopy()
    {
        // Complete type 5 ends through the GameEndMgr object, a guild monster copy reports to the
        // server, and other copies raise onShowTimeOver.
        if (CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == 5)
        {
            GameObject obj = GameObject.Find("GameEndMgr");

            if (obj)
            {
                GameEnd go = obj.GetComponent<GameEnd>();
                if (go)
                {
                    go.OnMsgGameEnd();
                }
            }
        }    
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)(CopyType.COPY_TYPE_GUILD_MONSTER))
        {
            NetLogic.Instance.GuildMonsterTimeUseUp();
        }
        else if (CopyManager.MyCopyManager.onShowTimeOver != null)
        {
            CopyManager.MyCopyManager.onShowTimeOver();
        }
    }

    public void LeaveCopy()
    {
        // Cancels pending LeaveCopy invokes so the copy is left once.
        CancelInvoke("LeaveCopy");
        CommonUIManager.Instance.HideAll(false);
        CopyManager.MyCopyManager.LeaveCopy();
    }

    public void RefreshEquipment()
    {
        if (m_PcRoleData.DataRaw == null)
            return;
        // Rebuilds the dressing model ids for each general equip part: fashion items from part
        // index 2 on replace normal ones when fashion is shown. An empty slot uses model 1, and an
        // empty weapon slot gives WeaponID -1.
        for (int i = 0; i < (int)(EquipPart.NumberOfGeneral); ++i)
        {
            int nIndex = (byte)ItemBase.ConvertFromEPart((EquipPart)i);
            InvGameItem item = m_PcRoleData.DataRaw.Equipments[nIndex - 1];

            if (FashionManager.m_bShowFashion && nIndex >= 2 && m_PcRoleData.DataRaw.FashionEquipments[nIndex - 2] != null)
            {
                item = m_PcRoleData.DataRaw.FashionEquipments[nIndex - 2];
            }

            if (item == null)
            {
                m_PcRoleData.DataRaw.DressingModels[i] = 1;
            }
            else
            {
                m_PcRoleData.DataRaw.DressingModels[i] = (int)item.baseItem.eqpartID;
            }
        }
        InvGameItem weaponitem = m_PcRoleData.DataRaw.Equipments[0];
        if (weaponitem == null)
        {
            m_PcRoleData.DataRaw.WeaponID = -1;
        }
        else
        {
            m_PcRoleData.DataRaw.WeaponID = (int)weaponitem.baseItem.eqpartID;
        }
        RefreshPlayerModel();
    }

    public void RefreshPlayerModel()
    {
        if (gameObject != null)
        {
            // Sends the model ids, weapon part id (-1 when empty) and wing model to PlayerDress,
            // if the object has one.
            PlayerDress pd = gameObject.GetComponent(typeof(PlayerDress)) as PlayerDress;
            InvGameItem weaponitem = m_PcRoleData.DataRaw.Equipments[0];
            int weaponEquipId = -1;
            if (weaponitem != null)
            {
                weaponEquipId = (int)weaponitem.baseItem.eqpartID;
            }
            int nWingId = m_PcRoleData.DataRaw.WingModelID;
            if (pd)
            {
                pd.UpdateModels(m_PcRoleData.DataRaw.DressingModels, weaponEquipId, nWingId);
            }
        }
    }
    
    public void OnEndPK()
    {
        ArenaManager.MyArenaManager.EndPK();
    }

    public void OnBeginPK()
    {
        ArenaManager.MyArenaManager.bcantmove = false;
        ArenaManager.MyArenaManager.StartPK();
    }

    void MpRecover()
    {
        if (m_bDieing)
        {
            return;
        }
        // MP regeneration: while below max with a non-zero interval, each whole interval elapsed
        // adds 1 MP, capped at max. Example: interval 2 and 5 s elapsed add 2, and the leftover
        // second is dropped.
        float delta = 0.0f;
        if (m_PcRoleData.DataRaw.m_AttrData == null)
        {
            return;
        }
        MPTime = m_PcRoleData.DataRaw.m_AttrData.GetHeroMPRecvTime();
        int maxsp = m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxSp();
        if (MP < maxsp && MPTime != 0f)
        {
            delta = Time.time - m_MPRecv;
            if (delta >= MPTime)
            {
                m_MPRecv = Time.time;
                MP += (int)(delta / MPTime);
                if (MP > maxsp)
                {
                    MP = maxsp;
                }
            }
        }
        else
        {
            // While full, the timestamp stays current so regeneration starts fresh after the next
            // spend.
            m_MPRecv = Time.time;
        }
    }
    void HpRecover()
    {
        if (m_bDieing)
        {
            return;
        }
        // Every 5 s, while below max HP and with a positive recover attribute, Health gets the
        // smaller of that attribute and the missing HP through OnDamage as a CriticalNomalOnce
        // hit.
        int hp = this.m_PcRoleData.DataRaw.HP;
        int maxhp = this.m_PcRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
        int hpRecv = this.m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_HP_RECOVER, true);

        if (hpRecv > 0f && hp < maxhp)
        {

            int oldhp = this.m_PcRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_HP_RECOVER, true);

            int recoverValue = maxhp - hp > oldhp ? oldhp : (maxhp -hp);

            if (m_MainHealth != null)
            {
                m_MainHealth.OnDamage(recoverValue, gameObject.transform.forward, -1, (int)AttackObjType.CriticalNomalOnce, 0, 0,-1,false);
            }
        }

        Invoke("HpRecover", 5f);
    }
    
    public void OnTrapInputLoaded(UnityEngine.Object go, object arg)
    {
        if (go != null)
        {
            // The request argument is [network uid, world position]; a shorter list is ignored.
            ArrayList list = (ArrayList)arg;
            if (list.Count < 2)
            {
                return;
            }
            int netuid = (int)list[0];
            Vector3 epos = (Vector3)list[1];
            GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, epos, transform.rotation);
            if (m_NotMaster_TrapEffectList.ContainsKey(netuid))
            {
                ObjectPool.poolHandle.DestroyObject(m_NotMaster_TrapEffectList[netuid]);
            }
            m_NotMaster_TrapEffectList[netuid] = newed;
        }
    }

    public void TrapInput(ExitGames.Client.Photon.Hashtable data)
    {
        // Trap effects of remote players: any earlier effect with this uid is destroyed, and only
        // the specify and placement types spawn a new one at the sent x and z at this player's
        // height.
        if (!m_bIsMaster)
        {
            int netuid = (int)data[(byte)RaiseEventDataType.NetUID];
            byte type = (byte)data[(byte)RaiseEventDataType.TrapEffectCmdType];
            if (m_NotMaster_TrapEffectList.ContainsKey(netuid))
            {
                ObjectPool.poolHandle.DestroyObject(m_NotMaster_TrapEffectList[netuid]);
            }
            if (type == (int)TrapEffectCmdType.Specify_Trap_Effect || type == (int)TrapEffectCmdType.Placement_Trap_Effect)
            {
                short effectID = (short)data[(byte)RaiseEventDataType.EffectID];
                float[] pos = (float[])data[(byte)RaiseEventDataType.Pos];
                Vector3 epos = new Vector3(pos[0], m_transform.position.y, pos[1]);
                string efname = SkillPrefabConfig.dic[(int)effectID].m_Name;
                ArrayList list = new ArrayList();
                list.Add(netuid);
                list.Add(epos);
                ResourceManager.MyResMgr.AddRequest(efname, "Effect", OnTrapInputLoaded, list);
            }
        }
    }

    public void BuffInput(ExitGames.Client.Photon.Hashtable data)
    {
        if (m_bDieing)
        {
            return;
        }
        // Applies a networked buff; a positive attacker uid links the buff to that monster when it
        // is known.
        int buffID = (int)data[(byte)RaiseEventDataType.BuffID];
        int count = (int)data[(byte)RaiseEventDataType.EffectCount];
        short attackerNetUID = (short)data[(byte)RaiseEventDataType.Attacker_NetUID];
        if (m_buffmanager == null)
            return;
        GameObject maker = null;
        if (attackerNetUID > 0)
        {
            MonsterControl m = GlobalTools.Instance.MonsterManager.GetMonster((int)attackerNetUID);
            if (m != null)
            {
                maker = m.m_hl.gameObject;
            }
        }
        m_buffmanager.AddBuff(buffID, maker, count);
    }

    public void BuffEffectInput(ExitGames.Client.Photon.Hashtable data)
    {
        // Remote buff effects replace any effect already shown for the buff id; unknown prefab ids
        // stop after the removal. Continue effects also carry the bind node name.
        if (!m_bIsMaster)
        {
            int buffID = (int)data[(byte)RaiseEventDataType.BuffID];
            byte type = (byte)data[(byte)RaiseEventDataType.BuffEffectCmdType];
            short effectID = (short)data[(byte)RaiseEventDataType.EffectID];

            if (m_NotMaster_BuffEffectList.ContainsKey(buffID))
            {
                ObjectPool.poolHandle.DestroyObject(m_NotMaster_BuffEffectList[buffID]);
            }
            if (!BuffPrefabConfig.dic.ContainsKey((int)effectID))
            {
                return;
            }
            string efname = BuffPrefabConfig.dic[(int)effectID].m_Name;
            ArrayList list = new ArrayList();
            list.Add(buffID);
            if (type == (int)BuffEffectCmdType.Continue_Effect)
            {
                string bindName = (string)data[(byte)RaiseEventDataType.BindName];
                list.Add(bindName);
            }
            ResourceManager.MyResMgr.AddRequest(efname, "Effect", OnBuffEffectInputLoaded, list);
        }
    }

    public void OnBuffEffectInputLoaded(UnityEngine.Object go, object arg)
    {
        if (go != null)
        {
            ArrayList list = (ArrayList)arg;
            if (list.Count < 1)
            {
                return;
            }
            int buffID = (int)list[0];
            // The old effect is removed again on arrival, and a bind name attaches the new one to
            // that node (or the root when none matches).
            if (m_NotMaster_BuffEffectList.ContainsKey(buffID))
            {
                ObjectPool.poolHandle.DestroyObject(m_NotMaster_BuffEffectList[buffID]);
            }
            if (list.Count > 1)
            {
                Transform tran = m_transform;
                Transform[] children = gameObject.GetComponentsInChildren<Transform>();
                string bindName = (string)list[1];
                foreach (Transform child in children)
                {
                    if (child.name == bindName)
                    {
                        tran = child;
                        break;
                    }
                }
                GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, tran.position, transform.rotation);

                //bind newed to the character
                newed.transform.parent = tran;
                m_NotMaster_BuffEffectList[buffID] = newed;
            }
            else
            {
                GameObject newed = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, transform.position, transform.rotation);
                m_NotMaster_BuffEffectList[buffID] = newed;
            }
        }
    }

    public void SendTargetCancelEvent()
    {
        if (m_NetGame)
        {
            if (m_bIsMaster || m_bIsEnemy)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Target_Cancle);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }

    public void AddGamePoint()
    {
        // Adds one game point when below the maximum, stamps the time and reschedules itself 300 s
        // later, cancelling any pending call first.
        if (Hero.MyHero.GamePoint02<Hero.MyHero.MaxGamePoint02)
        {
            Hero.MyHero.AttrData.ChangeHeroGamePoint(1);
        }
        m_PcRoleData.DataRaw.GamePointTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        CancelInvoke("AddGamePoint");
        Invoke("AddGamePoint", 300f);
    }

    // 修改主界面道具栏数字放延迟
    public void OnRefreshSeal(InvGameItem item)
    {
        // Runs the delayed seal refresh as a coroutine; only the master refreshes, after 0.5 s.
        StartCoroutine(OnRefreshSealBack(item));
    }

    public IEnumerator OnRefreshSealBack(InvGameItem item)
    {
        if (m_bIsMaster)
        {
            yield return new WaitForSeconds(0.5f);
            RefreshManager.MyRefreshManager.OnRefreshSealBack(item);
        }
    }

    public bool CanTurnFaceDuringSkill()
    {
        // Without skill data turning is allowed; otherwise only Operation 1 allows it.
        if (m_CurSkillData != null)
        {
            return m_CurSkillData.Operation == 1;
        }
        return true;
    }

    public bool CanMoveDuringSkill()
    {
        if (m_CurSkillData != null)
        {
            return m_CurSkillData.Operation == 2;
        }
        return true;
    }

	public void ShowDayGamePoint()
	{
		GiftManager.MyGiftManager.IsCanGetGP = true;

		if (GiftManager.MyGiftManager.onCanGetGPReturn != null)
		{
			GiftManager.MyGiftManager.onCanGetGPReturn(true);
		}
	}

    public void UpdateDayGamePoint(DateTime time)
    {
        GetGPTime = time;
    }

    #region ------------------------------Auto------------------------------

    /// <summary>
    /// Auto-battle phases: None before the next pick scan, Picking while walking to loot, Fighting
    /// once nothing is left to pick.
    /// </summary>
    enum AutoStatus
    {
        None,
        Picking,
        Fighting,
    }

    public void AutoFight()
    {
        // Toggles auto battle; movement stops only when switching on, and the phase resets so
        // picking runs first.
        if (m_bAutoFighting == false)
        {
            StopMove();
        }

        m_bAutoFighting = m_bAutoFighting == true ? false : true;
        status = AutoStatus.None;
    }

    public void AutoPickEnd()
    {
        status = AutoStatus.None;
    }

    public void AutoPicking()
    {
        // Sidekicks never pick; they go straight to fighting.
        if (m_bsidekick)
        {
            status = AutoStatus.Fighting;
            return;
        }
        if (m_CurrentCmd == PlayerCommond.ePC_skill)
        {
            return;
        }
        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }
        // With backpack room: reachable drops on layer 13 within 10 units first, then layer 14,
        // then treasure cases on layer 9 with a clear line of sight; with nothing found the phase
        // becomes Fighting.
        if (!Hero.MyHero.isBackPackFull())
        {
            Collider[] cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 13);
            if (cols.Length != 0)
            {
                for (int i = 0; i < cols.Length; ++i)
                {
                    if (m_autoPath.IsCanReach(cols[i].gameObject.transform.position))
                    {
                        AutoRunTo(cols[i].gameObject.transform.position, null);
                        status = AutoStatus.Picking;
                        return;
                    }
                }
            }
            else 
            {
                cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 14);
                if (cols.Length != 0)
                {
                    for (int i = 0; i < cols.Length; ++i)
                    {
                        if (m_autoPath.IsCanReach(cols[i].gameObject.transform.position))
                        {
                            AutoRunTo(cols[i].gameObject.transform.position, null);
                            status = AutoStatus.Picking;
                            return;
                        }
                    }
                }
                else
                {
                    cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 9);
                    for (int i = 0; i < cols.Length; ++i)
                    {
                        if (cols[i].collider.tag == "TreasureCase")
                        {
                            Vector3 start = cols[i].gameObject.transform.position;
                            start.y++;
                            Vector3 end = Hero.MyHero.heroObj.transform.position;
                            end.y++;
                            Vector3 direction = start - end;
                            float distance = Vector3.Distance(start, end);
                            direction.Normalize();
                            bool isCollider = Physics.Raycast(end, direction, distance, (1 << 21) + (1 << 17) + (1 << 11));
                            Debug.DrawRay(end, direction, Color.red, distance);
                            if (!isCollider)
                            {
                                AutoRunTo(cols[i].gameObject.transform.position, null);
                                Target = cols[i].gameObject;
                                status = AutoStatus.Fighting;
                                return;
                            }
                        }
                    }
                }
                status = AutoStatus.Fighting;
            }
        }
        else
        {
            // With a full backpack only type 7 drops on layer 13 are collected, then layer 14 and
            // treasure cases as before; a drop still jumping ends this tick's scan.
            Collider[] col = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 13);
            for (int k = 0; k < col.Length; ++k)
            {
                DropItemInfo  dii = col[k].gameObject.GetComponent<DropItemInfo>();
                if (dii)
                {
                    if (dii.m_jumping == true)
                    {
                        return;
                    }
                    if (dii.m_ItemID > 0 && itemconfig.dic.ContainsKey(dii.m_ItemID))
                    {
                        itemconfig ic = itemconfig.dic[dii.m_ItemID];
                        if (ic != null && ic.type == 7)
                        {
                            AutoRunTo(col[k].gameObject.transform.position, null);
                            status = AutoStatus.Picking;
                            return;
                        }
                    }
                }
            }
            col = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 14);
            if (col.Length != 0)
            {
                for (int i = 0; i < col.Length; ++i)
                {
                    if (m_autoPath.IsCanReach(col[i].gameObject.transform.position))
                    {
                        AutoRunTo(col[i].gameObject.transform.position, null);
                        status = AutoStatus.Picking;
                        return;
                    }
                }
            }
            else
            {
                col = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10.0f, 1 << 9);
                for (int i = 0; i < col.Length; ++i)
                {
                    if (col[i].collider.tag == "TreasureCase")
                    {
                        Vector3 start = col[i].gameObject.transform.position;
                        start.y++;
                        Vector3 end = Hero.MyHero.heroObj.transform.position;
                        end.y++;
                        Vector3 direction = start - end;
                        direction.Normalize();
                        float distance = Vector3.Distance(start, end);
                        bool isCollider = Physics.Raycast(end, direction, distance, (1 << 21) + (1 << 17) + (1 << 11));
                        Debug.DrawRay(end, direction, Color.red, distance);
                        if (!isCollider)
                        {
                            AutoRunTo(col[i].gameObject.transform.position, null);
                            Target = col[i].gameObject;
                            status = AutoStatus.Fighting;
                            return;
                        }
                    }
                }
            }
            status = AutoStatus.Fighting;
        }
        return;
    }

    public void AutoFighting()
    {
        // Auto battle for the hero also triggers nearby switches, doors and cases once all
        // monsters are dead.
        if (!m_bsidekick)
        {
            Check_Switch();
        }
        if (m_SkillState == eSkillState.eSS_SelectPos)
        {
            return;
        }
        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }

        RegionManager ro = GlobalTools.Instance.MonsterManager;

		if (Target == null)
		{
            // Without a target the region manager supplies one; without any, the character may
            // grab a nearby layer 12 object when not auto-battling, then heads for a closed switch
            // or a door in the group list, then the first region still in its initial state.
            Target = ro.GetMonster();
            if (Target == null)
            {
                if (m_CurrentCmd == PlayerCommond.ePC_skill)
                {
                    if (CanMoveDuringSkill() == false)
                        return;
                }
                if (m_bAutoFighting == false)
                {
                    Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, 7f, 1 << 12);
                    if (cols.Length > 0)
                    {
                        Target = cols[0].gameObject;
                        return;
                    }
                    else if (m_CurrentCmd == PlayerCommond.ePC_skill)
                    {
                        return;
                    }
                }
                if (ro.m_CurrentGroup != null && ro.m_CurrentGroup.m_AutoFindingList != null && ro.m_CurrentGroup.m_AutoFindingList.Count > 0)
                {
                    GameObject TargetObj = ro.m_CurrentGroup.m_AutoFindingList[0];
                    if (TargetObj.activeSelf)
                    {
                        TrapSwitch ts = TargetObj.GetComponent<TrapSwitch>();
                        if (ts != null && ts.m_Opened == TrapSwitchStatus.Close)
                        {
                            AutoRunTo(TargetObj.gameObject.transform.position, null);
                            return;
                        }
                        TransferNpcDoor tnd = TargetObj.GetComponent<TransferNpcDoor>();
                        if (tnd != null)
                        {
                            AutoRunTo(TargetObj.gameObject.transform.position, null);
                            return;
                        }
                    }
                }
                if (ro.m_RegionNodes != null)
                {
                    foreach (RegionNode n in ro.m_RegionNodes)
                    {
                        if (n.CurState == RegionNode.REGION_STATE.EN_INIT)
                        {
                            Vector3 posGo = n.gameObject.transform.position;
                            posGo.y = base.gameObject.transform.position.y;
                            AutoRunTo(posGo, null);
                            break;
                        }
                    }
                }
            }
            else
            {
                // A newly chosen target is faced and any auto path stops.
                SetFaceDir(Target.transform.position - gameObject.transform.position);
                StopAutoPath();
            }
		}
        else
        {
            float dist = Vector3.Distance(gameObject.transform.position, Target.transform.position);
            
            // Out of attack range: run to the target, or during a skill only when the skill allows
            // moving.
            if (dist > GetDefautlSkillDistance())
            {
                if (m_CurrentCmd == PlayerCommond.ePC_skill)
                {
                    if (CanMoveDuringSkill())
                    {
                        PlayerNoramlRun(Target.transform.position);
                    }
                }
                else
                {
                    AutoRunTo(Target.transform.position, null);
                }
            }
            else
            {
                //Player skill
                if (Target.tag == "TreasureCase")
                {
                    // Treasure cases are opened within 1 m; farther ones are approached only with
                    // a clear line of sight, else dropped.
                    if (dist <= 1f)
                    {
                        MouseDown();
                        Target = null;
                    }
                    else
                    {
                        Vector3 start = Target.transform.position;
                        start.y++;
                        Vector3 end = Hero.MyHero.heroObj.transform.position;
                        end.y++;
                        Vector3 direction = start - end;
                        direction.Normalize();
                        float distance = Vector3.Distance(start, end);
                        bool isCollider = Physics.Raycast(end, direction, distance, (1 << 21) + (1 << 17) + (1 << 11));
                        Debug.DrawRay(end, direction, Color.red, distance);
                        if (!isCollider)
                        {
                            AutoRunTo(Target.transform.position, null);
                            return;
                        }
                        else
                        {
                            Target = null;
                            return;
                        }
                    }
                }
                else
                {

                    if (m_CurrentCmd == PlayerCommond.ePC_skill)
                    {
                        // During a skill, only role type 1 chases a target already in range, and
                        // only when the skill allows moving.
                        if (CanMoveDuringSkill() && m_PcRoleData.DataRaw.RoleType == 1)
                            PlayerNoramlRun(Target.transform.position);
                    }
                    else
                    {
                        // A blocked line of sight paths around the obstacle; a clear one attacks.
                        Vector3 start = Target.transform.position;
                        start.y++;
                        Vector3 end = gameObject.transform.position;
                        end.y++;
                        Vector3 direction = start - end;
                        float distance = Vector3.Distance(start, end);
                        bool isCollider = Physics.Raycast(end, direction, distance, (1 << 21) + (1 << 17) + (1 << 11));
                        if (isCollider)
                        {
                            AutoRunTo(Target.transform.position, null);
                            return;
                        }
                        else
                        {
                            MouseDown();
                        }
                    }
                }
            }
        }
    }

    void Check_Switch()
    {
        // Skipped while picking and until every monster is dead. Within 2 m on layers 9 and 11,
        // closed switches and doors tagged UICode are triggered and leave the auto-finding list,
        // and treasure cases are opened through a brief target and MouseDown.
        if (status == AutoStatus.Picking)
        {
            return;
        }
        RegionManager ro = GlobalTools.Instance.MonsterManager;
		if (ro == null)
		{
			return;
		}
        if (ro.MonsterAllDead() == false)
        {
            return;
        }
        Collider[] col = Physics.OverlapSphere(m_transform.position, 2f, 1 << 9 | 1 << 11);
        
        foreach (Collider co in col)
        {
            if (co.tag == "UICode")
            {
                if ((co.gameObject.layer == 9))
                {
                    TrapSwitch ts = co.gameObject.GetComponent<TrapSwitch>();
                    if (ts.m_Opened == TrapSwitchStatus.Close)
                    {
                        StopAutoPath();
                        ts.Speak();
                        if (ro != null)
                        {
                            ro.m_CurrentGroup.m_AutoFindingList.Remove(ts.gameObject);
                        }
                    }
                }
                else if ((co.gameObject.layer == 11))
                {
                    TransferNpcDoor ts = co.gameObject.GetComponent<TransferNpcDoor>();
                    StopAutoPath();
                    ts.Speak();
                    if (ro != null)
                    {
                        ro.m_CurrentGroup.m_AutoFindingList.Remove(ts.gameObject);
                    }
                }
            }

            if(co.tag == "TreasureCase")
            {
                Target = co.gameObject;
                MouseDown();
                Target = null;
            }
        }
    }
    float AutoFightTime;
    public void DoAutoFight()
    {
        // Without a sidekick object, the auto-battle tick runs at most every 0.3 s.
        if (!m_Sidekick)
        {
            if ((Time.time - AutoFightTime) >= 0.3f)
            {
                AutoFightTime = Time.time;
            }
            else
            {
                return;
            }
        }

		// Everything pauses while a boss appears, during an attack walk, and while the player
		// drives movement manually.
		if (BossAppearControl.BossAppearing)
		{
			StopAutoPath();
			return;
		}

        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }

        if ((Input.GetMouseButton(0) && CommonUIManager.Instance.TouchCon.m_bIsContinueMoving) || m_endPos != Vector3.zero)
        {
            StopAutoPath();
            return;
        }

        // Picking needs movement allowed and fighting needs attacks allowed; fighting runs only
        // once picking has set the phase to Fighting.
        if (CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE))
        {
            AutoPicking();
        }
        if (CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_ATTACK))
        {
            if (status == AutoStatus.Fighting) AutoFighting();
        }
    }
	
	public void SendAutoFightingEvent()
	{
		if (m_NetGame && m_bIsMaster)
		{
			// A new target is synced as a player uid when it is a player with a positive id;
			// anything else, and ticks with no target change, send the auto-path position.
			if (TargetChanged)
			{
				TargetChanged = false;
				// A target cleared since it was set falls through to the position sync below.
				if (Target != null && Target.tag == "TreasureCase")
				{
					m_autoPath.DoSendAutoPathPos();
				}
				else
				{
					int uid = -1;
					if (null != Target)
					{
						RoleData role = Target.gameObject.GetComponent<RoleData>();
						if (null != role)
						{
							uid = role.nPlayerId;
						}
					}
					if (uid > 0)
					{
						m_autoPath.DoSendAutoPathTarget(uid);
					}
					else
					{
						m_autoPath.DoSendAutoPathPos();
					}
				}
			}
			else
			{
				m_autoPath.DoSendAutoPathPos();
			}
		}
	}
    void UpdateHeroPosToServer()
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 15 && bHero)
        {
            // Sends this hero's x and z to the master client only.
            RaiseEventData data = new RaiseEventData((byte)NetEventType.Exchange_Hero_Position);
            data.HashData[(byte)RaiseEventDataType.X] = m_transform.position.x;
            data.HashData[(byte)RaiseEventDataType.Z] = m_transform.position.z;
            data.sendGroup = ReceiverGroup.MasterClient;
            EventDataQueue.Instance.EnRaiseData(data);
        }
    }

    public void DoCleanout()
    {
        if (m_bIsMaster)
        {
            CopyManager.MyCopyManager.DoCleanout();
        }
    }
    #endregion

    #region ------------------------------Pet------------------------------
    public SinglePet PetOutside
    {
        get
        {
            return m_PetOutside;
        }
        set
        {
            m_PetOutside = value;
            if (PetManager.MyPetManager.onRefreshPetOutOrInside != null)
            {
                PetManager.MyPetManager.onRefreshPetOutOrInside();
            }
        }
    }
    public Transform PetAppearPos()
    {
        // Pets appear at the first PetPosition the auto path can reach, else at the player; the
        // path is stopped either way.
        if (m_autoPath == null)
        {
            return transform;
        }
        foreach (Transform c in PetPosition)
        {
            if (m_autoPath.IsCanReach(c.position))
            {
                m_autoPath.StopPath();
                return c;
            }           
        }
        m_autoPath.StopPath();
        return transform;
    }
    public void DestroyPet()
    {
        if (PetOutside != null)
        {
            GameObject.Destroy(PetOutside.PetObj);
            PetOutside.PetObj = null;
            PetOutside = null;
        }
    }
    public void unsummonPet()
    {
        // The master outside the city records when the pet was recalled and its remaining health;
        // in the city the pet timer resets. Any pet is destroyed and the recall is broadcast.
        if (m_bIsMaster && !Hero.MyHero.InCity)
        {
            PetTime = Time.time;
            PetCD = Time.time;
            if (PetOutside != null && PetOutside.PetObj != null)
            {
                Health m_Health = PetOutside.PetObj.GetComponent<Health>();
                if (m_Health)
                {
                    PetHP = (int)m_Health.mHealth;
                }
            }
            if (PetManager.MyPetManager.onPetBack != null)
            {
                PetManager.MyPetManager.onPetBack(false);
            }
        }
        else if (Hero.MyHero.InCity)
        {
            PetTime = 0;
        }
        if (PetOutside != null)
        {
            GameObject.Destroy(PetOutside.PetObj);
            PetOutside.PetObj = null;
            PetOutside = null;
        } 
        SendPetGetBackEvent();
    }
    public void CallPetOut()
    {
        // Blocked while the pet cooldown timestamp lies in the future; summons slot 0 and marks
        // the master's player init done.
        if(PetCD > 0f && Time.time < PetCD)
        {
            return;
        }

        if (mRoleData.DataRaw.m_Pets[0] != null)
        {
            mRoleData.DataRaw.m_Pets[0].ApplySummonPet((int)SummonReasonType.Card_NormalSummonPet);
        }

        if (isMaster && !Hero.MyHero.myRoleData.PlayerInitOK)
        {
            Hero.MyHero.myRoleData.PlayerInitOK = true;
        }
    }
    public void UsePetSkill()
    {
        if (PetOutside == null)
        {
            return;
        }
        // The pet skill uses the first buff id of the first pet skill.
        if (mRoleData.DataRaw.m_PetSkill[0] != null)
        {
            int buffID = (int)mRoleData.DataRaw.m_PetSkill[0].mPetSkill.m_SkillConfig.nBuffID[0];
            PetOutside.m_Ai.SkillAI.DoSkillAni(buffID);
        }
    }
    public void CallPetOut(int index)
    {
        DestroyPet();
        // Swaps the chosen pet into slot 0 (refreshing the pet list), then summons slot 0 and
        // broadcasts it.
        if(index != 0)
        {
            SinglePet temp = mRoleData.DataRaw.m_Pets[0];
            mRoleData.DataRaw.m_Pets[0] = mRoleData.DataRaw.m_Pets[index];
            mRoleData.DataRaw.m_Pets[index] = temp;
            if (PetManager.MyPetManager.onRefreshPetList != null)
            {
                PetManager.MyPetManager.onRefreshPetList();
            }
        }
        if (mRoleData.DataRaw.m_Pets[0] != null)
        {
            mRoleData.DataRaw.m_Pets[0].CallPet();
            PetOutside = mRoleData.DataRaw.m_Pets[0];
            SendPetCreateEvent();
        }
    }
    public void SendPetCreateEvent()
    {
        // In a network game the pet is broadcast with PetOP 1 and registered with the region
        // manager as a MonsterControl; in the city the master sends PetOP 2 without position or
        // uid.
        if (m_NetGame && (m_bIsMaster || m_bIsEnemy))
        {
            Vector3 p = PetOutside.PetObj.transform.position;
            RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Create_Pet);
            data.HashData.Add((byte)RaiseEventDataType.PetOP, (byte)1);
            data.HashData.Add((byte)RaiseEventDataType.Str1, PetOutside.m_Name);
            data.HashData.Add((byte)RaiseEventDataType.Int1, PetOutside.m_nPetClass);
            data.HashData.Add((byte)RaiseEventDataType.Int2, PetOutside.m_nFinalMaxHealth);
            data.HashData.Add((byte)RaiseEventDataType.InstanceID, PetManager.MyPetManager.m_PetNetUID);
            data.HashData.Add((byte)RaiseEventDataType.TotalExp, PetOutside.m_Info.m_nPetID);
            data.HashData.Add((byte)RaiseEventDataType.ViewPoint,  new float[]{p.x,p.z} );
            EventDataQueue.Instance.EnRaiseData(data);
            if (RegionManager.Instance != null)
            {
                MonsterControl m = new MonsterControl();
                m.m_hl = PetOutside.PetObj.GetComponent<Health>();
                m.m_plani = PetOutside.PetObj.GetComponent<PlayerAnimation>();
                m.m_rgAi = PetOutside.m_Ai;
                m.m_obj = PetOutside.PetObj;
                RegionManager.Instance.AddPet(m);
            }
        }
        else
        {
            if (Hero.MyHero.InCity && m_bIsMaster)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Create_Pet);
                data.HashData.Add((byte)RaiseEventDataType.PetOP, (byte)2);
                data.HashData.Add((byte)RaiseEventDataType.Str1, PetOutside.m_Name);
                data.HashData.Add((byte)RaiseEventDataType.Int1, PetOutside.m_nPetClass);
                data.HashData.Add((byte)RaiseEventDataType.TotalExp, PetOutside.m_Info.m_nPetID);
                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    public void SendPetGetBackEvent()
    {
        // Recall is PetOP 3 with the pet uid (also removed from the region manager) in a network
        // game, PetOP 4 for the city master.
        if (m_NetGame && (m_bIsMaster || m_bIsEnemy))
        {
            UTools.__LogInfo("Copy Get Back " + PetManager.MyPetManager.m_PetNetUID);
            RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Create_Pet);
            data.HashData.Add((byte)RaiseEventDataType.PetOP, (byte)3);
            
            data.HashData.Add((byte)RaiseEventDataType.InstanceID, PetManager.MyPetManager.m_PetNetUID);
            EventDataQueue.Instance.EnRaiseData(data);
            if (RegionManager.Instance != null)
            {
                RegionManager.Instance.RemovePet(PetManager.MyPetManager.m_PetNetUID);
            }
        }
        else
        {
            if (Hero.MyHero.InCity && m_bIsMaster)
            {
                RaiseEventData data = new RaiseEventData((byte)NetEventType.Player_Create_Pet);
                data.HashData.Add((byte)RaiseEventDataType.PetOP, (byte)4);

                EventDataQueue.Instance.EnRaiseData(data);
            }
        }
    }
    #endregion

    #region ------------------------------Generals------------------------------
    void AutoCatchSoul()
    {
        SoulManager.MySoulManager.AutoCatchSoul(false);
    }

    void AutoUpdateSoul()
    {
        SoulManager.MySoulManager.DoAutoUpdateSoulEq();
    }
    public DateTime LastCheckTime = LocalTimeAdjustment.Localtimeadjustment.Now;

    void CheckTime()
    {
        // Non-master controllers keep polling every 10 s, or every 35 s under a speed-up above
        // 1.05.
        if (!isMaster)
        {
            if (Time.timeScale <= 1.05f)
            {
                Invoke("CheckTime", 10f);
            }
            else
            {
                Invoke("CheckTime", 35f);
            }
            return;
        }
        if (Time.timeScale <= 1.05f)
        {
            TimeSpan delTime = LocalTimeAdjustment.Localtimeadjustment.Now - LastCheckTime;
            // The master, at normal speed, returns without rescheduling if less than 9 s passed
            // since the last check; otherwise it stamps now and checks again in 10 s.
            if (delTime.TotalSeconds < 9)
            {
                return;
            }
        }
        else 
        {
            Invoke("CheckTime", 35f);
            return;
        }
        LastCheckTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        Invoke("CheckTime", 10f);
    }

    public void OtherData(GameEventArgs args)
    {
        StartCoroutine(ArenaManager.MyArenaManager.GetOtherRoleData(args));
    }

    #endregion

    public void UpdatePlayerSkill()
    {
        // Rebuilds skill ids and levels from the role data; guide mode keeps the configured ones.
        if (Game.Instance.IsGuider)
        {
            return;
        }
        m_SkillLv.Clear();
        // Basic attacks are RoleType * 10000 + 100, +101 and +102; example: role type 2 gives
        // 20100, 20101 and 20102, all sharing the levels of PlayerSkill[0].
        m_Attacks[0] = m_PcRoleData.DataRaw.RoleType * 10000 + 100;//普通攻击
        m_Attacks[1] = m_PcRoleData.DataRaw.RoleType * 10000 + 100 + 1;//普通攻击
        m_Attacks[2] = m_PcRoleData.DataRaw.RoleType * 10000 + 100 + 2;//普通攻击
        int[] skl = new int[] { m_PcRoleData.DataRaw.PlayerSkill[0].m_nSkillLevel, m_PcRoleData.DataRaw.PlayerSkill[0].FocusLevel[0].Num,
                            m_PcRoleData.DataRaw.PlayerSkill[0].FocusLevel[1].Num,m_PcRoleData.DataRaw.PlayerSkill[0].FocusLevel[2].Num};
        m_SkillLv[m_Attacks[0]] = skl;
        m_SkillLv[m_Attacks[1]] = skl;
        m_SkillLv[m_Attacks[2]] = skl;
        // Slot 0 comes from PlayerSkill[1] and slots 1 on from the selected skills; empty
        // selections leave their slot as it was.
        m_Skills[0] = m_PcRoleData.DataRaw.PlayerSkill[1].m_nSkillID; //冲撞
        for (int i=0; i<m_PcRoleData.DataRaw.m_SelectedSkill.Length; i++)
        {
            if (m_PcRoleData.DataRaw.m_SelectedSkill[i] == null)
            {
                continue;
            }
            m_Skills[i + 1] = m_PcRoleData.DataRaw.m_SelectedSkill[i].m_nSkillID;
        }
        // Level rows are stored only for slots 1 to 4 holding a positive id whose selection
        // exists.
        for (int i = 0; i < 4; ++i)
        {
            if (m_Skills[i + 1] <= 0)
            {
                continue;
            }
            if (m_PcRoleData.DataRaw.m_SelectedSkill[i] != null)
            {
                skl = new int[] { m_PcRoleData.DataRaw.m_SelectedSkill[i].m_nSkillLevel, m_PcRoleData.DataRaw.m_SelectedSkill[i].FocusLevel[0].Num,
                m_PcRoleData.DataRaw.m_SelectedSkill[i].FocusLevel[1].Num,m_PcRoleData.DataRaw.m_SelectedSkill[i].FocusLevel[2].Num};
                m_SkillLv[m_Skills[i+1]] = skl;
            }
        }
    }
    List<int> m_FirstSkills = new List<int>();
    List<int> m_SecondSkills = new List<int>();
    public void UpdateCopyUseSkill()
    {
        skillsconfig scf = null;
        // Sorts slots 1 to 4 into first-choice skills (CastLevelInCopy 1) and the rest; the lists
        // are appended to, not cleared.
        for (int i = 1; i < 5; ++i)
        {
            if (skillsconfig.dic.TryGetValue(m_Skills[i], out scf))
            {
                if (scf.CastLevelInCopy == 1)
                {
                    m_FirstSkills.Add(scf.SkillID);
                }
                else
                {
                    m_SecondSkills.Add(scf.SkillID);
                }
            }
        }
    }

    void AutoUseSkill()
    {
        // Auto skill: skipped during an attack walk and within 2 s (sidekick) or 4 s (others) of
        // the last one; distance defaults to 300 without a target.
        if (m_Motor.m_SpeedAddjuest != 0f)
        {
            return;
        }

        if (m_bsidekick && (Time.time - UseSkillTime) < 2f)
        {
            return;
        }
        if (!m_bsidekick && (Time.time - UseSkillTime) < 4f)
        {
            return;
        }

        float dist = m_Target != null ? Vector3.Distance(base.gameObject.transform.position, m_Target.transform.position) : 300f;
        int skillID = randGetSkill();
        if (skillID == 0)
        {
            return;
        }
        float vdist = (float)skillsconfig.dic[skillID].Distance;
        // Skills with Distance -1 skip this check; others need range for enemy-only skills, a
        // usable skill and enough MP.
        if (vdist != -1f)
        {
            if ((((int)skillsconfig.dic[skillID].nFriendType == -1 && (dist > vdist))
            || (!Can_Use_Skill(skillID) || !IsMPEnoughById(skillID))))
            {
                return;
            }   
        }
        if (skillsconfig.dic.ContainsKey(skillID))
        {
            // Ground-target skills aim at the target, and role type 2 aims one unit above it;
            // everything else aims at the caster.
            if ((int)skillsconfig.dic[skillID].SelectPos == 1)
            {
                if (m_Target != null)
                {
                    targetPos = m_Target.transform.position;
                }
                else
                {
                    targetPos = base.gameObject.transform.position;
                }
            } 
            else if (mRoleData.RoleType == 2)
            {
                if (m_Target != null)
                {
                    Vector3 vtar = m_Target.transform.position;
                    vtar.y = m_Target.transform.position.y + 1;
                    targetPos = vtar;
                }
                else
                {
                    targetPos = base.gameObject.transform.position;
                }
            }
            else
            {
                targetPos = base.gameObject.transform.position;
            }
        }
        CmdSkillsById(skillID);
        // Ground-target skills get their pick at the target immediately, which casts them.
        if (skillsconfig.dic.ContainsKey(skillID) && (int)skillsconfig.dic[skillID].SelectPos == 1 && m_Target != null)
        {
            DoSkillPosSelect(m_Target.transform.position, false);
        }  
        UseSkillTime = Time.time;

    }
    int randGetSkill()
    {
        int skillID = 0;
        float vdist = 0f;
        // Returns the first usable first-choice skill in order, else one random second-choice
        // skill if usable; Distance -1 skills are never returned, and 0 means none.
        for (int i = 0; i < m_FirstSkills.Count; ++i)
        {
            skillID = m_FirstSkills[i];
            if (skillID == 0)
            {
                continue;
            }
            vdist = (float)skillsconfig.dic[skillID].Distance;
            if (vdist != -1f)
            {
                if (!Can_Use_Skill(skillID) || !IsMPEnoughById(skillID))
                {
                    continue;
                }
                return skillID;
            }
        }
        if (m_SecondSkills.Count <= 0)
        {
            return 0;
        }
        int index = UnityEngine.Random.Range(0, m_SecondSkills.Count);
        skillID = m_SecondSkills[index];
        vdist = (float)skillsconfig.dic[skillID].Distance;
        if (vdist != -1f)
        {
            if (!Can_Use_Skill(skillID) || !IsMPEnoughById(skillID))
            {
                return 0;
            }
            return skillID;
        }
        return 0;
    }

    
    #region 辅助(大师/随从)
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_fSidekickComeout = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_fSidekickComeBack = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_fSidekickCD = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_fSidekickBackTime = 0f;
    public GameObject m_Sidekick;
    public PlayerController sidekickpcon;
    //开启随从
    public void ApplyCreateSidekick()
    {
        // Only copy types 4 and 9, and type 5 in group 303, request the sidekick's data, and only
        // with a sidekick id and the network up.
        CopyConfig vc = null;
        if (CopyConfig.dic.TryGetValue(CopyManager.MyCopyManager.m_nCurrentCopyID, out vc))
        {
            if (vc.m_nCopyType == 4 || (vc.m_nCopyType == 5 && vc.m_nGroupid == 303) || vc.m_nCopyType == 9)
            {
                if (Hero.MyHero.myRoleData.m_nSidekickID > 0 && Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.GetOtherDataInfo(Hero.MyHero.myRoleData.m_nSidekickID, 0);
                }
            }
        }
    }
    //创建随从
    public void CreateSidekick()
    {
        // The sidekick copy is created hidden and made master so it runs its own auto battle and
        // copy skills.
        m_Sidekick = ArenaManager.MyArenaManager.CreateSidekickCopy();
        if (m_Sidekick != null)
        {
            sidekickpcon = m_Sidekick.GetComponent<PlayerController>();
            sidekickpcon.m_bIsMaster = true;
            sidekickpcon.UpdateCopyUseSkill();
            m_Sidekick.SetActive(false);
            ArenaManager.MyArenaManager.UpdateSidekickAttrDataCopy();
        }
    }
    //召唤随从
    public void ApplyCallSidekickOut()
    {
        // Refused while the 35 s cooldown since the last call-out is running; applyingSidekick
        // blocks duplicate server requests until SidekickBack clears it.
        if ((float)m_fSidekickComeout != 0 && (Time.time - (float)m_fSidekickCD) < 0f)
        {
            UIFontEffectManager.AddFontEffect("SidekickCD",null, true, 3, 0.2f, 0, 0.3f, 0);
            return;
        }
        if (Game.Instance.NetWorkOk() && !applyingSidekick)
        {
            NetLogic.Instance.SidekickEvents(SidekickType.Sidekick_CopyCallSidekick);
            applyingSidekick = true;
        }
    }
    bool applyingSidekick = false;
    //随从返回
    public void CallSidekickReturn()
    {
        // Shows the sidekick at the hero's pet spawn point, resets it to idle auto battle, and
        // starts its 25 s lifetime and 35 s cooldown.
        if (m_Sidekick != null)
        {
            m_Sidekick.SetActive(true);
            m_Sidekick.transform.position = Hero.MyHero.m_Controller.PetAppearPos().position;
            
            if (sidekickpcon != null)
            {
                sidekickpcon.m_bIsMaster = true;
                sidekickpcon.m_bsidekick = true;
                sidekickpcon.Target = null;
                sidekickpcon.m_CurrentCmd = PlayerCommond.ePC_idle;
                sidekickpcon.StopAutoPath();
                sidekickpcon.PlayMissionCompleteEffect();
                if (sidekickpcon.m_bAutoFighting == false)
                {
                    sidekickpcon.m_bAutoFighting = true;
                }
            }
            
            m_fSidekickComeout = Time.time;
            m_fSidekickComeBack = Time.time + 25f;
            m_fSidekickCD = Time.time + 35f;
            if (SidekickManager.MyManager.onSidekickOut != null)
            {
                SidekickManager.MyManager.onSidekickOut();
            }
        }
    }
    //随从退回
    public void SidekickBack()
    {
        // Hides the sidekick and allows a new call-out request.
        applyingSidekick = false;
        if (m_Sidekick != null)
        {
            m_Sidekick.SetActive(false);
            if (sidekickpcon != null && sidekickpcon.m_bAutoFighting == false)
            {
                sidekickpcon.m_bAutoFighting = false;
            }
        }
    }
    public void SidekickTransform()
    {
        // Moves the sidekick onto the hero.
        if (m_Sidekick != null)
        {
            m_Sidekick.transform.position = Hero.MyHero.heroObj.transform.position;
        }
    }
    #endregion
}
