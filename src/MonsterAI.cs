/*
 * Drives one monster or pet through the AI actions held in m_AiAction, moving it with a
 * NavMeshAgent and playing PlayerAnimation clips through SetAnimationStateId. Start arms several
 * InvokeRepeating timers. The 0.05 s event tick runs CheckEvent to pick the next action and
 * UpdateAI to carry it out, and it does so only while the current clip is an idle or locomotion
 * clip. Attack, skill, hurt, death and fade states move on through public callbacks such as
 * AttackAniEnd, SkillAni0End and DieAniEnd, which put the animation back into a state the tick
 * accepts. In a multiplayer copy the master instance makes the decisions and broadcasts AI
 * changes, destinations, clips and targets as Photon events; other instances apply them through
 * the Sync methods and run only the Copy update variants. Death is deferred: DoDie raises a flag,
 * the die timer calls BeginDie, and the die and fade callbacks finally signal DestroyObject.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// The Do*Update timer methods are started by name through InvokeRepeating, so renaming one stops
/// it from being scheduled, with no compile error. AttackAniEnd, SkillAniEnd, HurtedAniEnd,
/// DieAniEnd, SkillAni0End and ActiveAniEnd are not called by this class's own code; they are the
/// hooks that move attack, skill, hurt, wake and death states on.
/// </summary>
public class MonsterAI : AnimateMsgAccepter
{
    /// <summary>
    /// Animation ids index PlayerAnimation's clip set. A value of -1 marks a clip this monster
    /// lacks, because SetAnimationStateId ignores negative ids.
    /// </summary>
    public int m_AniIdMove = 1;
    public int m_AniIdRun = 2;
    public int m_AniIdAttack = 3;
    public int m_AniIdHurted = 11;
    public int m_AniIdDie = 12;
    /// <summary>
    /// AttackAniEnd and SkillAniEnd play the cooldown clip only when its id is above 0, so 0 turns
    /// that clip off as well.
    /// </summary>
    public int m_AniIdCd = -1;
    public int m_AniIdScale = -1;
    /// <summary>
    /// With m_Sleepby set, OnEnable starts the sleep clip and disables the agent, and the target
    /// search plays m_AniIdActive before the StandAttack logic runs.
    /// </summary>
    public int m_AniIdSleep = -1;
    public int m_AniIdActive = -1;
    public int m_AniIdGeBuLinDie = -1;
    public int m_AniIdGeBuLinIdle = -1;
    public int m_AniIdPetAppear = -1;

    /// <summary>
    /// Used as the exclusive upper bound of an integer Random.Range, so patrol angles are the whole
    /// radians 0 to 5.
    /// </summary>
    const int m_2pi = 6;
	/// <summary>
	/// GetTargetMaskByCamp returns m_playerLayer for an object on layer 9 and m_monsterLayer
	/// otherwise; CallSupport uses the other of the two masks.
	/// </summary>
	const int m_playerLayer = 256;
	const int m_monsterLayer = 512;
	/// <summary>
	/// Mask for the corpse-knockback raycast in DoDieUpdate.
	/// </summary>
	const int m_ObstructLayer = 2048;
    /// <summary>
    /// Optional PlayerController on the same object; UpdateAttack sets a skill id on it before a
    /// basic attack.
    /// </summary>
    PlayerController pconMonster;
    PlayerAnimation m_AniScript;	
	
	//-----------宠物 召唤兽等来自玩家的信息------------
    public bool m_bIsPet = false;
    /// <summary>
    /// Owner of a pet. Its PetPosition slots are the pet's follow targets, and DieAniEnd clears its
    /// pet references.
    /// </summary>
    public PlayerController m_Master;

    //测试类型 
    public int m_MonsterType = 0;

    /// <summary>
    /// DoHurted rolls Random.Range(0, 100), which gives 0 to 99, and plays the hurt clip when the
    /// roll is at most this value. So 100 always plays it and 50 plays it on 51 rolls out of 100.
    /// </summary>
    public int HurtAniPercent = 100;
	
	//---怪物AI选项---
    //  怪物类型
    public MstAiType m_AiType = MstAiType.Ai_ActiveAttack;

    /// <summary>
    /// Stand, ExStand and PetAppear count as idle clips for RandomIdleAction, CanCurAniUpdate and
    /// the pet idle checks.
    /// </summary>
    public int m_AniIdStand = 0;
    public int m_AniIdExStand = 4;
    public string m_szName = "";

    //  移速
    public float m_SlowSpeed = 0.5f;
    /// <summary>
    /// When a BuffManager is present, DoSpeedUpdate reapplies the walk or run speed every 0.2 s,
    /// scaled by m_MoveSpeedRate.
    /// </summary>
    public float m_walkSpeed = 3.5f;
    public float m_runSpeed = 5.5f;

    //  巡逻选项
    public int m_MaxRefreshPosTick = 15; // 更新坐标的长度
    //  是否巡逻
    public bool m_CanPatrol = true;
    /// <summary>
    /// Passed to AgentRunOrMove when a patrol leg starts, so a true value makes patrol legs use
    /// m_runSpeed from the next speed tick.
    /// </summary>
    public bool m_PatrolRun = false;
    //  路过目的点的距离在这个值内则认为达到
    float m_PatrolStopDis = 1.0f;

    //  固定路线
    public Vector3[] m_PatrolPosList = new Vector3[0];
    /// <summary>
    /// m_PatrolStep is +1 or -1 and m_NextPatrolPos indexes m_PatrolPosList. UpdateAiPatrol walks
    /// the fixed route back and forth, flipping the step at either end. An empty list makes it use
    /// random points around m_PosBorn instead.
    /// </summary>
    int m_PatrolStep = 1;
    int m_NextPatrolPos = 0;

    //  巡逻停止CD 秒
    float PatrolCD = 3.0f;
    /// <summary>
    /// After each patrol leg the monster waits m_PatrolCD plus a random 0 to m_PatrolRandCD
    /// seconds; with 3 and 1 that is 3 to 4 s.
    /// </summary>
    public float m_PatrolCD
    {
        get { return PatrolCD; }
        set { PatrolCD = value; }
    }
    float PatrolRandCD = 1.0f;
    public float m_PatrolRandCD
    {
        get { return PatrolRandCD; }
        set { PatrolRandCD = value; }
    }
    // 巡逻步长
    public int m_PatrolRange = 5;
    // 被攻击后返回原位时是否巡逻
    [HideInInspector]
    public bool m_isBackWhenLoseTarget = true;

    //---自动攻击参数---
    // 视野 / 警戒范围
    public float m_ViewRang = 10f;
    // 攻击选择
    public int attackType = 0;

    // 多人游戏血条个数
    public int m_bloodBarNum = 1;
    public int m_BloodBarNum {
        get { return m_bloodBarNum; }
        set { m_bloodBarNum = value; }
    }
    // 攻击动画播放间隔
    float attackInterval = 1f;
    /// <summary>
    /// The basic-attack cooldown is m_AttackInterval plus Random.Range(0, m_AttackRandInterval)
    /// seconds. With both set to 1, the next attack comes 1 to 2 s later.
    /// </summary>
    public float m_AttackInterval
    {
        get { return attackInterval; }
        set { attackInterval = value; }
    }
    float attackRandInterval = 1f;
    public float m_AttackRandInterval
    {
        get { return attackRandInterval; }
        set { attackRandInterval = value; }
    }

    // 攻击距离
    float attackRange = 3f;
    /// <summary>
    /// Passed to bullets as damageradiu; melee hits do not read it.
    /// </summary>
    public float damageRadius = 1f;
    /// <summary>
    /// Serves as the agent's stopping distance while chasing and as the horizontal reach in
    /// InAttackDist. UpdateScaling multiplies it by the scale factor, so repeated scale events
    /// compound.
    /// </summary>
    public float m_AttackRange
    {
        get { return attackRange; }
        set { attackRange = value; }
    }

    //召唤小怪
    public bool m_IsCallSupport = true;
    /// <summary>
    /// Radius that CallSupport searches for allies to pull into the fight.
    /// </summary>
    float m_CallRange = 10f;

    // 攻击力
    float attackPow = 3f;
    /// <summary>
    /// Base damage; GetAttackPow adds the buff modifier on top.
    /// </summary>
    public float m_AttackPow {
        get { return attackPow; }
        set { attackPow = value; }
    }

    public int maxMp = 100;
    public int m_AttackType
    {
        get { return attackType; }
        set { attackType = value; }
    }
    /// <summary>
    /// Critical chance in units of 1/10000. AttackTarget crits when Random.Range(0, 10000) is at
    /// most HitRate, so 500 gives 501 rolls in 10000, about 5 %. As an auto-property it starts at
    /// 0, which still crits on a roll of 0.
    /// </summary>
    public int HitRate { get; set; }
    /// <summary>
    /// Chooses between spawning a SimpleBullet and applying melee damage directly in AttackTarget.
    /// </summary>
    public bool m_AttackShoot = false;// 是否远程攻击
    //子弹预设
    public GameObject m_BulletPre;
    public Transform m_BulletPos; 
    public float m_bulletSpped = 2f;                //子弹速度
    public float m_BulletLifeTime = 1.0f;      // 子弹生命时间
    public ParticleSystem m_AttackEffect;
    /// <summary>
    /// Player id of the current target, or -1. The m_MonsterTarget setter keeps it current and
    /// NetSendAIChange sends it.
    /// </summary>
    private int mTargetid = -1;

    // 目标
    public bool m_bRefreshTargetPos = false;
    /// <summary>
    /// Setting the target refreshes mTargetid and nothing else; the OnDie/OnHurt subscriptions are
    /// managed only by ChangeMonsterTarget.
    /// </summary>
    public Transform m_MonsterTarget
    {
        get { return privateMonsterTarget; }
        set
        {
            privateMonsterTarget = value;
            if (privateMonsterTarget != null)
            {
                RoleData roleData = privateMonsterTarget.gameObject.GetComponent<RoleData>();
                if (roleData != null)
                {
                    mTargetid = roleData.nPlayerId;
                }
                else
                {
                    mTargetid = -1;
                }
            }
            else
            {
                mTargetid = -1;
            }
        }
    }

	/// <summary>
	/// Time.time stamp read by the lose-target waits in AiAttackEvent and AiGeBuLinEvent.
	/// OnTargetDie sets it, and 0 means it is unset.
	/// </summary>
	float LoseTargetTime= 0.0f;
	
	NavMeshAgent navagent;
	/// <summary>
	/// Looks the component up on first use; Start assigns it again explicitly.
	/// </summary>
	NavMeshAgent m_NavAgent
	{
		get 
		{ 
			if(navagent == null)
			{  
				navagent = this.gameObject.GetComponent<NavMeshAgent>();
			}
			
			return navagent; 
		}
		set
		{
			navagent = value;
		}
	}

	Health mhealth;
	/// <summary>
	/// Same lazy lookup as m_NavAgent.
	/// </summary>
	Health m_Health
	{
		get
		{
			if(mhealth == null)
			{
				mhealth = transform.GetComponent<Health>();
			}
			return mhealth ;
		}
		set
		{
			mhealth = value ;
		}
	}
	
	
	Transform localTrans;
	Transform m_localTrans
	{
		get 
		{ 
			if(localTrans == null)
			{  
				localTrans = transform;
			}
			
			return localTrans; 
		}
		set
		{
			localTrans = value;
		}
	}
	
	/// <summary>
	/// Reused buffer for CalculatePath reachability tests; the computed path is never handed to the
	/// agent.
	/// </summary>
	NavMeshPath m_NavMeshPathFind;

    /// <summary>
    /// Signalled once the die or fade sequence ends.
    /// </summary>
    DestroyObject m_DestroyObj;

    MstAiAction mAiAction = MstAiAction.AiAct_Idle;
    /// <summary>
    /// The setter acts only on a real change. On the master of a multiplayer copy it broadcasts the
    /// new action with mTargetid, and entering FollowAttack or Attack also broadcasts the target.
    /// BeginDie writes mAiAction directly and so skips both sends.
    /// </summary>
    MstAiAction m_AiAction
    {
        get { return mAiAction; }
        set
        {
			if(mAiAction != value )
			{
	            mAiAction = value;
	            if (m_bNetGame && m_bIsMasterMonster)
	            {
	                this.NetSendAIChange(mAiAction, mTargetid);
	            }

	            if (mAiAction == MstAiAction.AiAct_FollowAttack || mAiAction == MstAiAction.AiAct_Attack)
	            {
	                if (m_bNetGame && m_bIsMasterMonster)
	                {
	                    NetSend_MonsterTargetEvent();
	                }
	            }
			}
        }
    }

    /// <summary>
    /// Last animation id accepted by SetAnimationStateId. The tick gating, the idle logic and the
    /// hurt handling all read it.
    /// </summary>
    int m_curAniState = 0;
    /// <summary>
    /// Home point, with world x in .x and world z in .y. Patrol circles, the idle drift check and
    /// the walk home after losing a target all use it.
    /// </summary>
    public Vector2 m_PosBorn;
    [HideInInspector]
    bool m_bDieing = false;
    /// <summary>
    /// m_bDieing is set by BeginDie and cleared by DieAniEnd. While it is set, SetAnimationStateId
    /// ignores every request and most handlers return early.
    /// </summary>
    Vector3 m_DieMoveDir;
    /// <summary>
    /// Remaining corpse-knockback steps. It is 0 unless ResetDieMoveForce(false) loaded
    /// m_DieMoveMaxForce.
    /// </summary>
    int m_DieMoveForce = 0;
    public float m_DieMoveSpeed = 5.0f;
    public int m_DieMoveMaxForce = 5;
    int m_RefreshPosTick = 0;
    /// <summary>
    /// Time.time before which patrol stays idle; 0 means there is no wait.
    /// </summary>
    float m_PatrolIdleTime = 0f;
    /// <summary>
    /// True when the current patrol leg is done and a new point is needed.
    /// </summary>
    bool m_bPatrolArrived = false;
    Vector3 m_PatrolNewPos = Vector3.zero;
    /// <summary>
    /// Radius and angle of the last random patrol point. m_PatrolRange2 is half of m_PatrolRange
    /// and is set in OnEnable.
    /// </summary>
    int m_PatrolRandRange;
    int m_PatrolRange2;
    int m_PatrolRandDegree;	
    Transform privateMonsterTarget;

    //攻击的CD
	float m_AtkInterval;
	/// <summary>
	/// Tracks agent movement: 0 after NavAgent_Stop, 2 while moving, and 1 as the starting value
	/// that makes the first patrol tick play the move clip. When NavAgent_Desti gets the same
	/// destination and finds 0, it resumes the agent.
	/// </summary>
	int m_nNavRun = 1;

    //---更换目标时间间隔----
    private float fAiTime = 1.0f;
    /// <summary>
    /// Seconds until OnAttack may switch targets again, rerolled each time from an integer
    /// Random.Range.
    /// </summary>
    int m_TargetInterval = 5;

    private int m_intTmp = 0;
    /// <summary>
    /// Counts event ticks in AiFollowActiveEvent. The search runs when the count reaches 5, which
    /// is every sixth tick, about 0.3 s.
    /// </summary>
    int m_ViewTick = 0;
    /// <summary>
    /// Time.time at which the last retarget window opened.
    /// </summary>
    private float m_TargetTick = 0;
    /// <summary>
    /// Transform followed in the follow modes, set by FollowTarget and by SyncMonsterAI.
    /// </summary>
    Transform m_FollowTarget;
    bool m_isFollowing;
    /// <summary>
    /// Gate for OnAttack. It is cleared when a hit makes the monster retarget, and reopened when
    /// the retarget interval passes or the target is lost.
    /// </summary>
    bool m_CanChangeTarget = true;
    bool m_AgentNeedResume;

    public delegate void voidDelegate();
    /// <summary>
    /// Raised by ChangeMonsterTarget only when the target actually changes.
    /// </summary>
    public voidDelegate OnTargetChange;

    BuffManager mbuffmana;
    public BuffManager m_buffManager
    {
        get
        {
            if (mbuffmana == null)
            {
                mbuffmana = gameObject.GetComponent<BuffManager>();
            }
            return mbuffmana;
        }
        set
        {
            mbuffmana = value;
        }
    }

    // net
    public bool m_bIsMasterMonster = false;
    /// <summary>
    /// Only the master runs the decision logic and sends network events; Start forces this true
    /// outside multiplayer copies.
    /// </summary>
    bool m_bNetGame = false;
    /// <summary>
    /// Network identity of the monster; a negative id suppresses every outgoing event.
    /// </summary>
    public int m_nMonsterID = 0;

    Vector3 m_PosRecord = Vector3.zero;
    /// <summary>
    /// Scratch direction for the two face-to methods.
    /// </summary>
    Vector3 vdir_t1;
    /// <summary>
    /// Set by DoDie and consumed by DoDieUpdate, which delays BeginDie to the next die tick.
    /// </summary>
    bool m_bDieSignal = false;

    int m_nj;
    public MonsterSkill[] m_Skills;
    /// <summary>
    /// Indices into m_Skills that PerformSkills may roll. OnEnable refills the list with the
    /// m_AddAtOnce skills, and ActiveSkill adds more without duplicates.
    /// </summary>
    List<int> m_validSkills = new List<int>();

    /// <summary>
    /// -1 means the current attack is a basic one. Hit effects, hit-fly and damage read
    /// m_Skills[m_CurrentSkIdx] when it is 0 or above.
    /// </summary>
    int m_CurrentSkIdx = 0;
    // 0 normal; 1 skillAni0; 2 skillAni1; 3 skillAni3;
    int m_SkState = 0;
    /// <summary>
    /// Time.time at which a held skill phase ends, or -1 when the phase has no hold.
    /// DoSkillendUpdate compares it while m_SkState is 2.
    /// </summary>
    float m_CurrentSkEndHoldTime = 0f;
    /// <summary>
    /// Type-3 skill bullet spawned in SkillAni0End, kept so CancleSkill can return it to the pool.
    /// </summary>
    GameObject m_CurrentSkBullet;

    // 技能必须依赖的资源
    public GameObject[] m_ObjUnactiveList;
    public ParticleSystem m_Fire2;
    public int m_nAttackEffect1 = -1;
    public int m_nAttackEffect2 = -1;
    /// <summary>
    /// Effects looked up by id in ShowHitEffect.
    /// </summary>
    public KeyParticleInfo[] m_HitEffect;

    /// <summary>
    /// 0 means no scaling, 1 means scaling was requested by TriggerEvent, and 2 means scaling is in
    /// progress. m_ScaleDst is the target scale and m_ScaleVal is the factor applied to attack
    /// range afterwards.
    /// </summary>
    int m_ScaleState = 0;
    float m_ScaleSpeed = 0.1f;
    Vector3 m_ScaleDst = Vector3.one;
    float m_ScaleVal = 1.0f;

    float fScaleTime = 0.5f;

    RaycastHit m_hitInfo;
    public Renderer[] m_BodyRenders;

    bool m_disappearing = false;
    // 动画播放完之后渐变消失
    float m_testHitLen = 2.0f;
    /// <summary>
    /// Fade speed: UpdateDisappear lowers alpha by 0.5 × this value on each tick.
    /// </summary>
    public float m_DisappearSpeed = 1f;
    float fDisapperTime = 0.5f;
    Shader shader2;
    /// <summary>
    /// Current fade alpha, which starts at 0.7 in BeginDisappear.
    /// </summary>
    float m_tmpa;
    Color m_tmpColor;

    MonsterSkillAI m_SkillAI;
    public MonsterSkillAI SkillAI
    {
        get
        {
            if (m_SkillAI == null)
            {
                m_SkillAI = gameObject.GetComponent<MonsterSkillAI>();
            }
            return m_SkillAI;
        }
    }

	/// <summary>
	/// A faint ends in DoScaleUpdate once Time.time reaches m_FaintEnd.
	/// </summary>
	bool m_Fainting = false;

    /// <summary>
    /// Periods, in seconds, of the InvokeRepeating timers started by InitInvokeEvent.
    /// </summary>
    float fEventTime = 0.05f;
    float fDieingTime = 0.1f;
    float fFoceBackTime = 0.02f;

    float m_FaintEnd = 0f;

    /// <summary>
    /// Default hit sound and hit-effect ids; the current skill's ids replace them while a skill is
    /// active.
    /// </summary>
    public int m_AudioId = -1;
    public int m_ShoujiEffectID = -1;

    public bool m_Sleepby = false;
    /// <summary>
    /// Set by ActiveAniEnd; UpdateAiStandAttack does nothing until the wake clip has finished.
    /// </summary>
    bool m_SleepActive = false;

    private float fSpeedCheckTime = 0.2f;
    /// <summary>
    /// Multiplier on walk and run speed. DoHurted sets it to 0.3 and the hurt-end handler restores
    /// it to 1.
    /// </summary>
    public float m_MoveSpeedRate = 1.0f;
    float fSkillend = 0.2f;

    /// <summary>
    /// Chooses run or walk speed in DoSpeedUpdate.
    /// </summary>
    bool bRuning = false;

    /// <summary>
    /// m_bDoingSkill blocks basic attacks until SkillAniEnd. m_bDoingAttack stops the skill AI from
    /// starting a skill on top of a running basic attack.
    /// </summary>
    bool m_bDoingSkill = false;
    bool m_bDoingAttack = false;

    /// <summary>
    /// Knockback state. SetHurtMove loads force and direction, BeginHurtMove arms bHurtMove,
    /// DoFoceBackUpdate drains the force, and ForceBackStun holds a 0.5 s pause once the force
    /// reaches 0.
    /// </summary>
    bool bHurtMove = false;
    float ForceBack = 0f;
    Vector3 ForceDir = Vector3.zero;
    float ForceBackStun = 0f;

    public float m_GeBuLinRunRange = 10f;
	
	/// <summary>
	/// Drops requested so far. OnAttack keeps asking while this is below m_GeBuLinCanDropTime, so a
	/// value of -1 there disables drops.
	/// </summary>
	int m_GeBuLinDropCount = 0;
	public int m_GeBuLinDropId = 10200;
	public int m_GeBuLinCanDropTime = -1;
	
	/// <summary>
	/// Seconds an Ai_GeBuLin monster stays in LoseTarget before its warning clip plays.
	/// </summary>
	public float m_GeBuLinDieCountTime = 10.0f;
	/// <summary>
	/// Set by OnAttack for Ai_GeBuLin monsters; UpdateIdle then sends the monster into LoseTarget.
	/// </summary>
	bool m_GeBuLinActive = false;

    //个性buff添加
    public GameObject m_PetClassEffect;

	/// <summary>
	/// Reused scratch vectors for xz distances in AiAttackEvent. m_TempOtherV2 holds this monster's
	/// position and m_TempSelfV2 holds the player's.
	/// </summary>
	Vector2 m_TempOtherV2 = new Vector2(0,0);
	Vector2 m_TempSelfV2 = new Vector2(0,0);
	
	/// <summary>
	/// Path end last broadcast by NavAgent_Desti during chase and follow, used to skip sends for
	/// shifts under 2 units.
	/// </summary>
	Vector3 m_LastEndPos = Vector3.zero;

    /// <summary>
    /// Point faced by Ai_NoReaction monsters, set by SetBossTargetPlace.
    /// </summary>
    Vector3 m_TargetPlace;
    public Quaternion m_TurnRotation;
    bool m_CopyNavAgentStop;

    /// <summary>
    /// Resets per-activation state so a re-enabled monster starts idle at full health, then calls
    /// Start to redo the setup and restart the timers that OnDisable cancelled. m_ObjUnactiveList
    /// and m_Skills must be non-null arrays.
    /// </summary>
    public void OnEnable()
    {
        // Child used as the anchor for the auto-attack marker in UpdateAutoStatus; when it is
        // missing the marker is never shown.
        m_autoBind = transform.FindChild("touding2");
        // Integer division: a range of 5 gives 2, so random patrol radii then fall between 2 and
        // 4.
        m_PatrolRange2 = m_PatrolRange / 2;
        // Goes through the setter, so a non-idle monster on a multiplayer master broadcasts Idle.
        m_AiAction = MstAiAction.AiAct_Idle;
        m_curAniState = 0;

        m_bDieing = false;

        m_RefreshPosTick = 0;
        m_PatrolIdleTime = 0f;
        m_bPatrolArrived = false;
        m_PatrolRandRange = 0;
        m_PatrolRandDegree = 0;
        m_PatrolNewPos = Vector3.zero;
		// Goes through the setter, which also resets mTargetid to -1.
		m_MonsterTarget = null;
		m_AtkInterval=0.0f;
		m_nNavRun = 1;
        this.m_intTmp = 0;
        this.m_ViewTick = 0;
        this.m_PosRecord = Vector3.zero;

        if (this.m_Health)
        {
            this.m_Health.Revive();
        }

        // Sleeping monsters start in the sleep clip; the target search later wakes them with
        // m_AniIdActive.
        if (this.m_Sleepby)
        {
            this.SetAnimationStateId(this.m_AniIdSleep);
        }
        else
        {
            this.SetAnimationStateId(this.m_AniIdStand);
        }
        this.m_bDieSignal = false;

        this.m_SkState = 0;
        // No skill and no hold deadline are active.
        this.m_CurrentSkIdx = -1;
        this.m_CurrentSkEndHoldTime = -1;
        this.m_CurrentSkBullet = null;

        for (int m = 0; m < this.m_ObjUnactiveList.Length; ++m)
        {
            this.m_ObjUnactiveList[m].SetActive(false);
        }

        m_validSkills.Clear();
        for (int m = 0; m < m_Skills.Length; ++m)
        {
            if (m_Skills[m].m_AddAtOnce)
            {
                m_validSkills.Add(m);
            }
        }

        if (m_Fire2)
        {
            this.m_Fire2.Stop();
        }

        if (m_Sleepby)
        {
            if (this.m_NavAgent)
            {
                this.m_NavAgent.enabled = false;
            }
        }
        else
        {
            // On layer 10 the agent's enabled state is left as it is; several movement paths also
            // skip that layer.
            if (gameObject.layer != 10)
            {
                if (m_NavAgent)
                {
                    m_NavAgent.enabled = true;
                }
            }
        }

        this.m_DieMoveForce = 0;
        // Re-enabled because BeginDie and BeginGeBuLinDie turn the collider off.
        this.collider.enabled =true;
        this.m_SleepActive = false;
        this.m_MoveSpeedRate = 1.0f;
        this.m_CanChangeTarget = true;
        this.LoseTargetTime = 0.0f;
		this.m_GeBuLinActive = false;
		
	    Start();
    }

    public MstAiAction GetAiAction()
    {
        return m_AiAction;
    }

    public Transform GetTarget()
    {
        return m_MonsterTarget;
    }

    /// <summary>
    /// Called to assign network ownership. A non-master with an agent marks itself as stopped, so
    /// NavAgent_Desti resumes it on the first repeated destination.
    /// </summary>
    public void SetMasterMonster(bool bl, int nMonterID)
    {
        m_bIsMasterMonster = bl;
        m_nMonsterID = nMonterID;
        if (!m_bIsMasterMonster && m_NavAgent)
        {
            m_nNavRun = 0;
        }
    }

	void Awake()
	{
	
	}
    /// <summary>
    /// Setup shared by the first start and every OnEnable: decides master status, caches
    /// components, configures the agent and starts the timers.
    /// </summary>
    void Start()
    {
        this.m_localTrans = this.transform;
        this.m_bNetGame = (Game.Instance.IsMultiCopy());

        // Outside multiplayer copies every monster is its own master, which lets all the
        // master-only branches run.
        if (false == m_bNetGame)
        {
            m_bIsMasterMonster = true;
        }

        this.pconMonster = gameObject.GetComponent<PlayerController>();
        this.m_AniScript = this.m_localTrans.GetComponentInChildren<PlayerAnimation>();

		this.m_NavAgent = this.m_localTrans.gameObject.GetComponent<NavMeshAgent>();
        if (m_NavAgent)
        {
            // The patrol stop distance of 1 unit is the default until a chase or move sets
            // another.
            NavAgent_SetStopDist(m_PatrolStopDis);

            this.m_NavAgent.acceleration = 8f;
            this.m_NavAgent.angularSpeed = 360f;
            // The agent may walk only on the two named NavMesh layers.
            this.m_NavAgent.walkableMask = (1 << NavMesh.GetNavMeshLayerFromName("Default")) 
                | (1 << NavMesh.GetNavMeshLayerFromName("wayfinding"));
            this.m_NavAgent.autoRepath = true;
        }

        if (this.m_Sleepby && this.m_NavAgent)
        {
            this.m_NavAgent.enabled = false;
        }

        this.m_DestroyObj = this.m_localTrans.GetComponent<DestroyObject>();
        this.m_Health = this.m_localTrans.GetComponent<Health>();
		
		this.m_NavMeshPathFind = new NavMeshPath();

        this.m_buffManager = gameObject.GetComponent<BuffManager>();
        this.m_SkillAI = gameObject.GetComponent<MonsterSkillAI>();

        InitInvokeEvent();
    }

    void CancelInvokeEvent()
    {
        base.CancelInvoke();
    }

    /// <summary>
    /// Acts only while one of the idle clips plays. If the roll picks the stand id while standing,
    /// the stand clip keeps looping. Otherwise the stand clip's loop flag is cleared and the rolled
    /// clip is requested.
    /// </summary>
    public void RandomIdleAction()
    {
        if (m_AniScript)
        {
            if (m_curAniState == m_AniIdStand
                || m_curAniState == m_AniIdExStand
                || m_curAniState == m_AniIdPetAppear)
            {
                int RandId = GetRandomIdleAction();
                if (RandId == m_AniIdStand && m_curAniState == m_AniIdStand)
                {
                    m_AniScript.AniSets[RandId].bLoop = true;
                }
                else
                {
                    m_AniScript.AniSets[m_AniIdStand].bLoop = false;
                    SetAnimationStateId(RandId);
                }
            }
        }
    }

    /// <summary>
    /// Random.Range(1, 100) yields 1 to 99, and 81 to 99 return 1, so 1 comes up 19 times in 99 and
    /// 0 otherwise. The result is used directly as an animation id.
    /// </summary>
    public int GetRandomIdleAction()
    {
        return (UnityEngine.Random.Range(1, 100) > 80) ? 1 : 0;
    }

    /// <summary>
    /// Runs every frame. It keeps the auto-attack marker over this monster while the monster is
    /// alive and is the local hero's target, loading the marker on demand and releasing it
    /// otherwise. It also drops a target whose object has gone inactive.
    /// </summary>
    void UpdateAutoStatus()
    {
        if (m_MonsterTarget != null && m_MonsterTarget.gameObject.activeSelf == false)
        {
            m_MonsterTarget = null;
        }


        if (null == m_ptr && null != Hero.MyHero.heroObj)
        {
            m_ptr = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        }


        // The marker goes back to the pool while this monster is dying or is not the hero's
        // target.
        if (true == m_bDieing || (null != m_ptr && m_ptr.Target != this.gameObject))
        {
            if (null != ef_Auto)
            {
                ObjectPool.poolHandle.DestroyObject(ef_Auto);
            }

        }
        else if (null != m_autoBind)
        {
            if (null != ef_Auto)
            {
                if (null == uiCamera)
                {
                    // The UI camera for layer 10 is looked up once and cached.
                    uiCamera = UICamera.FindCameraForLayer(10).camera;
                }
                Camera mainCamera = Camera.main; ;
                // Falls back to the object named Main Camera; the frame's update is skipped if
                // that object has no Camera.
                if (Camera.main == null)
                {
                    GameObject cameraobj = GameObject.Find("Main Camera");
                    mainCamera = cameraobj.GetComponent<Camera>();
                    if (mainCamera == null)
                    {
                        // Skip this update call
                        return;
                    }
                }

                // World anchor goes to a screen point through the main camera, then to a world
                // point through the UI camera. Local z is then zeroed so the marker sits on the UI
                // plane.
                Vector3 p = mainCamera.WorldToScreenPoint(m_autoBind.position);
                Vector3 v = uiCamera.ScreenToWorldPoint(p);
                ef_Auto.transform.position = v;

                Vector3 pos = ef_Auto.transform.localPosition; pos.z = 0;
                ef_Auto.transform.localPosition = pos;
            }
            else if (false == m_BLoadingAuto)
            {
                // The flag stops repeat requests while the load is pending; the load callback
                // clears it.
                m_BLoadingAuto = true;
                ResourceManager.MyResMgr.AddRequest("autoAttackEffect", "Effect", OnLoadAutoAttackEffect ,null, true, true);
            }
        }

    }

    bool m_BLoadingAuto = false;
    GameObject ef_Auto;
    PlayerController m_ptr;
    Transform m_autoBind;
    Camera uiCamera;


    /// <summary>
    /// Load callback: takes a pooled instance of the marker prefab, parents it under
    /// SceneEffectRoot and resets its local placement.
    /// </summary>
    private void OnLoadAutoAttackEffect(UnityEngine.Object assert, object arg)
    {
        m_BLoadingAuto = false;
        ef_Auto = ObjectPool.poolHandle.CreateObject((GameObject)assert, Vector3.zero, Quaternion.identity) ;
        ef_Auto.transform.parent = SceneEffectRoot.Instance.transform;
        ef_Auto.transform.localPosition = Vector3.zero;
        ef_Auto.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Each timer first fires after 1 s and then repeats at its period; CancelInvokeEvent in
    /// OnDisable stops all of them. DoAiUpdate is scheduled but empty; decisions run on the 0.05 s
    /// event tick.
    /// </summary>
    private void InitInvokeEvent()
    {
        InvokeRepeating("DoDieUpdate", 1, fDieingTime);
        InvokeRepeating("DoScaleUpdate", 1, fScaleTime);
        InvokeRepeating("DoFoceBackUpdate", 1, fFoceBackTime);
        InvokeRepeating("DoDisapperingUpdate", 1, fDisapperTime);
        InvokeRepeating("DoEventCheckUpdate", 1, fEventTime);
        InvokeRepeating("DoAiUpdate", 1, fAiTime);
        InvokeRepeating("DoSpeedUpdate", 1, fSpeedCheckTime);
        InvokeRepeating("DoSkillendUpdate", 1, fSkillend);
    }
    /// <summary>
    /// First turns a pending death signal into BeginDie, then pushes the corpse while knockback
    /// steps remain. Each step moves m_DieMoveDir × 0.1 × m_DieMoveSpeed × force. Speed 5 with
    /// force 5 gives steps of 2.5, 2, 1.5, 1 and 0.5, which is 7.5 units in all.
    /// </summary>
    void DoDieUpdate()
    {
        if (m_bDieSignal == true)
        {
            this.BeginDie();
            m_bDieSignal = false;
            return;
        }

        if (m_bDieing)
        {
            if (m_DieMoveForce > 0)
            {
                Vector3 newposgap = m_DieMoveDir * (fDieingTime * m_DieMoveSpeed * m_DieMoveForce);
                float testLen = newposgap.magnitude + m_testHitLen;
                // Probes behind the monster for an obstacle on m_ObstructLayer, using a ray one
                // step plus m_testHitLen long.
                Physics.Raycast(m_localTrans.position, -(m_localTrans.forward), out m_hitInfo, testLen, m_ObstructLayer);
                if (m_hitInfo.collider)
                {
                    // On a hit, moves up to m_testHitLen short of the obstacle and ends the
                    // knockback.
                    this.transform.position += m_DieMoveDir.normalized * (m_hitInfo.distance - m_testHitLen);
                    m_DieMoveForce = 0;
                }
                else
                {
                    this.transform.position += newposgap;
                    --m_DieMoveForce;
                }
            }
        }
    }

    /// <summary>
    /// Scale events: state 1 plays the scale clip and moves to state 2, and state 2 grows or
    /// shrinks the monster each tick. With no scaling active, it checks whether a faint has run
    /// out.
    /// </summary>
    void DoScaleUpdate()
    {
        if (m_ScaleState == 1)
        {
            SetAnimationStateId(m_AniIdScale);
            m_ScaleState = 2;
            return;
        }
        else if (m_ScaleState == 2)
        {
            UpdateScaling();
            return;
        }

		if(m_Fainting)
		{
			if(Time.time >= m_FaintEnd)
			{
				m_Fainting = false;
				m_FaintEnd = 0f;
			}
			else
			{
				return;
			}
		}

    }

    /// <summary>
    /// Every 0.02 s the force drops by 0.1 and the agent moves by the remaining force along
    /// ForceDir; a force of 1 moves 0.9 + 0.8 + … + 0.1 = 4.5 units over ten ticks. When the force
    /// reaches 0 the stun time is stamped. 0.5 s later the agent resumes the chase and UpdateAI
    /// runs at once.
    /// </summary>
    void DoFoceBackUpdate()
    {
        if (bHurtMove == true && ForceBack > 0f)
        {
            ForceBack -= 5f * fFoceBackTime;
            if (ForceBack <= 0f)
            {
                ForceBack = 0f;
                this.ForceBackStun = Time.time;
            }
            // Move requires an enabled agent.
            m_NavAgent.enabled = true;
            m_NavAgent.Move(ForceDir.normalized * ForceBack);
        }
        else if (ForceBack == 0 && ForceBackStun > 0f)
        {
            if (Time.time - ForceBackStun > 0.5f)
            {
                ForceBackStun = 0f;
                bHurtMove = false;
                m_NavAgent.enabled = true;
                if (m_MonsterTarget != null)
                {
                    m_NavAgent.SetDestination(m_MonsterTarget.transform.position);
                    m_NavAgent.Resume();
                }
                UpdateAI();
            }

        }

    }

    void DoDisapperingUpdate()
    {
        if (m_disappearing == true)
        {
            UpdateDisappear();
        }
    }

    /// <summary>
    /// Decision and update run only while the current clip is idle or locomotion, so attack, skill,
    /// hurt and death clips hold the AI until their end callbacks switch back.
    /// </summary>
    void DoEventCheckUpdate()
    {
        if (false == CanCurAniUpdate())
        {
            return;
        }

        CheckEvent();
        UpdateAI();
    }

    void DoAiUpdate()
    {
    }

    /// <summary>
    /// Recomputes agent speed as walk or run speed times m_MoveSpeedRate, then adds the buff
    /// modifier of kind 1; run 5.5 at rate 0.3 gives 1.65 before buffs. When a BuffManager exists,
    /// this overrides speeds set elsewhere within 0.2 s.
    /// </summary>
    void DoSpeedUpdate()
    {
        if (m_buffManager)
        {
            if (bRuning)
            {
                m_NavAgent.speed = m_runSpeed * m_MoveSpeedRate;
            }
            else
            {
                m_NavAgent.speed = m_walkSpeed * m_MoveSpeedRate;
            }
            m_NavAgent.speed += m_buffManager.BuffFixValue(1, m_NavAgent.speed);
        }
    }

    /// <summary>
    /// Ends a held skill phase once its deadline passes. SkillAni1End moves m_SkState to 3, so this
    /// fires once per skill.
    /// </summary>
    void DoSkillendUpdate()
    {
        if (m_SkState == 2 && m_CurrentSkEndHoldTime > 0f && Time.time > m_CurrentSkEndHoldTime)
        {
            this.SkillHoldTimeEnd();
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAutoStatus();
    }

    /// <summary>
    /// Adds m_ScaleSpeed to every axis each 0.5 s until x passes m_ScaleDst.x in the direction of
    /// travel. It then returns to the stand clip and scales attack range and stopping distance by
    /// m_ScaleVal. From scale 1 with speed 0.1 and factor 1.5 this takes about five ticks, and a
    /// range of 3 becomes 4.5.
    /// </summary>
    void UpdateScaling()
    {
        this.m_localTrans.localScale += new Vector3(m_ScaleSpeed, m_ScaleSpeed, m_ScaleSpeed);
        if (m_ScaleSpeed > 0)
        {
            if (this.m_localTrans.localScale.x >= m_ScaleDst.x)
            {
                m_ScaleState = 0;
                SetAnimationStateId(m_AniIdStand);
                m_AttackRange = m_AttackRange * m_ScaleVal;
                NavAgent_SetStopDist(m_AttackRange);
            }
        }
        else if (this.m_localTrans.localScale.x <= m_ScaleDst.x)
        {
            m_ScaleState = 0;
            SetAnimationStateId(m_AniIdStand);
            m_AttackRange = m_AttackRange * m_ScaleVal;
            NavAgent_SetStopDist(m_AttackRange);
        }
    }

    /// <summary>
    /// True for the locomotion and idle clips. -1 is rejected first, so configured ids left at -1
    /// never match.
    /// </summary>
    bool CanCurAniUpdate()
    {
        if (m_curAniState != -1)
        {
            if (m_curAniState == m_AniIdMove ||
                m_curAniState == m_AniIdStand ||
                m_curAniState == m_AniIdExStand ||
                m_curAniState == m_AniIdRun ||
                m_curAniState == m_AniIdSleep ||
                m_curAniState == m_AniIdGeBuLinIdle ||
                m_curAniState == m_AniIdPetAppear)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Target layer and mask for the opposing side, chosen from this object's own layer.
    /// </summary>
    int GetTargetLayerByCamp()
    {
        if (gameObject.layer == 9)
        {
            return 8;
        }
        else
        {
            return 9;
        }
    }

    int GetTargetMaskByCamp()
    {
        if (gameObject.layer == 9)
        {
            return m_playerLayer;
        }
        else
        {
            return m_monsterLayer;
        }
    }

    /// <summary>
    /// Pet pickup: looks for colliders within 10 units of the hero and heads at run speed to the
    /// first one with a computed path, broadcasting the move. With room in the backpack it tries
    /// mask 8192, and tries mask 16384 only when the first query found nothing. With a full
    /// backpack it takes from mask 8192 only settled items whose config type is 7, then any item on
    /// 16384.
    /// </summary>
    bool CheckPickUpItem()
    {
        // 先检测金币
        if (!Hero.MyHero.isBackPackFull())
        {
            Collider[] cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10f, 8192);
            // If this query finds colliders but none of them has a path, the method returns false
            // without trying the other mask.
            if (cols.Length > 0)
            {
                foreach (Collider col in cols)
                {
                    if (m_NavAgent.CalculatePath(col.gameObject.transform.position, m_NavMeshPathFind))
                    {
                        this.NavAgent_Desti(col.gameObject.transform.position, 0.2f, m_runSpeed, true);
                        return true;
                    }
                }
            }
            else
            {
                cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10f, 16384);
                if (cols.Length > 0)
                {
                    foreach (Collider col in cols)
                    {
                        if (m_NavAgent.CalculatePath(col.gameObject.transform.position, m_NavMeshPathFind))
                        {
                            this.NavAgent_Desti(col.gameObject.transform.position, 0.2f, m_runSpeed, true);
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            // 只检测金币
            Collider[] cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10f, 8192);
            for (int i = 0; i < cols.Length; i++)
            {
                DropItemInfo dii = cols[i].gameObject.GetComponent<DropItemInfo>();
                if (dii)
                {
                    // Items still in their jump are skipped.
                    if (dii.m_jumping)
                    {
                        continue;
                    }
                    else
                    {
                        if (dii.m_ItemID > 0)
                        {
                            if (itemconfig.dic.ContainsKey(dii.m_ItemID))
                            {
                                itemconfig t = itemconfig.dic[dii.m_ItemID];
                                if (t != null && (int)t.type == 7)
                                {
                                    if (m_NavAgent.CalculatePath(cols[i].gameObject.transform.position, m_NavMeshPathFind))
                                    {
                                        this.NavAgent_Desti(cols[i].gameObject.transform.position, 0.2f, m_runSpeed, true);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            cols = Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 10f, 16384);
            if (cols.Length > 0)
            {
                foreach (Collider col in cols)
                {
                    if (m_NavAgent.CalculatePath(col.gameObject.transform.position, m_NavMeshPathFind))
                    {
                        this.NavAgent_Desti(col.gameObject.transform.position, 0.2f, m_runSpeed, true);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Decision step, run on the master only. A move or attack action blocked by a buff stops here.
    /// An idle monster that can patrol drops its target and starts patrolling; every other case
    /// goes to the handler for m_AiType.
    /// </summary>
    void CheckEvent()
    {        
        if (m_bNetGame && (!m_bIsMasterMonster))
        {
            return;
        }
        if (false == CanDoAi(m_AiAction))
        {
            return;
        }

        if (m_CanPatrol && m_AiAction == MstAiAction.AiAct_Idle)
        {
            if (m_MonsterTarget != null)
			{
				m_MonsterTarget = null;
			}
			
            m_AiAction = MstAiAction.AiAct_Patrol;
        }
        else
        {
            switch (m_AiType)
            {
                case MstAiType.Ai_ActiveAttack:
                    AiAttackEvent();
                    break;
                case MstAiType.Ai_GeBuLin:
                    AiGeBuLinEvent();
                    break;
                case MstAiType.Ai_NoReaction:
                case MstAiType.Ai_NoReaction_myself:
                    AiNoReactionEvent();
                    break;
                case MstAiType.Ai_CanFollow:
                    AiFollowingEvent();
                    break;
                case MstAiType.Ai_FollowActive:
                    AiFollowActiveEvent();
                    break;
            }
        }
    }

    /// <summary>
    /// Decision handler for Ai_ActiveAttack, shared by pets and monsters.
    /// </summary>
    void AiAttackEvent()
    {
        //检测是否宠物
        if (m_bIsPet && m_bIsMasterMonster)
        {
            // A master pet 15 or more units from its master teleports to a reachable pet slot.
            // Every reachable slot is checked in turn, and the distance to the master is measured
            // afresh for each one.
            if (m_Master != null)
            {
                foreach (Transform transPet in m_Master.PetPosition)
                {
                    if (m_NavAgent.CalculatePath(transPet.position, m_NavMeshPathFind))
                    {
                        float distToMaster = Vector3.Distance(gameObject.transform.position,m_Master.transform.position);
                        if (distToMaster >= 15f)
                        {
                            m_MonsterTarget = null;
                            MovePosTo(transPet.position);
                        }
                    }
                }
            }
        }

        // From a calm state, pets follow the master or collect items, while monsters look for
        // players in sight.
        if (this.m_AiAction == MstAiAction.AiAct_Idle ||
            this.m_AiAction == MstAiAction.AiAct_Patrol ||
            this.m_AiAction == MstAiAction.AiAct_LoseTarget)
        {
            // A pet with a target fights, and waits while its appear clip plays. A reachable
            // pickup wins over following. Otherwise the first reachable pet slot decides between
            // following and staying idle within 0.5 units.
            if (m_bIsPet && gameObject.layer != 10)
            {
                if (m_MonsterTarget != null)
                {
                    m_AiAction = MstAiAction.AiAct_FollowAttack;
                    return;
                }

                if (m_Master)
                {
                    if (m_curAniState == m_AniIdPetAppear)
                    {
                        return;
                    }

                    // 检测是否有金币或者掉落物
				    if (CheckPickUpItem())
                    {
                        m_AiAction = MstAiAction.AiAct_MoveTo;
                        return;
                    }
                    else
                    {
                        foreach (Transform transPet in m_Master.PetPosition)
                        {
                            if (m_NavAgent.CalculatePath(transPet.position, m_NavMeshPathFind))
                            {
                                float distToMaster = Vector3.Distance(gameObject.transform.position, transPet.position);

                                if (distToMaster >= 0.5f)
                                {
                                    m_MonsterTarget = null;
                                    m_AiAction = MstAiAction.AiAct_Following;
                                }
                                else
                                {
                                    if (m_curAniState != m_AniIdPetAppear && m_curAniState != m_AniIdStand && m_curAniState != m_AniIdExStand)
                                    {
                                        SetAnimationStateId(m_AniIdStand);
                                    }
                                    m_AiAction = MstAiAction.AiAct_Idle;
                                }
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (m_curAniState != m_AniIdPetAppear && m_curAniState != m_AniIdStand && m_curAniState != m_AniIdExStand)
                    {
                        SetAnimationStateId(m_AniIdStand);
                    }
                    m_AiAction = MstAiAction.AiAct_Idle;
                }
                return;
            }

            // 下面情况为非宠物，视野内搜索，发现目标则攻击
            foreach(PlayerController PC in PlayerController.m_AllPlayers)
            {
				if(PC == null 
				|| PC.gameObject.activeSelf == false
				|| null==PC.m_MainHealth
				|| PC.m_MainHealth.health <= 0
				)
				{
					continue;
				}

                m_TempOtherV2.x = this.m_localTrans.position.x;
                m_TempOtherV2.y = this.m_localTrans.position.z;

                m_TempSelfV2.x = PC.transform.position.x;
                m_TempSelfV2.y = PC.transform.position.z;
                
        		if(Vector2.Distance(m_TempOtherV2,m_TempSelfV2) <= this.m_ViewRang)
				{
                    if (m_MonsterTarget != PC.transform)
                    {
                        ChangeMonsterTarget(PC.transform);
                    }
                    CallSupport(m_MonsterTarget.transform);

                    // Sleeping monsters go to StandAttack and play the wake clip; others start
                    // running at the target. Either switch is cancelled when a buff forbids the
                    // new action.
                    if (m_Sleepby)
                    {
                        if (false == CanDoAi(MstAiAction.AiAct_StandAttack))
                        {
                            return;
                        }

                        m_AiAction = MstAiAction.AiAct_StandAttack;
                        SetAnimationStateId(m_AniIdActive);
                    }
                    else
                    {
                        m_PosRecord = m_localTrans.position;

                        m_intTmp = 0;

                        if (false == CanDoAi(MstAiAction.AiAct_FollowAttack))
                        {
                            return;
                        }

                        SetAnimationStateId(m_AniIdRun);
                        m_AiAction = MstAiAction.AiAct_FollowAttack;
                    }

					return;
				}
            }
        }
        else if (this.m_AiAction == MstAiAction.AiAct_FollowAttack || this.m_AiAction == MstAiAction.AiAct_StandAttack || this.m_AiAction == MstAiAction.AiAct_Attack)
        {
            // On a lost target: a new retarget interval of 5 to 11 s, retargeting allowed, and the
            // monster stands still in LoseTarget.
            if (m_MonsterTarget == null)
            {
                m_TargetTick = 0;
                m_TargetInterval = UnityEngine.Random.Range(5, 12);
                m_CanChangeTarget = true;
                m_AiAction = MstAiAction.AiAct_LoseTarget;
                StopNavAgent();
                SetAnimationStateId(m_AniIdStand);
                return;
            }
            else if (Time.time - m_TargetTick >= m_TargetInterval)
            {
                // With a target, each interval reopens retargeting for OnAttack and rolls a new
                // interval of 8 to 11 s.
                m_TargetInterval = UnityEngine.Random.Range(8, 12);
                m_TargetTick = Time.time;
                m_CanChangeTarget = true;
                return;
            }
        }

        // After 10 s in LoseTarget, measured from LoseTargetTime, the monster walks home at run
        // speed. While LoseTargetTime is 0 the test compares against game start, so it passes once
        // the game has run 10 s.
        if (m_AiAction == MstAiAction.AiAct_LoseTarget && Time.time - LoseTargetTime > 10.0f)
        {
            LoseTargetTime = 0.0f;
            m_intTmp = 0;
            if (false == CanDoAi(MstAiAction.AiAct_MoveTo))
            {
                return;
            }

            m_AiAction = MstAiAction.AiAct_MoveTo;
            
            if (m_isBackWhenLoseTarget)
            {
                // The home point uses the monster's current height, with m_PosBorn supplying x and
                // z.
                NavAgent_Desti(new Vector3(m_PosBorn.x,m_localTrans.position.y, m_PosBorn.y),m_PatrolStopDis, m_runSpeed, true);
            }
        }
    }

    void AiNoReactionEvent()
    {

    }

    /// <summary>
    /// Ai_GeBuLin behaviour: when hit it flees to a random point. After arriving and going idle, it
    /// counts down m_GeBuLinDieCountTime seconds in LoseTarget before its warning clip.
    /// </summary>
    void AiGeBuLinEvent()
    {
        if (this.m_AiAction == MstAiAction.AiAct_RunAway)
        {
            Vector2 v2 = UnityEngine.Random.insideUnitCircle * m_GeBuLinRunRange;

			//避免出发点和终点相同而导致的无法寻迹到目标点
            Vector3 fleePos = new Vector3(v2.x + m_localTrans.position.x +1, m_localTrans.position.y, v2.y + m_localTrans.position.z +1);
            // The flee point lies within m_GeBuLinRunRange plus a 1-unit offset on x and z. Patrol
            // is turned off so that arriving leads to Idle.
            NavAgent_Desti(fleePos, 1f, m_runSpeed, true);
            AgentRunOrMove(true);
            RunNavAgent();
            m_AiAction = MstAiAction.AiAct_MoveTo;
            m_CanPatrol = false;
            LoseTargetTime = 0f;
        }
        else if (this.m_AiAction == MstAiAction.AiAct_LoseTarget)
        {
            // The first tick in LoseTarget stamps the start of the countdown.
            if (LoseTargetTime == 0)
            {
                LoseTargetTime = Time.time;
            }
            else if (Time.time - LoseTargetTime > this.m_GeBuLinDieCountTime)
            {
                this.StopNavAgent();
                this.BeginGeBuLinWarn();
            }
        }
    }

    /// <summary>
    /// Once FollowTarget has run, keeps the action at Following with the run clip.
    /// </summary>
    void AiFollowingEvent()
    {
        if (this.m_isFollowing && this.m_AiAction != MstAiAction.AiAct_Following)
        {
            m_intTmp = 0;
            SetAnimationStateId(m_AniIdRun);
            m_AiAction = MstAiAction.AiAct_Following;
        }
    }

    /// <summary>
    /// Ai_FollowActive behaviour: while following, every sixth tick scans m_ViewRang on the
    /// opposing mask and chases the first collider found. While fighting, straying 10 units from
    /// m_FollowTarget drops the target, and a dropped target sends the monster back to following.
    /// </summary>
    void AiFollowActiveEvent()
    {
        if (this.m_AiAction == MstAiAction.AiAct_Following)
        {
            if (m_ViewTick >= 5)
            {
                m_ViewTick = 0;
                Collider[] cols = Physics.OverlapSphere(m_localTrans.position, m_ViewRang, GetTargetMaskByCamp());
                if (cols.Length > 0)
                {
                    if (m_MonsterTarget != cols[0].transform)
                    {
                        ChangeMonsterTarget(cols[0].transform);
                    }
                    CallSupport(m_MonsterTarget.transform);

                    if (m_Sleepby)
                    {
                        m_AiAction = MstAiAction.AiAct_StandAttack;
                        SetAnimationStateId(m_AniIdActive);
                    }
                    else
                    {
                        m_PosRecord = m_localTrans.position;
                        NavAgent_Desti(this.m_MonsterTarget.position, this.m_AttackRange, m_runSpeed, false);
                        m_intTmp = 0;
                        SetAnimationStateId(m_AniIdRun);
                        m_AiAction = MstAiAction.AiAct_FollowAttack;
                    }

                    return;
                }
            }
            else
            {
                ++m_ViewTick;
            }
        }
        
        if (this.m_AiAction == MstAiAction.AiAct_FollowAttack
            || this.m_AiAction == MstAiAction.AiAct_StandAttack
            || this.m_AiAction == MstAiAction.AiAct_Attack)
        {
            // Needs m_FollowTarget, which FollowTarget or SyncMonsterAI sets.
            if (Vector3.Distance(this.transform.position, m_FollowTarget.position) >= 10f)
            {
                this.ChangeMonsterTarget(null);
                NetSend_MonsterTargetEvent();
            }
            if (m_MonsterTarget != null)
            {
                if (Time.time - m_TargetTick >= m_TargetInterval)
                {
                    m_TargetInterval = UnityEngine.Random.Range(5, 12);
                    m_TargetTick = Time.time;
                    m_CanChangeTarget = true;
                }
            }
            else
            {
                this.m_TargetTick = 0;
                m_TargetInterval = UnityEngine.Random.Range(5, 12);
                m_CanChangeTarget = true;
                FollowTarget(m_FollowTarget);
            }
        }
        else if(this.m_AiAction != MstAiAction.AiAct_Following)
        {
            FollowTarget(m_FollowTarget);
        }
    }

    /// <summary>
    /// Monster events. Mst_ED_ActiveSkill adds the skill whose id is Val1 to the roll list.
    /// Mst_ED_Scale with a nonzero Val1 starts scaling by Val1 per tick toward Val2 times the
    /// current scale.
    /// </summary>
    void TriggerEvent(MonsterEvtDo ed, float Val1, float Val2)
    {
        if (ed == MonsterEvtDo.Mst_ED_ActiveSkill)
        {
            ActiveSkill((int)Val1);
        }
        else if (ed == MonsterEvtDo.Mst_ED_ChangeTarget)
        {
            //do nothing, should be dealt with in checkEvent
        }
        else if (ed == MonsterEvtDo.Mst_ED_DoSkill)
        {
            //do nothing, should be dealt with in checkEvent
        }
        else if (ed == MonsterEvtDo.Mst_ED_Scale)
        {
            if (Val1 != 0)
            {
                m_ScaleState = 1;
                m_ScaleSpeed = Val1;
                m_ScaleDst = m_localTrans.localScale * Val2;
                m_ScaleVal = Val2;
            }
        }
    }

    /// <summary>
    /// Adds the first skill whose id matches; an unknown id or a skill already in the list changes
    /// nothing.
    /// </summary>
    void ActiveSkill(int skid)
    {
        for (int i = 0; i < m_Skills.Length; ++i)
        {
            if (m_Skills[i].m_SkId == skid)
            {
                if (!m_validSkills.Contains(i))
                {
                    m_validSkills.Add(i);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Deregisters from RegionManager, as BeginDie also does, and returns the auto-attack marker to
    /// the pool.
    /// </summary>
    void OnDestroy()
    {
        if (null != RegionManager.Instance)
        {
            if (m_bIsPet)			
            {
                RegionManager.Instance.RemovePet(m_nMonsterID);
            }
            else
            {
                RegionManager.Instance.RemoveMonster(m_nMonsterID);
            }
        }

        if (null != this.ef_Auto)
        {
            ObjectPool.poolHandle.DestroyObject(ef_Auto);
        }
    }
    /// <summary>
    /// Runs the handler for the current action. The master, or any instance outside multiplayer
    /// copies, runs the full update. Other instances run Copy variants that only move and face, and
    /// skip Patrol and StandAttack; Idle runs everywhere.
    /// </summary>
    void UpdateAI()
    {
        if (false == CanDoAi(m_AiAction))
        {
            return;
        }

        switch (m_AiAction)
        {
            case MstAiAction.AiAct_MoveTo:
                if (m_bIsMasterMonster ||(!m_bNetGame))
                {
                    this.UpdateAiMoveTo();
                }
                else
                {
                    this.CopyUpdateAiMoveTo();
                }
                break;
            case MstAiAction.AiAct_Patrol:
                if (m_bIsMasterMonster || (!m_bNetGame))
                {
                    this.UpdateAiPatrol();
                }
                break;
            case MstAiAction.AiAct_FollowAttack:
                if (m_bIsMasterMonster || (!m_bNetGame))
                {
                    this.UpdateAiFollowAttack();
                }
                else
                {
                    this.CopyUpdateAiFollowAttack();
                }
                break;
            case MstAiAction.AiAct_StandAttack:
                if (m_bIsMasterMonster || (!m_bNetGame))
                {
                    this.UpdateAiStandAttack();
                }
                break;
            case MstAiAction.AiAct_Following:
                if (m_bIsMasterMonster || (!m_bNetGame))
                {
                    this.UpdateAiFollowing();
                }
                else
                {
                    this.CopyUpdateAiFollowing();
                }
                break;
            case MstAiAction.AiAct_Attack:
                if (m_bIsMasterMonster || (!m_bNetGame))
                {
                    this.UpdateAttack();
                }
                else
                {
                    this.CopyUpdateAiAttack();
                }
                break;
            case MstAiAction.AiAct_Idle:
                this.UpdateIdle();
                break;            
        }
    }
	
    /// <summary>
    /// Idle upkeep for non-pets, chosen by AI type.
    /// </summary>
    void UpdateIdle()
    {
		
        if (m_bIsPet)
        {
            return;
        }

        if (m_AiType == MstAiType.Ai_ActiveAttack)
        {
            // An active-attack monster with no target that stands more than m_PatrolStopDis from
            // home enters LoseTarget, which later walks it back.
            float disPatrol = Vector2.Distance(new Vector2(m_localTrans.position.x, m_localTrans.position.z), m_PosBorn);
            if (disPatrol > m_PatrolStopDis && m_MonsterTarget == null)
            {
                m_AiAction = MstAiAction.AiAct_LoseTarget;

                if (m_curAniState != m_AniIdPetAppear)
                {
                    SetAnimationStateId(m_AniIdStand);
                }
            }
        }
        else if (m_AiType == MstAiType.Ai_GeBuLin)
        {
            if (m_GeBuLinActive)
            {
                this.m_MonsterTarget = null;
                m_AiAction = MstAiAction.AiAct_LoseTarget;
                this.StopNavAgent();
                SetAnimationStateId(m_AniIdStand);
            }
        }
        else if (m_AiType == MstAiType.Ai_NoReaction)
        {
            // NoReaction types face m_TargetPlace only when m_nMonsterID is 0. The _myself variant
            // first sets that place to the hero's position.
            if (this.m_nMonsterID == 0)
            {
                FaceToTargetPlace(m_TargetPlace);
            }
        }
        else if (m_AiType == MstAiType.Ai_NoReaction_myself)
        {
            if (this.m_nMonsterID == 0)
            {
                this.SetBossTargetPlace(Hero.MyHero.heroObj.transform.position);
                FaceToTargetPlace(m_TargetPlace);
            }
        }
    }

    public void SetBossTargetPlace(Vector3 place)
    {
        m_TargetPlace = place;
    }

    /// <summary>
    /// On a multiplayer master, reports the monster's own position as a stop point once the agent
    /// is within stopping distance.
    /// </summary>
    void UpdateMovement()
    {
        if (m_bNetGame && m_bIsMasterMonster)
        {
            if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance)
            {
                this.NetSend_NavAgentDest(m_localTrans.position, 0, m_NavAgent.speed);
            }
        }
    }

    /// <summary>
    /// Attack step on the master. Out of reach, the monster returns to chasing. In reach, the skill
    /// AI may start a skill when no basic attack is running. Otherwise, once the cooldown has
    /// passed and no skill is running, PerformSkills rolls a skill. If none is rolled it plays the
    /// attack clip, or calls AttackTarget at once when there is no attack clip. The cooldown
    /// restarts in every case.
    /// </summary>
    void UpdateAttack()
    {
        if (m_MonsterTarget == null)
        {
            return;
        }

        if (!InAttackDist())
        {
            FaceToTarget(m_MonsterTarget);
            m_AiAction = MstAiAction.AiAct_FollowAttack;
            return;
        }

        FaceToTarget(m_MonsterTarget);
        if (this.SkillAI != null)
        {
            if (m_bDoingAttack == false && SkillAI.NextSkillReady())
            {
                SkillAI.SendMonsterSkillEvent();
                if (SkillAI.DoSkillAI())
                {
                    m_bDoingSkill = true;
                    return;
                }
            }
        }

        if (Time.time >= m_AtkInterval && m_bDoingSkill == false)
        {
            m_CurrentSkIdx = -1;
            bool performSk = this.PerformSkills();

            if (!performSk)
            {
                if (m_AniIdAttack >= 0)
                {
                    // Sets a fixed skill id on the PlayerController before the basic attack clip.
                    if (pconMonster != null)
                        pconMonster.SetSkillId(10603);

                    FaceToTarget(m_MonsterTarget);
                    SetAnimationStateId(m_AniIdAttack, true);
                    m_bDoingAttack = true;
                    m_CurrentSkIdx = -1;
                }
                else
                {
                    AttackTarget();
                }
            }

            m_AtkInterval = Time.time + m_AttackInterval + UnityEngine.Random.Range(0, m_AttackRandInterval);
        }
    }

    /// <summary>
    /// Replicas only keep facing the target.
    /// </summary>
    void CopyUpdateAiAttack()
    {
        if (m_MonsterTarget == null)
        {
            return;
        }
        FaceToTarget(m_MonsterTarget);
    }

    /// <summary>
    /// Move-to on the master. Pets run, and go idle when they arrive or the agent has no path.
    /// Others run when 7 or more units remain and walk otherwise. On arrival they either patrol
    /// with m_bPatrolArrived set, so the next patrol tick picks a new point, or go idle.
    /// </summary>
    void UpdateAiMoveTo()
    {
        if (m_bIsPet)
        {
            if (m_curAniState != m_AniIdRun) SetAnimationStateId(m_AniIdRun);
            if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance || !m_NavAgent.hasPath)
            {
                if (m_MonsterTarget != null)
                {
                    m_MonsterTarget = null;
                }
                m_AiAction = MstAiAction.AiAct_Idle;
                StopNavAgent();
                SetAnimationStateId(m_AniIdStand);
            }
			
        }
        else
        {
			if (m_NavAgent.remainingDistance >= 7.0f)
			{
				SetAnimationStateId(m_AniIdRun);
			}
			else
			{
				SetAnimationStateId(m_AniIdMove);
			}
            if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance || !m_NavAgent.hasPath)
            {
                if (m_MonsterTarget != null)
                {
                    m_MonsterTarget = null;
                }
                if (m_CanPatrol)
                {
                    m_AiAction = MstAiAction.AiAct_Patrol;
                    m_bPatrolArrived = true;
                }
                else
                {
                    m_AiAction = MstAiAction.AiAct_Idle;
                    StopNavAgent();
                }
                SetAnimationStateId(m_AniIdStand);
            }
        }
    }

    /// <summary>
    /// Replica move-to: the same clips and the same stop on arrival, but the action is not changed.
    /// </summary>
    void CopyUpdateAiMoveTo()
    {
        if (m_bIsPet)
        {
            if (m_curAniState != m_AniIdRun) SetAnimationStateId(m_AniIdRun);
            if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance || !m_NavAgent.hasPath)
            {
                if (m_MonsterTarget != null)
                {
                    m_MonsterTarget = null;
                }
                StopNavAgent();
                SetAnimationStateId(m_AniIdStand);
            }

        }
        else
        {
			if (m_NavAgent.remainingDistance >= 7.0f)
			{
				SetAnimationStateId(m_AniIdRun);
			}
			else
			{
				SetAnimationStateId(m_AniIdMove);
			}
            if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance || !m_NavAgent.hasPath)
            {
                if (m_MonsterTarget != null)
                {
                    m_MonsterTarget = null;
                }
                StopNavAgent();
                SetAnimationStateId(m_AniIdStand);
            }
        }
    }

    /// <summary>
    /// Patrol on the master. Skips layer 10 and a missing or disabled agent, waits out the idle
    /// time, then either starts a new leg or checks for arrival.
    /// </summary>
    void UpdateAiPatrol()
    {
        if (gameObject.layer == 10)
        {
            return;
        }
        

        if (m_NavAgent == null)
        {
            return;
        }

        if (!m_NavAgent.enabled)
        {
            return;
        }
		

        // The first patrol tick after enable plays the move clip.
        if (m_nNavRun == 1)
        {
            m_nNavRun = 2;
            SetAnimationStateId(m_AniIdMove);
        }
		
        if (m_PatrolIdleTime > 0f && Time.time < m_PatrolIdleTime)
        {
            return;
        }

        if (m_bPatrolArrived)
        {
            m_PatrolIdleTime = 0f;
            if (m_PatrolPosList.Length > 0)
            {
                m_PatrolNewPos = m_PatrolPosList[m_NextPatrolPos];
                // Route ping-pong: with 3 points and step +1 the legs go to 0, 1, 2, then the step
                // flips and they go to 1, 0, then it flips again to 1, 2, and so on.
                if (m_NextPatrolPos + m_PatrolStep >= m_PatrolPosList.Length || m_NextPatrolPos + m_PatrolStep < 0)
                {
                    m_PatrolStep = -m_PatrolStep;
                }
                m_NextPatrolPos = Mathf.Clamp(m_NextPatrolPos + m_PatrolStep, 0, m_PatrolPosList.Length - 1);
            }
            else
            {
                // A random radius between half and full range, exclusive at the top, and a
                // whole-radian angle from 0 to 5. Range 5 at angle 0 gives a point 2 to 4 units
                // along +x from home.
                m_PatrolRandRange = UnityEngine.Random.Range(m_PatrolRange2, m_PatrolRange);
                m_PatrolRandDegree = UnityEngine.Random.Range(0, m_2pi);

                m_PatrolNewPos.x = m_PosBorn.x + m_PatrolRandRange * Mathf.Cos((float)m_PatrolRandDegree);
                m_PatrolNewPos.y = m_localTrans.position.y;
                m_PatrolNewPos.z = m_PosBorn.y + m_PatrolRandRange * Mathf.Sin((float)m_PatrolRandDegree);
            }

            // Only a reachable point starts a leg. Otherwise m_bPatrolArrived stays true and the
            // next tick rolls again.
            if (m_NavAgent.CalculatePath(m_PatrolNewPos, m_NavMeshPathFind))
            {
                SetAnimationStateId(m_AniIdMove);

                m_bPatrolArrived = false;	
				m_nNavRun = 2;
				NavAgent_Desti(m_PatrolNewPos, m_PatrolStopDis, m_walkSpeed);
				

				// Network copies receive the point through NetSendPatrolInfo and path there
				// themselves.
				AgentRunOrMove(m_PatrolRun);

                if (this.m_bNetGame)
                {
                    NetSendPatrolInfo(this.m_PatrolNewPos);
                }
            }
            return;
        }
		
        // On arrival: play the stand clip, stop the agent and wait m_PatrolCD plus up to
        // m_PatrolRandCD seconds.
        if (m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance)
        {
            m_bPatrolArrived = true;
            SetAnimationStateId(m_AniIdStand);
			
			StopNavAgent();
			
            m_PatrolIdleTime = Time.time + m_PatrolCD + UnityEngine.Random.Range(0f, m_PatrolRandCD);
        }
        return;
    }

    /// <summary>
    /// Chase on the master. Paths to the target's xz at the monster's own height, stopping at
    /// attack range with the current speed. In reach it stops and switches to Attack. Otherwise it
    /// runs at 7 or more units and walks when nearer, unless the hurt clip is playing.
    /// </summary>
    void UpdateAiFollowAttack()
    {
        if (m_MonsterTarget == null)
        {
            return;
        }

        // Chasing pauses while a boss entrance is in progress.
        if (BossAppearControl.BossAppearing)
        {
            StopNavAgent();
            return;
        }

        if (!m_NavAgent.enabled)
        {
            m_NavAgent.enabled = true;
        }

        Vector3 destVec = new Vector3(m_MonsterTarget.position.x, gameObject.transform.position.y, m_MonsterTarget.position.z);
        NavAgent_Desti(destVec, m_AttackRange,m_NavAgent.speed);
	
        if (InAttackDist())
        {
            StopNavAgent();

            m_AiAction = MstAiAction.AiAct_Attack;
            FaceToTarget(m_MonsterTarget);
        }
        else
        {
            if (m_curAniState != m_AniIdHurted)
			{
				Vector3 targetPlace = m_MonsterTarget.position;
				Vector3 temp1 = m_localTrans.position;
				temp1.y = targetPlace.y;
				float tempDist = Vector3.Distance(targetPlace,temp1);
				
				if(tempDist >= 7.0f)
				{
	                SetAnimationStateId(m_AniIdRun);
				}
				else
				{
	                SetAnimationStateId(m_AniIdMove);
				}
			}
        }
    }

    /// <summary>
    /// Stand-and-attack for woken sleeping monsters. result 0 does nothing, 1 attacks and 2 only
    /// turns toward the target.
    /// </summary>
    void UpdateAiStandAttack()
    {
        if (!m_SleepActive)
        {
            return;
        }

        int result = 0;
        Transform bak = m_MonsterTarget;
        if (m_MonsterTarget != null)
        {
            // 检测阵营，目标错了，换目标
            if (m_MonsterTarget.gameObject.layer != (GetTargetLayerByCamp()))
            {
                // A target on the wrong layer is dropped.
                ChangeMonsterTarget(null);
            }
        }

        if (m_MonsterTarget != null)
        {
            float distToTarget = DistToTarget(m_MonsterTarget, true);
            // Outside attack reach but inside view, anything inside attack reach takes over.
            // Beyond view, the target is kept and nothing happens.
            if (distToTarget <= m_AttackRange)
            {
                result = 1;
            }
            else if (distToTarget < m_ViewRang)
            {
                Collider[] cols = Physics.OverlapSphere(m_localTrans.position, m_AttackRange, GetTargetMaskByCamp());
                if (cols.Length > 0)
                {
                    ChangeMonsterTarget(cols[0].transform);
                    result = 1;
                }
                else
                {
                    result = 2;
                }
            }
        }
        else
        {
            // Without a target, attack reach is searched first and then view range.
            Collider[] cols = Physics.OverlapSphere(m_localTrans.position, m_AttackRange, GetTargetMaskByCamp());
            if (cols.Length > 0)
            {
                ChangeMonsterTarget(cols[0].transform);
                result = 1;
            }
            else
            {
                cols = Physics.OverlapSphere(m_localTrans.position, m_ViewRang, GetTargetMaskByCamp());
                if (cols.Length > 0)
                {
                    ChangeMonsterTarget(cols[0].transform);
                    result = 2;
                }
                else
                {
                    result = 0;
                }
            }
        }

        if (result == 2)
        {
            FaceToTarget(m_MonsterTarget);
        }
        else if (result == 1)
        {
            // Attacks only when the target lies in a forward cone: dot 0.8 is about 37 degrees
            // each side, and 0.9 for shooters is about 26 degrees.
            float dotValue = 0.8f;
            if (m_AttackShoot)
            {
                dotValue = 0.9f;
            }

            if (AInfrontB(m_MonsterTarget, m_localTrans, dotValue))
            {
                // Uses the same cooldown formula as UpdateAttack.
                if (m_AtkInterval > 0  && Time.time < m_AtkInterval)
                {
                    return;
                }

                SetAnimationStateId(m_AniIdAttack, true);
                m_AtkInterval = Time.time + m_AttackInterval + UnityEngine.Random.Range(0, m_AttackRandInterval);
            }
            else
            {
                FaceToTarget(m_MonsterTarget);
            }
        }

        // Any target change made in this step is broadcast.
        if (m_MonsterTarget != bak)
        {
            this.NetSend_MonsterTargetEvent();
        }
    }

    /// <summary>
    /// Pet follow on the master; the first pet slot with a path sets the pace. From 0.5 to 3 units
    /// the pet walks with the run clip at normal speed, from 3 to 15 it runs with the clip at 1.5×,
    /// at 15 or more it teleports, and under 0.5 it stands idle. Nothing happens while the master
    /// jumps. With no reachable slot, the pet teleports onto the master when it is 0.5 units or
    /// more away.
    /// </summary>
    void UpdateAiFollowing()
    {
        if (m_Master == null)
            return;

        if (m_Master.m_Jump)
        {
            return;
        }
        foreach (Transform transPet in m_Master.PetPosition)
        {
            if (m_NavAgent.CalculatePath(transPet.position, m_NavMeshPathFind))
            {
                float distToMaster = Vector3.Distance(gameObject.transform.position, transPet.position);
                if (distToMaster >= 0.5f && distToMaster < 3f)
                {
                    if (m_curAniState != m_AniIdRun)
                    {
                        SetAnimationStateId(m_AniIdRun, true);
                    }
                    else if (m_AniScript != null)
                    {
                        m_AniScript.UpdateAniSpeed(m_AniIdRun, 1.0f);
                    }
                    NavAgent_Desti(transPet.position, 0.2f, m_walkSpeed);
                }
                else if (distToMaster >= 3f && distToMaster < 15f)
                {
                    if (m_curAniState != m_AniIdRun)
                    {
                        SetAnimationStateId(m_AniIdRun, true, 1.5f);
                    }
                    else if (m_AniScript != null)
                    {
                        m_AniScript.UpdateAniSpeed(m_AniIdRun, 1.5f);
                    }
                    NavAgent_Desti(transPet.position, 0.2f, m_runSpeed);
                }
                else if (distToMaster >= 15f)
                {
                    MovePosTo(transPet.position);
                }
                else if (distToMaster < 0.5f)
                {
                    SetAnimationStateId(m_AniIdStand);
                    
					StopNavAgent();
					
                    m_AiAction = MstAiAction.AiAct_Idle;
                }

                return;
            }
        }
        float dist = Vector3.Distance(m_localTrans.position, m_Master.transform.position);
        if (dist >= 0.5f)
        {
            m_MonsterTarget = null;
            MovePosTo(m_Master.transform.position);
        }
        return;
    }

    /// <summary>
    /// Replica pet follow: the same distance bands without the idle case, with the agent re-enabled
    /// first. An exception in the slot loop is logged with the agent's state, and the method goes
    /// on to the teleport fallback.
    /// </summary>
    void CopyUpdateAiFollowing()
    {
        if (m_Master == null || m_NavAgent == null)
        {
            return;
        }

        if (!m_NavAgent.enabled)
        {
            m_NavAgent.enabled = true;
        }

        if (m_Master.m_Jump)
        {
            return;
        }
		try{
	        foreach (Transform transPet in m_Master.PetPosition)
	        {
	            if (m_NavAgent.CalculatePath(transPet.position, m_NavMeshPathFind))
	            {
	                float distToMaster = Vector3.Distance(gameObject.transform.position, transPet.position);
	                if (distToMaster >= 0.5f && distToMaster < 3f)
	                {
	                    if (m_curAniState != m_AniIdRun)
	                    {
	                        SetAnimationStateId(m_AniIdRun, true);
	                    }
	                    else if (m_AniScript != null)
	                    {
	                        m_AniScript.UpdateAniSpeed(m_AniIdRun, 1.0f);
	                    }
	                    NavAgent_Desti(transPet.position, 0.2f, m_walkSpeed);
	                }
	                else if (distToMaster >= 3f && distToMaster < 15f)
	                {
	                    if (m_curAniState != m_AniIdRun)
	                    {
	                        SetAnimationStateId(m_AniIdRun, true, 1.5f);
	                    }
	                    else if (m_AniScript != null)
	                    {
	                        m_AniScript.UpdateAniSpeed(m_AniIdRun, 1.5f);
	                    }
	                    NavAgent_Desti(transPet.position, 0.2f, m_runSpeed);
	                }
	                else if (distToMaster >= 15f)
	                {
	                    MovePosTo(transPet.position);
	                }

	                return;
	            }
	        }
		}
		catch(System.Exception)
		{
			UTools.__LogInfo("m_NavAgent.enabled "+m_NavAgent.enabled);
		}
        float dist = Vector3.Distance(m_localTrans.position, m_Master.transform.position);
        if (dist >= 0.5f)
        {
            m_MonsterTarget = null;
            MovePosTo(m_Master.transform.position);
        }

        return;
    }	

    /// <summary>
    /// Replica chase: faces and paths toward the target at run speed, without deciding when to
    /// attack.
    /// </summary>
    void CopyUpdateAiFollowAttack()
    {
        if (m_MonsterTarget == null)
        {
            return;
        }

        FaceToTarget(m_MonsterTarget);
        NavAgent_Desti(m_MonsterTarget.position, m_AttackRange, m_runSpeed);
    }

    /// <summary>
    /// Enables the agent unless the object is on layer 10; it does not resume a stopped agent.
    /// </summary>
    void RunNavAgent()
    {
        if (gameObject.layer != 10)
        {
            m_NavAgent.enabled = true;
        }
    }

    void StopNavAgent(bool send=false)
    {
        NavAgent_Stop(send);       
    }

    /// <summary>
    /// Compares the cosine of the angle between Tb's forward and the direction to Ta against fdot.
    /// With 0.8 that is a cone of about 37 degrees each side.
    /// </summary>
    public bool AInfrontB(Transform Ta, Transform Tb, float fdot)
    {
        Vector3 TaV = Ta.transform.position - Tb.position;
        TaV.Normalize();
        Vector3 TbV = Tb.forward;
        TbV.Normalize();
        if (Vector3.Dot(TbV, TaV) >= fdot)
            return true;
        return false;
    }

    /// <summary>
    /// A stricter reach test than InAttackDist: the xz distance must be strictly below range and
    /// the target must be in the forward cone.
    /// </summary>
    bool CanAttack()
    {
        if (!m_MonsterTarget)
            return false;

        if (m_bDieing)
            return false;

        Vector3 targetPos = m_MonsterTarget.position; targetPos.y = 0f;
        Vector3 pos = m_localTrans.position; pos.y = 0f;

        float distToTarget = Vector3.Distance(targetPos, pos);
        if (distToTarget < m_AttackRange)
        {
            float dotValue = 0.8f;
            if (m_AttackShoot)
            {
                dotValue = 0.9f;
            }

            if (AInfrontB(m_MonsterTarget, m_localTrans, dotValue))
                return true;
            else
                return false;
        }
        return false;
    }

    /// <summary>
    /// Horizontal reach test, with the monster's own y set to the target's and the range inclusive.
    /// Returns false with no target or while dying.
    /// </summary>
    bool InAttackDist()
    {
        if (!m_MonsterTarget)
            return false;

        if (m_bDieing)
            return false;

        Vector3 targetPos = m_MonsterTarget.position;
        Vector3 pos = m_localTrans.position; pos.y = targetPos.y;

        float distToTarget = Vector3.Distance(targetPos, pos);
        if (distToTarget <= m_AttackRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Distance to m_MonsterTarget, flattened to xz when IgnoreY is set.
    /// </summary>
    float DistToTarget(Transform tr, bool IgnoreY)
    {
        Vector3 targetPos = m_MonsterTarget.position;
        if (IgnoreY)
            targetPos.y = 0f;
        Vector3 pos = m_localTrans.position;
        if (IgnoreY)
            pos.y = 0f;

        float distToTarget = Vector3.Distance(targetPos, pos);
        return distToTarget;
    }

    /// <summary>
    /// Applies the current basic attack or skill hit. Ranged monsters spawn a pooled bullet
    /// carrying power, range, speed and lifetime. Melee hits apply dodge, defence, randomness and
    /// critical hits, then call the target's OnDamage.
    /// </summary>
    public void AttackTarget()
    {
        if (m_AttackShoot)
        {
            if (m_BulletPre)
            {
                // Needs m_BulletPos; a SimpleBullet component is added when the prefab lacks one.
                GameObject newbullet = (GameObject)ObjectPool.poolHandle.CreateObject(m_BulletPre, m_BulletPos.position, Quaternion.identity);
                newbullet.SetActive(true);
                SimpleBullet sb = newbullet.GetComponent<SimpleBullet>();
                if (sb == null)
                {
                    sb = newbullet.AddComponent<SimpleBullet>();
                }
                if (null != m_MonsterTarget)
                {
                    // The bullet's right axis is set to point away from the target.
                    sb.transform.right = -(m_MonsterTarget.position - this.transform.position);
                }
                else
                {
                    sb.transform.right = -(this.transform.forward);
                }

                sb.m_Shooter = this.gameObject;
                sb.dist = this.m_AttackRange;
                sb.bulletType = m_AttackType;
                sb.damageValue = this.GetAttackPow();
                sb.lifeTime = 1f;

                // Bullets fired from layer 9 are flagged as not player bullets.
                if (gameObject.layer == 9)
                {
                    sb.IsPlayerBullet = false;
                }
                else
                {
                    sb.IsPlayerBullet = true;
                }
                sb.Target = m_MonsterTarget;
                sb.rangeType = 3;
                sb.damageradiu = damageRadius;
                sb.m_ShoujiEffectID = m_ShoujiEffectID;
                sb.speed = m_bulletSpped;
                sb.lifeTime = m_BulletLifeTime;
                // m_Skills must hold at least one entry for ranged attacks.
                sb.m_curSkillID = m_Skills[0].m_SkId;
                if (m_MonsterTarget != null)
                {
                    sb.StartPositon = m_MonsterTarget.transform.position;
                }
            }
            else
            {
                print("enemy no bullet prefab!");
            }
        }
        else
        {
            // A pet on a non-master instance deals no melee damage.
            if (m_bIsMasterMonster == false && m_bIsPet == true)
            {
                return;
            }

            if (m_MonsterTarget)
            {
                Health tarHealth = m_MonsterTarget.gameObject.GetComponent<Health>();
                Health myHealth = m_Health;
                // A layer-9 attacker damages a player target only when that target's
                // IsMasterPlayer returns true.
                if (gameObject.layer == 9 && tarHealth.m_IsPlayer)
                {
                    if (!tarHealth.IsMasterPlayer())
                    {
                        return;
                    }
                }

                if (m_CurrentSkIdx >= 0 && m_Skills[m_CurrentSkIdx].m_HitFly)
                {
                    PlayerController tarConfig = m_MonsterTarget.gameObject.GetComponent<PlayerController>();
                    if (tarConfig)
                    {
                        tarConfig.BeHitFly(gameObject);
                    }
                }

                if (tarHealth)
                {
                    tarHealth.m_Attacker = this.gameObject;
                    // A dodge still calls OnDamage with 0 damage, so the hit effect and sound
                    // still play.
                    if (tarHealth.onDodge(myHealth.MonsterLevel))
                    {
                        int skEffId = 0;

                        int audioId = m_AudioId;
                        if (m_CurrentSkIdx >= 0)
                        {
                            skEffId = m_Skills[m_CurrentSkIdx].m_ShoujiEffectID;
                            audioId = m_Skills[m_CurrentSkIdx].audioID;
                        }
                        else
                        {
                            skEffId = m_ShoujiEffectID;
                        }

                        tarHealth.OnDamage(0, -m_localTrans.forward, skEffId, 1, 0, 0, audioId);
                    }
                    else
                    {
                        #region 伤害计算方法
                        // Defence share: defPercent = D / (D + (f1 + f2·L)·L + f3), with D the
                        // target's defence and L this monster's level, capped at the configured
                        // maximum. With D 50, L 10, f1 5, f2 1 and f3 0 this is 50 / (50 + 150) =
                        // 0.25.
                        float fDefenceFactor1 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
                        float fDefenceFactor2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
                        float fDefenceFactor3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
						
						//获取目标防御力
                        float matk = tarHealth.GetDefence(m_AttackType);	
                        float defPercent = matk / (matk + (fDefenceFactor1 + fDefenceFactor2 * m_Health.MonsterLevel) * m_Health.MonsterLevel + fDefenceFactor3);
                        
						float fDefencePercentMax = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
                        if (defPercent > fDefencePercentMax) defPercent = fDefencePercentMax;

						float pow = this.GetAttackPow();
                        // Damage = (power − D / divisor) × (1 − defPercent), with a separate
                        // divisor for master pets. With power 100, D 50, divisor 5 and defPercent
                        // 0.25: (100 − 10) × 0.75 = 67.5.
                        if (tarHealth.m_IsMasterPet)
                        {
                            pow = (pow - tarHealth.GetDefence(m_AttackType) / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 0)) * (1.0f - defPercent);
                        }
                        else
                        {
                            pow = (pow - tarHealth.GetDefence(m_AttackType) / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0)) * (1.0f - defPercent);
                        }

						//浮动伤害 = -10 ~ +10 随机数
                        float change = UnityEngine.Random.Range(-10, 10);
                        // change runs from -10 to 9, since an integer Random.Range excludes its
                        // top, so 67.5 becomes 60.75 to 73.575. A result of zero or less becomes
                        // 1.
                        pow += pow * change * 0.01f;
                        if (pow <= 0)
                        {
                            pow = 1.0f;
                        }

                        // The crit roll uses HitRate in 1/10000 units and switches to the target's
                        // critical hit type.
                        int hit = UnityEngine.Random.Range(0, 10000);
                        int tarAtkType = tarHealth.GetBeAttackType();
                        if (hit <= HitRate)
                        {
                            tarAtkType = tarHealth.GetCriticalBeAttackType();
                            pow *= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Multiple, 0);
                        }
                        #endregion
                        // The cast to Int32 truncates, so 67.5 is dealt as 67.
                        if (m_CurrentSkIdx >= 0)
                        {
                            tarHealth.OnDamage((Int32)pow, -m_localTrans.forward, m_Skills[m_CurrentSkIdx].m_ShoujiEffectID, tarAtkType, 0, 0, m_Skills[m_CurrentSkIdx].audioID);
                        }
                        else
                        {
                            tarHealth.OnDamage((Int32)pow, -m_localTrans.forward, m_ShoujiEffectID, tarAtkType, 0, 0, m_AudioId);
                        }
                    }
                }
            }
        }
    }

    public float GetBaseDamage()
    {
        return this.GetAttackPow();
    }

    /// <summary>
    /// Each call turns 30 % of the remaining way toward the target on the horizontal plane; after
    /// four calls about a quarter of the angle remains.
    /// </summary>
    public void FaceToTarget(Transform targetCur)
    {
        vdir_t1 = targetCur.position - m_localTrans.position;
        vdir_t1.y = 0f;
        vdir_t1 = vdir_t1 / vdir_t1.magnitude;
        if (m_localTrans.forward != vdir_t1)
        {
            Quaternion delta = Quaternion.LookRotation(vdir_t1);
            m_localTrans.rotation = Quaternion.Slerp(m_localTrans.rotation, delta, 0.3f * 1.0f);
        }
    }

    /// <summary>
    /// The same partial turn, toward a fixed point.
    /// </summary>
    public void FaceToTargetPlace(Vector3 targetPos)
    {
        vdir_t1 = targetPos - m_localTrans.position;
        vdir_t1.y = 0f;
        vdir_t1 = vdir_t1 / vdir_t1.magnitude;
        if (m_localTrans.forward != vdir_t1)
        {
            Quaternion delta = Quaternion.LookRotation(vdir_t1);
            m_localTrans.rotation = Quaternion.Slerp(m_localTrans.rotation, delta, 0.3f * 1.0f);
        }
    }

    // 被攻击
    public void DoHurted()
    {
        // Hurt reaction. Notifies the skill AI first. A monster chasing someone other than its
        // attacker then ignores the hit.
        if (m_bDieing)
            return;

        if (null != this.m_SkillAI)
        {
            this.m_SkillAI.TriggerHealthEvent();
        }

        if (m_MonsterTarget != null)
        {
            if (m_MonsterTarget.gameObject != m_Health.m_Attacker)
            {
                return;
            }
        }
        // The hurt clip interrupts only run, stand, move or another hurt. A repeated hurt sets
        // m_bContinueHurt, the clip restarts from its beginning and speed drops to 30 %.
        int Rand = UnityEngine.Random.Range(0, 100);
        if (Rand <= HurtAniPercent)
        {
            if (m_curAniState == m_AniIdRun || m_curAniState == m_AniIdStand || m_curAniState == m_AniIdMove || m_curAniState == m_AniIdHurted)
            {
                if (m_AniScript != null && m_AniIdHurted >= 0)
                {
                    if (m_curAniState == m_AniIdHurted)
                    {
                        this.m_bContinueHurt = true;
                    }
                    else
                    {
                        this.m_bContinueHurt = false;
                    }
                    this.SetAnimationStateId(m_AniIdHurted, true, 1.0f, true);
                    this.SetMoveSpeedRate(0.3f);
                }
            }
        }
    }

    // 主要由health来通知我死了；我设置成自己死了，不需要health来知道
    public void DoDie()
    {
        // Death is deferred to the next die tick, at most 0.1 s later.
        m_bDieSignal = true;
    }

    /// <summary>
    /// Death sequence. The die clip must be requested before m_bDieing is set, because
    /// SetAnimationStateId ignores everything once it is. mAiAction is written directly so no
    /// network event is sent.
    /// </summary>
    public void BeginDie()
    {
        this.collider.enabled = false;
        SetAnimationStateId(m_AniIdDie);
        StopNavAgent();
        m_NavAgent.enabled = false;
        this.m_MonsterTarget = null;
        this.mAiAction = MstAiAction.AiAct_Idle;
        // The corpse knockback direction points away from the attacker on the xz plane.
        if (m_Health.m_Attacker)
        {
            Vector3 newMoveDir = this.transform.position - m_Health.m_Attacker.transform.position;
            newMoveDir.y = 0;
            m_DieMoveDir = newMoveDir.normalized;
        }

        m_bDieing = true;

        // A type-2 skill object shown during the held phase is hidden.
        if (m_CurrentSkIdx >= 0 && m_SkState == 2 && m_Skills[m_CurrentSkIdx].m_BulletType == 2 && m_Skills[m_CurrentSkIdx].m_Bullet)
        {
            m_Skills[m_CurrentSkIdx].m_Bullet.SetActive(false);
        }

        if (null != RegionManager.Instance)
        {
            if (m_bIsPet)			
            {			
                RegionManager.Instance.RemovePet(m_nMonsterID);
            }
            else
            {
                RegionManager.Instance.RemoveMonster(m_nMonsterID);
            }
        }

		// Clears the hero's target if it was this monster, then reports the kill with
		// m_MonsterType to the mission logic.
		if(this.gameObject == Hero.MyHero.m_Controller.Target)
		{
			Hero.MyHero.m_Controller.Target = null;
		}
		
        //完成杀怪任务
        MissionLogic_Agent.instance.MissionActive(Hero.MyHero.myRoleData.getCurrMission(), ActiveSource.Source_Monster, new int[] { m_MonsterType });
    }

    /// <summary>
    /// Only changes the clip. The Ai_GeBuLin countdown keeps calling it, which does nothing while
    /// that clip plays.
    /// </summary>
    public void BeginGeBuLinWarn()
    {
        SetAnimationStateId(m_AniIdGeBuLinIdle);
    }

    /// <summary>
    /// Removal path for Ai_GeBuLin: raises a UI font-effect event, disables the collider and agent,
    /// and plays its own die clip.
    /// </summary>
    public void BeginGeBuLinDie()
    {
        object[] crankParams = new object[] { "GeBuLinDisappear", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, crankParams);
        this.collider.enabled = false;
        this.m_Health.GeBuLinDie();
        SetAnimationStateId(m_AniIdGeBuLinDie);
        this.StopNavAgent();
        m_NavAgent.enabled = false;
    }

    /// <summary>
    /// false starts the corpse knockback with m_DieMoveMaxForce steps; true cancels it.
    /// </summary>
    public void ResetDieMoveForce(bool bZero)
    {
        if (bZero)
        {
            m_DieMoveForce = 0;
        }
        else
        {
            m_DieMoveForce = m_DieMoveMaxForce;
        }
    }

    // finished attack animation
    public void AttackAniEnd()
    {
        // End of a basic attack or skill strike: clears attack and skill state. While still
        // cooling down, there is a 1 in 5 chance of the cooldown clip, otherwise stand. With no
        // cooldown clip, or once the cooldown is over, stand is requested with a forced restart.
        if (m_bDieing)
        {
            return;
        }

        m_bDoingAttack = false;
        m_SkState = 0;
        m_CurrentSkBullet = null;
        m_CurrentSkIdx = -1;

        if (Time.time < m_AtkInterval)
        {
            if (m_AniIdCd > 0)
            {
                int Rand = UnityEngine.Random.Range(0, 5);
                if (Rand == 0)
                {
                    SetAnimationStateId(m_AniIdCd);
                }
                else
                {
                    SetAnimationStateId(m_AniIdStand);
                }
            }
            else
            {
                SetAnimationStateId(m_AniIdStand, true);
            }
        }
        else
        {
            SetAnimationStateId(m_AniIdStand, true);
        }
    }

    // finished skill animation
    public void SkillAniEnd()
    {
        // End of a skill started by the skill AI: lets basic attacks resume and tells SkillAI the
        // skill finished, then makes the same 1 in 5 cooldown-clip roll.
        if (m_bDieing)
        {
            return;
        }

        m_bDoingSkill = false;
        m_SkillAI.DoSkillEnd();

        if (m_AniIdCd > 0)
        {
            int Rand = UnityEngine.Random.Range(0, 5);
            if (Rand == 0)
            {
                SetAnimationStateId(m_AniIdCd);
            }
            else
            {
                SetAnimationStateId(m_AniIdStand);
            }
        }
        else
        {
            SetAnimationStateId(m_AniIdStand);
        }
    }

    // finished hurt animation
    public void HurtedAniEnd()
    {
        // After a hurt clip: a repeated hurt while fighting counterattacks when in reach, a
        // repeated hurt otherwise replays the hurt clip, and a single hurt returns to stand at
        // full speed. The agent is re-enabled in every case.
        if (m_bDieing)
        {
            return;
        }
		
        if (m_bContinueHurt)
        {
            if (m_AiAction == MstAiAction.AiAct_FollowAttack
                || m_AiAction == MstAiAction.AiAct_StandAttack
                || m_AiAction == MstAiAction.AiAct_Attack)
            {
                if (InAttackDist())
                {
                    SetAnimationStateId(m_AniIdAttack, true);
                    this.SetMoveSpeedRate(1.0f);
                }
            }
            else
            {
                SetAnimationStateId(m_AniIdHurted, true);
            }
        }
        else
        {
            SetAnimationStateId(m_AniIdStand);
            this.SetMoveSpeedRate(1.0f);
        }
        this.m_bContinueHurt = false;
		
		RunNavAgent();
    }

    // finished die animation
    public void DieAniEnd()
    {
        // After the die clip, a master pet puts its master's pet on a 40 s cooldown, unlinks
        // itself and reports through onPetBack. Monsters with body renderers then fade; the rest
        // signal DestroyObject at once.
        if (m_disappearing)
        {
            return;
        }

        if (m_bIsMasterMonster && m_bIsPet && m_Master!=null)
        {
	        if(m_Master.PetOutside != null 
			&& m_Master.PetOutside.m_Ai != null 
			)
			{
	            this.m_Master.PetTime = Time.time;
	            this.m_Master.PetCD = Time.time + 40f;
	            this.m_MonsterTarget = null;
	            this.m_Master.PetOutside.PetObj = null;
	            this.m_Master.PetOutside.m_Ai = null;
	            this.m_Master.PetOutside = null;
				
				if(PetManager.MyPetManager.onPetBack != null )
				{
					PetManager.MyPetManager.onPetBack.Invoke(true);
				}
            }
        }

        m_bDieing = false;
        if (m_BodyRenders.Length > 0)
        {
            this.m_AniScript.Stop();
            BeginDisappear();
        }
        else
        {
            if (m_DestroyObj != null)
            {
                this.m_DestroyObj.OnSignal();
            }
        }
    }

    // finished fade-away
    public void DisappearAniEnd()
    {
        // The same fade-or-destroy step as DieAniEnd, without the pet bookkeeping; skipped while
        // already fading.
        if (m_disappearing)
        {
            return;
        }

        if (m_BodyRenders.Length > 0)
        {
            this.m_AniScript.Stop();
            BeginDisappear();
        }
        else
        {
            if (m_DestroyObj != null)
            {
                this.m_DestroyObj.OnSignal();
            }
        }
    }

    /// <summary>
    /// The fade starts at alpha 0.7, and DoDisapperingUpdate drives it.
    /// </summary>
    public void BeginDisappear()
    {
        m_disappearing = true;
        m_tmpa = 0.7f;
    }

    public void EndDisappear()
    {
        m_disappearing = false;
        if (m_DestroyObj != null)
        {
            this.m_DestroyObj.OnSignal();
        }
    }

    /// <summary>
    /// Each 0.5 s the alpha drops by 0.5 × m_DisappearSpeed, clamped at 0, and the tick after it
    /// reaches 0 ends the fade. At speed 1 the alpha goes 0.7, 0.2, 0, then EndDisappear runs,
    /// about 1.5 s in all.
    /// </summary>
    public void UpdateDisappear()
    {
        if (m_tmpa <= 0f)
        {
            EndDisappear();
            return;
        }

        m_tmpa -= fDisapperTime * m_DisappearSpeed;
        if (m_tmpa < 0f)
            m_tmpa = 0f;

        for (int i = 0; i < m_BodyRenders.Length;++i )
        {
            if (null == m_BodyRenders[i])
            {
                continue;
            }

            // Renderer.materials returns per-renderer material instances, so the alpha change
            // affects this monster only.
            for (int j = 0; j < m_BodyRenders[i].materials.Length; ++j)
            {
                m_tmpColor = m_BodyRenders[i].materials[j].color;
                m_tmpColor.a = m_tmpa;
                m_BodyRenders[i].materials[j].color = m_tmpColor;
            }
        }
    }

    /// <summary>
    /// Arms knockback and clears the agent's path so that pathing does not pull against Move.
    /// </summary>
    public void BeginHurtMove()
    {
        if (m_bDieing)
        {
            return;
        }

        bHurtMove = true;
        if (m_NavAgent.enabled)
        {
            m_NavAgent.ResetPath();
            m_NavAgent.Resume();
        }
    }

    /// <summary>
    /// Loads knockback force and direction, unless a 2-unit ray backward hits something that is not
    /// on layer 9.
    /// </summary>
    public void SetHurtMove(Vector3 Dir, float Force)
    {
        if (m_bDieing)
        {
            return;
        }
        
		RaycastHit hit;
		Physics.Raycast(m_localTrans.position, -(m_localTrans.forward), out hit, 2.0f );//方向还是center方向，够长，确保能射到墙壁之类的东西				 
		if(hit.collider && hit.collider.gameObject.layer != 9)
		{
			return;
		}

        ForceBack = Force;
        ForceDir = Dir;
    }

    public void EndHurtMove()
    {

    }

    /// <summary>
    /// After the cooldown clip the monster returns to running.
    /// </summary>
    public void CdAniEnd()
    {
        if (m_bDieing)
        {
            return;
        }

        SetAnimationStateId(m_AniIdRun);
    }

    // Shoot bullet at fire-point
    public void ShootBullet()
    {
    }

    public void PlayAttackEffect()
    {
        if (m_AttackEffect)
        {
            this.m_AttackEffect.Play();
        }
    }

    public void StopAttackEffect()
    {
        if (m_AttackEffect)
        {
            this.m_AttackEffect.Stop();
        }
    }

    /// <summary>
    /// Stops the agent and, on a multiplayer master, broadcasts the stop.
    /// </summary>
    public void DoFaint(float ftTime)
    {
        StopNavAgent(true);
    }

    public void DoSummon()
    {

    }	

    /// <summary>
    /// Central clip switch. Requests are ignored while dying, without a PlayerAnimation, for
    /// negative ids, and for the current id unless bStop forces a restart. The run clip also
    /// selects run speed and enables the agent. Clips other than stand, move, run, hurt and die are
    /// broadcast from the master. A hurt request cannot replace the attack clip.
    /// </summary>
    public void SetAnimationStateId(int nId, bool bStop = false, float speedrate = 1f, bool breset = false)
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_AniScript == null)
        {
            // Falls back to a PlayerAnimation on this object when none was found among the
            // children.
            m_AniScript = this.GetComponent<PlayerAnimation>();
        }
        
        if (m_AniScript == null)
        {
            return;
        }

        if (nId < 0)
        {
            return;
        }

        if (m_curAniState == nId && !bStop)
        {
            return;
        }

        if (nId == m_AniIdRun)
        {
            AgentRunOrMove(true);
            RunNavAgent();
        }

        if (nId != m_AniIdStand && nId != m_AniIdMove && nId != m_AniIdRun && nId != m_AniIdHurted && nId != m_AniIdDie &&
            this.m_bNetGame && this.m_bIsMasterMonster)
        {
            NetSendAniChange(nId);
        }

        if (m_curAniState == m_AniIdAttack && nId == m_AniIdHurted)
        {
            return;
        }
		
		
        m_curAniState = nId;
        m_AniScript.SetAniState(nId, bStop, breset, speedrate);
    }

    /// <summary>
    /// Sends the clip id to the other clients as event 111. The id is cast to byte, so only its low
    /// 8 bits are sent.
    /// </summary>
    public void NetSendAniChange(int nId)
    {
        if (m_nMonsterID < 0)
        {
            return;
        }
        RaiseEventData red = new RaiseEventData(111, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
        red.HashData.Add((byte)85, (short)m_nMonsterID);
        red.HashData.Add((byte)80, (byte)nId);

        EventDataQueue.Instance.EnRaiseData(red);
    }

    /// <summary>
    /// Reliable event 118 carrying the monster id, the action as a byte and the target's player id.
    /// </summary>
    public void NetSendAIChange(MstAiAction nowAi, int nTargetId)
    {
        if (!this.m_bNetGame)
        {
            return;
        }
        if (m_nMonsterID < 0)
        {
            return;
        }
        RaiseEventData red = new RaiseEventData(118, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
        red.HashData.Add((byte)85, (short)m_nMonsterID);
        red.HashData.Add((byte)84, (byte)nowAi);
        red.HashData.Add((byte)86, (short)nTargetId);
        red.bReliable = true;

        EventDataQueue.Instance.EnRaiseData(red);
    }

    /// <summary>
    /// Sends only x and z of the patrol point; receivers use their own height.
    /// </summary>
    public void NetSendPatrolInfo(Vector3 newPos)
    {
        if (!this.m_bNetGame)
        {
            return;
        }
        if (m_nMonsterID < 0)
        {
            return;
        }

        float[] posF = new float[2];
        posF[0] = newPos.x;
        posF[1] = newPos.z;
        RaiseEventData red = new RaiseEventData(119, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
        red.HashData.Add((byte)85, (short)m_nMonsterID);
        red.HashData.Add((byte)45, posF);

        EventDataQueue.Instance.EnRaiseData(red);
    }

    /// <summary>
    /// Replica side of NetSendAIChange. On a new action it sets up the clip, agent and target to
    /// match, then stores the action; the setter sends nothing on a non-master. On the same action
    /// it only updates the target or the follow target. The casts need the exact boxed types: byte
    /// under key 84 and short under key 86.
    /// </summary>
    public void SyncMonsterAI(ExitGames.Client.Photon.Hashtable ht, Transform target)
    {
        if (m_bDieing)
        {
            return;
        }

        byte ai = (byte)ht[(byte)84];
        short targetId = (short)ht[(byte)86];

        if ((byte)m_AiAction != ai)
        {
            switch (ai)
            {
                case (byte)MstAiAction.AiAct_Idle:
                    m_nNavRun = 0;
                    SetAnimationStateId(m_AniIdStand);
                    break;
                case (byte)MstAiAction.AiAct_Patrol:
                    m_bPatrolArrived = false;
                    m_nNavRun = 2;
                    AgentRunOrMove(false);
                    SetAnimationStateId(m_AniIdMove);
                    if (m_NavAgent != null)
                    {
                        m_NavAgent.Resume();
                        // Patrol on a replica stops at m_PatrolRange rather than m_PatrolStopDis.
                        m_NavAgent.stoppingDistance = (float)m_PatrolRange;
                    }
                    break;
                case (byte)MstAiAction.AiAct_MoveTo:
                    AgentRunOrMove(true);
                    m_nNavRun = 2;
                    SetAnimationStateId(m_AniIdRun);
                    break;
                case (byte)MstAiAction.AiAct_FollowAttack:
                    if (target != null)
                    {
                        ChangeMonsterTarget(target);
                        if (m_NavAgent != null && m_NavAgent.enabled)
                        {
                            NavAgent_Desti(m_MonsterTarget.position, m_AttackRange, m_runSpeed);
                        }
                    }
                    AgentRunOrMove(true);
                    m_intTmp = 0;
                    m_nNavRun = 2;
                    SetAnimationStateId(m_AniIdRun);
                    break;
                case (byte)MstAiAction.AiAct_Attack:
                    StopNavAgent();
                    SetAnimationStateId(m_AniIdStand);
                    if (target != null)
                    {
                        ChangeMonsterTarget(target);
                    }
                    break;
                case (byte)MstAiAction.AiAct_LoseTarget:
                    m_nNavRun = 0;
                    StopNavAgent();
                    SetAnimationStateId(m_AniIdStand);
                    this.ChangeMonsterTarget(null);
                    break;
                case (byte)MstAiAction.AiAct_Following:
                    if (m_NavAgent != null)
                    {
                        m_NavAgent.stoppingDistance = m_AttackRange;
                    }
                    AgentRunOrMove(true);
                    m_intTmp = 0;
                    SetAnimationStateId(m_AniIdRun);
                    break;
            }
            m_AiAction = (MstAiAction)ai;
        }
        else
        {
            if (target != null)
            {
                if (m_AiAction == MstAiAction.AiAct_FollowAttack
                    || m_AiAction == MstAiAction.AiAct_Attack
                    || m_AiAction == MstAiAction.AiAct_StandAttack)
                {
                    if (m_MonsterTarget != target)
                    {
                        ChangeMonsterTarget(target);
                    }
                }
                else if (ai == (byte)MstAiAction.AiAct_Following)
                {
                    if (m_FollowTarget != target)
                    {
                        this.m_FollowTarget = target;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps the target and moves this monster's OnDie and OnHurt handlers from the old target's
    /// Health to the new one's; removing before adding keeps a single subscription. Both old and
    /// new targets must carry a Health component. Direct writes to m_MonsterTarget elsewhere leave
    /// the subscriptions unchanged.
    /// </summary>
    void ChangeMonsterTarget(Transform target)
    {
        if (m_MonsterTarget != target)
        {
            Transform old = m_MonsterTarget;
            m_MonsterTarget = target;
            if (old != null)
            {
                Health oldH = old.GetComponent<Health>();
                oldH.OnDie -= this.OnTargetDie;
                oldH.OnHurt -= this.OnTargetHurt;
            }

            if (m_MonsterTarget != null)
            {
                Health targetH = m_MonsterTarget.GetComponent<Health>();
                targetH.OnDie -= this.OnTargetDie;
                targetH.OnHurt -= this.OnTargetHurt;

                targetH.OnDie += this.OnTargetDie;
                targetH.OnHurt += this.OnTargetHurt;
            }
            if (OnTargetChange != null)
            {
                this.OnTargetChange();
            }
        }
    }

    /// <summary>
    /// Replica side of NetSendPatrolInfo: walks to the received x and z at the monster's own
    /// height.
    /// </summary>
    public void SyncMonsterPatrol(ExitGames.Client.Photon.Hashtable ht)
    {
        if (m_bDieing)
        {
            return;
        }

        float[] gg = (float[])ht[(byte)45];
        this.m_PatrolNewPos.x = gg[0];
        this.m_PatrolNewPos.y = this.m_localTrans.position.y;
        this.m_PatrolNewPos.z = gg[1];

        AgentRunOrMove(false);
        m_bPatrolArrived = false;
        RunNavAgent();
        NavAgent_Desti(m_PatrolNewPos, m_PatrolStopDis, m_walkSpeed);
    }

    /// <summary>
    /// Rolls 1 to 100 and walks the valid skills, adding up their m_Rate; the first skill whose
    /// running total reaches the roll is cast. With rates 20 and 30, rolls 1–20 pick the first,
    /// 21–50 the second, and 51–100 none, so the basic attack follows.
    /// </summary>
    bool PerformSkills()
    {
        if (m_validSkills.Count <= 0)
            return false;

        int randChance = UnityEngine.Random.Range(1, 101);
        int chance = 0;
        foreach (int it in m_validSkills)
        {
            chance += m_Skills[it].m_Rate;
            if (randChance <= chance)
            {
                this.PerformSkill(it);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Starts phase 0 of the skill's clip sequence and sets m_SkState to 1; SkillAni0End and
    /// SkillAni1End advance the rest.
    /// </summary>
    void PerformSkill(int idx)
    {
        if (idx < 0 || idx >= m_Skills.Length)
        {
            print("PerformSkill out of Index " + idx + " length " + m_Skills.Length);
            return;
        }
        this.m_CurrentSkIdx = idx;
        this.SetAnimationStateId(m_Skills[idx].m_AniId0);
        this.m_SkState = 1;
    }

    /// <summary>
    /// End of phase 0. Plays phase 1 on the master or offline; replicas get that clip through
    /// NetSendAniChange. It then spawns or shows the skill bullet by m_BulletType and sets the hold
    /// deadline.
    /// </summary>
    void SkillAni0End()
    {
        // When called with no skill in progress, it resets to the stand clip.
        if (m_CurrentSkIdx == -1)
        {
            print("wrong call SkillAni0End when attack !");
            this.SetAnimationStateId(m_AniIdStand);
            this.m_SkState = 0;
            return;
        }

        if (!m_bNetGame)
        {
            this.SetAnimationStateId(m_Skills[m_CurrentSkIdx].m_AniId1);
        }else if (m_bIsMasterMonster)
        {
            this.SetAnimationStateId(m_Skills[m_CurrentSkIdx].m_AniId1);
        }
        this.m_SkState = 2;
        // Type 1 spawns a pooled bullet at m_PosBullet. Type 2 activates m_Bullet in place until
        // phase 1 ends. Type 3 spawns a bullet and remembers it for cancelling.
        if (m_Skills[m_CurrentSkIdx].m_BulletType == 1)
        {
            if (m_Skills[m_CurrentSkIdx].m_Bullet)
            {
                ObjectPool.poolHandle.CreateObject(m_Skills[m_CurrentSkIdx].m_Bullet, m_Skills[m_CurrentSkIdx].m_PosBullet.position, Quaternion.identity);
            }
        }
        else if (m_Skills[m_CurrentSkIdx].m_BulletType == 2)
        {
            if (m_Skills[m_CurrentSkIdx].m_Bullet)
            {
                m_Skills[m_CurrentSkIdx].m_Bullet.SetActive(true);
            }
        }
        else if (m_Skills[m_CurrentSkIdx].m_BulletType == 3)
        {
            if (m_Skills[m_CurrentSkIdx].m_Bullet)
            {
                m_CurrentSkBullet =(GameObject) ObjectPool.poolHandle.CreateObject(m_Skills[m_CurrentSkIdx].m_Bullet, m_Skills[m_CurrentSkIdx].m_PosBullet.position, Quaternion.identity);
            }
        }

        // A hold time above 0 lets DoSkillendUpdate end phase 1 after that many seconds.
        if (m_Skills[m_CurrentSkIdx].m_HoldTime > 0f)
        {
            this.m_CurrentSkEndHoldTime = Time.time + m_Skills[m_CurrentSkIdx].m_HoldTime;
        }
        else
        {
            this.m_CurrentSkEndHoldTime = -1f;
        }
    }

    /// <summary>
    /// End of phase 1, reached by clip, hold timeout or cancel: plays phase 2, hides a type-2
    /// object and sets m_SkState to 3. m_CurrentSkIdx must be a valid index.
    /// </summary>
    void SkillAni1End()
    {
        if (!m_bNetGame)
        {
            this.SetAnimationStateId(m_Skills[m_CurrentSkIdx].m_AniId2);
        }
        else if (m_bIsMasterMonster)
        {
            this.SetAnimationStateId(m_Skills[m_CurrentSkIdx].m_AniId2);
        }

        if (m_Skills[m_CurrentSkIdx].m_BulletType == 2)
        {
            if (m_Skills[m_CurrentSkIdx].m_Bullet)
            {
                m_Skills[m_CurrentSkIdx].m_Bullet.SetActive(false);
            }
        }

        this.m_SkState = 3;
    }

    void SkillHoldTimeEnd()
    {
        this.SkillAni1End();
    }

    /// <summary>
    /// Returns a type-3 bullet to the pool before ending phase 1.
    /// </summary>
    void CancleSkill()
    {
        // called by animation event;
        if (m_CurrentSkBullet != null)
        {
            ObjectPool.poolHandle.DestroyObject(m_CurrentSkBullet);
        }
        SkillAni1End();
    }

    void PlayFire2()
    {
        if (m_Fire2)
        {
            m_Fire2.Play();
        }
    }

    /// <summary>
    /// Shows the current skill's first hit effect, or m_nAttackEffect1 for a basic attack; negative
    /// ids show nothing.
    /// </summary>
    public void HitEffect()
    {
        int nHitEffectId = -1;
        if (m_CurrentSkIdx >= 0)
        {
            nHitEffectId = m_Skills[m_CurrentSkIdx].nHitEffectId;
        }
        else
        {
            nHitEffectId = m_nAttackEffect1;
        }

        if (nHitEffectId >= 0)
        {
            this.ShowHitEffect(nHitEffectId);
        }
    }

    /// <summary>
    /// Second hit effect, with the same rules.
    /// </summary>
    public void HitEffect2()
    {
        int nHitEffectId = -1;
        if (m_CurrentSkIdx >=0)
        {
            nHitEffectId = m_Skills[m_CurrentSkIdx].nHitEffectId2;
        }
        else
        {
            nHitEffectId = m_nAttackEffect2;
        }

        if (nHitEffectId >= 0)
        {
            this.ShowHitEffect(nHitEffectId);
        }
    }

    /// <summary>
    /// Every entry with the id fires. Object entries are activated. Prefab entries spawn from the
    /// pool at m_ShowPos, facing this monster's forward for ids up to 100 and with no rotation
    /// above 100.
    /// </summary>
    public void ShowHitEffect(int nId)
    {
        foreach (KeyParticleInfo type1 in m_HitEffect)
        {
            if (type1.m_nId == nId)
            {
                if (type1.m_IsObj)
                {
                    type1.m_preEffect.SetActive(true);
                }
                else
                {
                    if (nId>100)
                    {
                        ObjectPool.poolHandle.CreateObject(type1.m_preEffect, type1.m_ShowPos.position, Quaternion.identity);
                    }
                    else
                    {
                        Quaternion qua = Quaternion.LookRotation(transform.forward);
                        ObjectPool.poolHandle.CreateObject(type1.m_preEffect, type1.m_ShowPos.position, qua);
                    }
                }
            }
        }
    }
	
    public void OnHateChange(GameObject newTag)
    {
    }

    public void OnHateClear()
    {
        print("-- OnHateClear --");
    }	

    /// <summary>
    /// Stuns the monster with the hurt clip and a stopped agent; DoScaleUpdate clears m_Fainting
    /// once tm seconds have passed.
    /// </summary>
    public void BeginFaint(float tm)
    {
        SetAnimationStateId(m_AniIdHurted);
        StopNavAgent();
        m_Fainting = true;
        m_FaintEnd = Time.time + tm;
    }



    /// <summary>
    /// The end of the wake clip lets UpdateAiStandAttack start acting.
    /// </summary>
    public void  ActiveAniEnd()
    {
        m_SleepActive = true;
        SetAnimationStateId(m_AniIdStand);
    }

    /// <summary>
    /// Only records the choice; DoSpeedUpdate applies it within 0.2 s.
    /// </summary>
    public void AgentRunOrMove(bool bRun)
    {
        bRuning = bRun;
    }

    /// <summary>
    /// Rescales the current speed from the old rate to the new one. A speed of 5.5 at rate 1 set to
    /// 0.3 gives 1.65, and setting it back to 1 gives 5.5 again.
    /// </summary>
    public void SetMoveSpeedRate(float val)
    {
        if (val == m_MoveSpeedRate)
        {
            return;
        }
        m_NavAgent.speed = m_NavAgent.speed / m_MoveSpeedRate * val;
        m_MoveSpeedRate = val;
    }

    /// <summary>
    /// Reaction to being hit, on the master only. Active attackers retarget to the attacker when
    /// allowed, lock retargeting until the next interval and call allies. Ai_GeBuLin monsters start
    /// fleeing unless they are already moving. Any type then asks the server for a drop while drops
    /// remain, in multiplayer outside challenges; with m_GeBuLinCanDropTime 3, the first three hits
    /// each request one.
    /// </summary>
    public void OnAttack(Transform target)
    {
        if (m_bNetGame && (!m_bIsMasterMonster))
        {
            return;
        }

        if (this.m_AiType == MstAiType.Ai_ActiveAttack)
        {
            if (m_CanChangeTarget && target != null)
            {
                m_CanChangeTarget = false;
                FollowAttack(target.transform);
                CallSupport(target.transform);
            }
        }
        else if(this.m_AiType == MstAiType.Ai_GeBuLin)
        {
            this.m_GeBuLinActive = true;
            if(this.m_AiAction != MstAiAction.AiAct_MoveTo)
            {
                if(this.m_MonsterTarget != null)
                {
                    this.m_MonsterTarget = null;
                }
                this.m_AiAction = MstAiAction.AiAct_RunAway;
            }
        }
        if (m_GeBuLinCanDropTime > m_GeBuLinDropCount && Game.Instance.IsMultiPlayer() && !CopyManager.MyCopyManager.m_bIsInChallenge)
        {
            ++m_GeBuLinDropCount;
            NetLogic.Instance.AskDropItem(m_GeBuLinDropId, m_MonsterType, this.transform.position);
        }
    }

    /// <summary>
    /// Starts chasing target on the master. It goes through ChangeMonsterTarget, so the target's
    /// death events are received.
    /// </summary>
    public void FollowAttack(Transform target)
    {
        if (m_bNetGame && (!m_bIsMasterMonster))
        {
            return;
        }

        this.m_PosRecord = this.m_localTrans.position;
        this.ChangeMonsterTarget(target);
        m_AiAction = MstAiAction.AiAct_FollowAttack;
    }

    /// <summary>
    /// Starts following target at run speed; a null target is ignored.
    /// </summary>
    public void FollowTarget(Transform target)
    {
        if (m_bNetGame && (!m_bIsMasterMonster))
        {
            return;
        }

        if (target == null)
        {
            return;
        }

        m_isFollowing = true;
        m_FollowTarget = target;
        m_intTmp = 0;
        AgentRunOrMove(true);
        RunNavAgent();
        SetAnimationStateId(m_AniIdRun);
        m_AiAction = MstAiAction.AiAct_Following;
    }

    /// <summary>
    /// Pulls every MonsterAI within m_CallRange into FollowAttack on ts, searching the mask that
    /// GetTargetMaskByCamp does not return for this layer. The monsters found can include this one.
    /// </summary>
    public void CallSupport(Transform ts)
    {
        if (m_bNetGame && (!m_bIsMasterMonster))
        {
            return;
        }

        if (m_IsCallSupport)
        {
            int Layer;
            if (gameObject.layer == 9)
            {
                Layer = m_monsterLayer;
            }
            else
            {
                Layer = m_playerLayer;
            }
            Collider[] cols = Physics.OverlapSphere(m_localTrans.position, m_CallRange, Layer);
            if (cols.Length > 0)
            {
                for (int i = 0; i < cols.Length; ++i)
                {
                    MonsterAI mai = cols[i].gameObject.GetComponent<MonsterAI>();
                    if (mai != null)
                    {
                        mai.FollowAttack(ts);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base attack plus the buff modifier of kind 4.
    /// </summary>
    public float GetAttackPow()
    {
        if (m_buffManager)
        {
            return this.m_AttackPow + m_buffManager.BuffFixValue(4, this.m_AttackPow);
        }
        return m_AttackPow;
    }

    /// <summary>
    /// Movement actions need the buff manager to allow moving, and attack actions need it to allow
    /// skills. Other actions, and monsters without a BuffManager, always pass. A refusal also makes
    /// the monster stand still.
    /// </summary>
    public bool CanDoAi(MstAiAction action)
    {
        bool bResult = true;
        if (m_buffManager)
        {
            if (action == MstAiAction.AiAct_MoveTo
                || action == MstAiAction.AiAct_Patrol
                || action == MstAiAction.AiAct_FollowAttack)
            {
                bResult = m_buffManager.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE);
            }
            else if (action == MstAiAction.AiAct_Attack
                || action == MstAiAction.AiAct_StandAttack)
            {
                bResult = m_buffManager.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL);
            }
        }

        if (!bResult)
        {
            SetAnimationStateId(m_AniIdStand);
            StopNavAgent();
        }
        return bResult;
    }

	/// <summary>
	/// Set in DoHurted when a hurt clip interrupts another hurt, then read and cleared by the
	/// hurt-end handler.
	/// </summary>
	private bool m_bContinueHurt = false;
	
    public void OnTargetHurt(Health h)
    {
    }

    /// <summary>
    /// Clears the target through the setter and starts the lose-target clock.
    /// </summary>
    public void OnTargetDie(Health h)
    {
        m_MonsterTarget = null;
        this.LoseTargetTime = Time.time;
    }

    /// <summary>
    /// Turns the agent off and stops every timer; OnEnable restarts them through Start.
    /// </summary>
    void OnDisable()
    {
        if (m_NavAgent)
        {
            m_NavAgent.enabled = false;
        }
        CancelInvokeEvent();
    }

    /// <summary>
    /// Teleport: the agent is off while the transform moves, then turned back on at the new spot.
    /// </summary>
    public void MovePosTo(Vector3 pos)
    {
        DisableAgent();
        m_localTrans.position = pos;
        EnableAgent();
    }

    public void DisableAgent()
    {
        if (m_NavAgent)
        {
            m_NavAgent.enabled = false;
        }
    }

    public void EnableAgent()
    {
        if (m_NavAgent)
        {
            m_NavAgent.enabled = true;
        }
    }

    EffectSet m_EffectSet;

    /// <summary>
    /// Attaches a loaded effect to the child named by m_EffectSet.m_bindNode, or to the root,
    /// resets its local transform and makes sure it has an AutoDestroy. Uses the m_EffectSet set by
    /// the most recent HitSetEffect call.
    /// </summary>
    private void OnHitSetEffectLoaded(UnityEngine.Object go, object arg)
    {
        if (go == null)
        {
            return;
        }

        Transform bind = m_localTrans;
        Transform[] trans = base.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            if (t.name == m_EffectSet.m_bindNode)
            {
                bind = t;
                break;
            }
        }

        GameObject newEffect = ObjectPool.poolHandle.CreateObject((GameObject)go, bind.position, Quaternion.identity) ;
        newEffect.SetActive(true);
        newEffect.transform.parent = bind;
        newEffect.transform.localPosition = Vector3.zero;
        newEffect.transform.localRotation = Quaternion.identity;
        newEffect.transform.localScale = Vector3.one;
        AutoDestroy ad = newEffect.GetComponent<AutoDestroy>();
        if (null == ad)
        {
            ad = newEffect.AddComponent<AutoDestroy>();
        }
    }

    /// <summary>
    /// Looks up the effect set by id, keeps it for the load callback and requests its prefab by
    /// config name.
    /// </summary>
    public void HitSetEffect(int id)
    {
        EffectSet es = m_AniScript.GetEffectSetById(id);
        if (es == null)
        {
            return;
        }

        m_EffectSet = es;
        string fullName = SkillPrefabConfig.dic[es.m_effectId].m_Name;
        ResourceManager.MyResMgr.AddRequest(fullName, "Effect", OnHitSetEffectLoaded, null, false, true);
    }

    /// <summary>
    /// Short lunge during an attack: speed and distance equal the clip's walk factor, with doubled
    /// acceleration and no stopping distance. A factor of 3 aims 3 units ahead at speed 3 with
    /// acceleration 6.
    /// </summary>
    public void MonsterAttackWalkStart()
    {
        if (m_AniScript == null)
        {
            return;
        }
        float speedRate = m_AniScript.GetLastAniWalkSpeedFactor();
        Vector3 forward = m_localTrans.forward.normalized;
        m_NavAgent.speed = speedRate;
        m_NavAgent.acceleration = speedRate + speedRate;
        m_NavAgent.stoppingDistance = 0;
        m_NavAgent.destination = m_localTrans.position + forward.normalized * speedRate;
        m_NavAgent.updatePosition = true;
    }

    /// <summary>
    /// Restores chase settings after the lunge: run speed, acceleration 8, a stop at attack range
    /// and the target as destination.
    /// </summary>
    public void MonsterAttackWalkEnd()
    {
        m_NavAgent.speed = m_runSpeed;
        m_NavAgent.acceleration = 8;
        m_NavAgent.stoppingDistance = m_AttackRange;
        if (m_MonsterTarget != null)
        {
            m_NavAgent.destination = m_MonsterTarget.position;
        }
        m_NavAgent.updatePosition = true;
    }

    private void NavAgent_SetStopDist(float fdist)
    {
        if (m_NavAgent != null)
        {
            m_NavAgent.stoppingDistance = fdist;
        }
    }

    /// <summary>
    /// Resumes the agent on the master, or on any instance outside multiplayer copies.
    /// </summary>
    public void NavAgent_Resume()
    {
        if (!this.m_bNetGame || this.m_bIsMasterMonster)
        {
            m_nNavRun = 2;
            if (m_NavAgent != null && m_NavAgent.enabled)
            {
                m_NavAgent.Resume();
            }
        }
    }

    /// <summary>
    /// Stops only an enabled agent and sets m_nNavRun to 0. With send set, a multiplayer master
    /// also broadcasts the stop.
    /// </summary>
    public void NavAgent_Stop(bool send=false)
    {
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_nNavRun = 0;
            m_NavAgent.Stop(true);

            if (send)
            {
                if (m_bNetGame && m_bIsMasterMonster)
                {
                    this.NetSend_NavAgent_Stop();
                }
            }
        }
    }

    /// <summary>
    /// Sets a destination only when it changes. The same destination just resumes a stopped agent
    /// and keeps its stop distance and speed, and a speed of 0 or below keeps the current speed.
    /// With send on a multiplayer master, chase and follow moves are broadcast only when the path
    /// end has shifted 2 units or more on xz since the last send; other actions always send.
    /// </summary>
    private void NavAgent_Desti(Vector3 pos, float stopDistance, float speed = -1, bool send=false)
    {
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            if (pos == m_NavAgent.destination)
            {
                if (this.m_nNavRun == 0)
                {
                    m_NavAgent.Resume();
                    m_nNavRun = 2;
                }
                return;
            }
			
            m_NavAgent.destination = pos;
            
            m_NavAgent.stoppingDistance = stopDistance;
            if (speed > 0)
            {
                this.m_NavAgent.speed = speed;
            }
            m_NavAgent.Resume();
            m_NavAgent.updatePosition = true;
            if (send)
            {
                if (m_bNetGame && m_bIsMasterMonster)
                {
                    if (this.m_AiAction == MstAiAction.AiAct_FollowAttack
                        || this.m_AiAction == MstAiAction.AiAct_Following)
                    {
                        Vector3 endPos = m_NavAgent.pathEndPosition;
                        float dis = Vector2.Distance(new Vector2(endPos.x, endPos.z), new Vector2(m_LastEndPos.x, m_LastEndPos.z));
                        if (dis >= 2)
                        {
                            NetSend_NavAgentDest(pos, stopDistance, m_NavAgent.speed);
                            this.m_LastEndPos = endPos;
                        }
                    }
                    else
                    {
                        NetSend_NavAgentDest(pos, stopDistance, m_NavAgent.speed);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Event 182, carrying only the monster id.
    /// </summary>
    private void NetSend_NavAgent_Stop()
    {
        if (!this.m_bNetGame)
        {
            return;
        }

        if (m_nMonsterID < 0)
        {
            return;
        }

        RaiseEventData red = new RaiseEventData(182, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
        red.HashData.Add((byte)85, (short)m_nMonsterID);
        EventDataQueue.Instance.EnRaiseData(red);
    }

    /// <summary>
    /// Unreliable event 183 with x, z, stop distance and speed; only the master sends it.
    /// </summary>
    public void NetSend_NavAgentDest(Vector3 v3, float stopDis, float sp)
    {
        if (!this.m_bNetGame)
        {
            return;
        }

        if (m_nMonsterID < 0)
        {
            return;
        }

        if (this.m_bIsMasterMonster)
        {
            float[] posF = new float[] { v3.x, v3.z };

            RaiseEventData red = new RaiseEventData(183, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
            red.HashData.Add((byte)85, (short)m_nMonsterID);
            red.HashData.Add((byte)120, posF);
            red.HashData.Add((byte)118, stopDis);
            red.HashData.Add((byte)119, sp);
            red.bReliable = false;

            EventDataQueue.Instance.EnRaiseData(red);
        }
    }

    /// <summary>
    /// Replica side of NetSend_NavAgentDest. Applies the stop distance, the destination at the
    /// monster's own height and any positive speed. When standing, it starts the walk clip for
    /// patrol or chase and the run clip otherwise. Unboxing needs a float[] under key 120 and
    /// floats under keys 118 and 119.
    /// </summary>
    public void SyncMonsterPos(ExitGames.Client.Photon.Hashtable ht)
    {
        if (m_NavAgent == null || !m_NavAgent.enabled)
        {
            return;
        }

        float[] posF = (float[])ht[(byte)120];
        float fstopDis = (float)ht[(byte)118];
        float fspeed = (float)ht[(byte)119];

        m_NavAgent.Resume();
        m_NavAgent.stoppingDistance = fstopDis;

        Vector3 v3 = new Vector3(posF[0], m_localTrans.position.y, posF[1]);
        m_NavAgent.destination = v3;
        if (fspeed > 0)
        {
            m_NavAgent.speed = fspeed;
        }

        m_NavAgent.updatePosition = true;
        m_NavAgent.updateRotation = true;
        if (m_curAniState == m_AniIdStand)
        {
            if (m_AiAction == MstAiAction.AiAct_Patrol || m_AiAction == MstAiAction.AiAct_FollowAttack)
            {
                SetAnimationStateId(m_AniIdMove);
            }
            else
            {
                SetAnimationStateId(m_AniIdRun);
            }
        }
    }

    /// <summary>
    /// Sends the target's player id, or -1 when there is no target, as event 212; a target without
    /// a PlayerController sends nothing.
    /// </summary>
    public void NetSend_MonsterTargetEvent()
    {
        if (m_nMonsterID < 0)
        {
            return;
        }

        if ((!this.m_bNetGame) || this.m_bIsMasterMonster)
        {
            int targetId = -1;
            if (m_MonsterTarget != null)
            {
                PlayerController target = m_MonsterTarget.GetComponent<PlayerController>();
                if (target == null)
                {
                    return;
                }
                targetId = target.mRoleData.nPlayerId;
            }

            RaiseEventData red = new RaiseEventData(212, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
            red.HashData.Add((byte)85, (short)m_nMonsterID);
            red.HashData.Add((byte)86, (short)targetId);
            EventDataQueue.Instance.EnRaiseData(red);
        }
    }

    /// <summary>
    /// Replica side: adopts the received target through ChangeMonsterTarget, which also moves the
    /// subscriptions.
    /// </summary>
    public void SyncMonsterTargetEvent(Transform target)
    {
        if (target != m_MonsterTarget)
        {
            this.ChangeMonsterTarget(target);
        }
    }

    public void SyncNavStopEvent()
    {
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_NavAgent.Stop();
        }

        this.SetAnimationStateId(m_AniIdStand);
    }

    public void MonsterBuffInput(int id, int nSkillid, GameObject attacker)
    {
        if (m_buffManager == null)
        {
            return;
        }
        m_buffManager.AddBuff(id, attacker, nSkillid, -1);
    }

    /// <summary>
    /// Sends the monster to dest at run speed, broadcasting the move, and drops its target.
    /// </summary>
    public void MonsterMoveTo(Vector3 dest, float stopdis)
    {
        NavAgent_Desti(dest, stopdis, m_runSpeed, true);
		
        AgentRunOrMove(true);
        RunNavAgent();
        if (m_MonsterTarget != null)
        {
            m_MonsterTarget = null;
        }
        m_AiAction = MstAiAction.AiAct_MoveTo;
    }
    
    /// <summary>
    /// Indices below 2 load nothing. Index n maps to config key 916 + n, so 2 loads key 918 and 3
    /// loads key 919.
    /// </summary>
    public void UpdatePetClassEffect(int index)
    {
        if (index < 2)
        {
            return;
        }

        SkillPrefabConfig prefabConfig = null;
        int DictionaryIndex = (918 + index) - 2;

        if (SkillPrefabConfig.dic.TryGetValue(DictionaryIndex, out prefabConfig))
        {
            ResourceManager.MyResMgr.AddRequest(prefabConfig.m_Name, "Effect", OnPetClassEffectLoaded, null, false, true);
        }
       
    }

    /// <summary>
    /// Spawns the loaded effect under this object, destroys the previous effect, and keeps the new
    /// one.
    /// </summary>
    private void OnPetClassEffectLoaded(UnityEngine.Object go, object arg)
    {
        if(go != null)
        {
            
            Transform localTranspet = this.transform;
            {
                GameObject newEffect = ObjectPool.poolHandle.CreateObject((GameObject)go, localTranspet.position, this.transform.rotation);
                newEffect.transform.parent = localTranspet;
                if(m_PetClassEffect!= null)
                {
                   UnityEngine.Object.Destroy(this.m_PetClassEffect);      //销毁之前的特效
                }
                m_PetClassEffect = newEffect;
            }
        }
        

    }
}
