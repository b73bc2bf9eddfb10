/*
 * Moves a pooled skill projectile and applies its hits. OnEnable resets per-flight state and
 * reruns Start, which sets the layer masks from the shooter, PvP mode and the wall-only flag. Each
 * Update first waits out a short start delay. It then returns the bullet to the pool on a hit or
 * when time or distance runs out. Otherwise a bullet with m_MasterShoot runs CheckHitted, which
 * collects targets through the find logic for rangeType and hands new ones to the skill's
 * SkillLogic. Movement goes along local -right, with an optional gravity arc.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SimpleBullet : MonoBehaviour 
{
	public Transform Target = null;
	/// <summary>
	/// Maximum travel distance. OnEnable copies it into m_CurDist, and Update lowers that by
	/// speed*deltaTime each frame.
	/// </summary>
	public float dist = 10000;
    public float lifeTime = 0.5f;       // 子弹生存时间
	public float speed = 10f;			// speed
	public float damageValue = 20f;		// damage value
    public int bulletType;              //子弹类型： 物理子弹：1，魔法子弹：2

    private float m_CurDist;
    private float spawnTime;
	private Transform tr;
	/// <summary>
	/// Find-logic ID for the per-frame range check. The very first check after the start delay uses
	/// ID 1 before this one.
	/// </summary>
	public int rangeType = 0;
    public float cos;//余弦值，由此得出一个扇形夹角
    /// <summary>
    /// Only the value 1 turns on the dodge and defence calculation in DamageTarget.
    /// </summary>
    public int AttackType
    {
        get;
        set;
    }
    bool hitted = false;
    Vector3 forw;
    public bool IsPlayerBullet = true;
    // 防止swap后子弹不析构
    bool isEnable = false;
    RaycastHit tmphits;//射线检测结果
    // 伤害数值的暴击概率
    public int HitRate
    {
        // Compared with Random.Range(0, 10000), so it is in hundredths of a percent. 500 matches
        // 501 of the 10000 values, about 5%.
        private get;
        set;
    }
    public float damageradiu = 1f;             // 伤害范围

    private GameObject m_shooter;
    BuffManager buffM = null;
    /// <summary>
    /// Setting the shooter caches its BuffManager, plus its PlayerController or MonsterAI depending
    /// on IsPlayerBullet at that moment. OnEnable clears m_MasterShoot again and Start recomputes
    /// it.
    /// </summary>
    public GameObject m_Shooter
    {
        get
        {
            return m_shooter;
        }
        set
        {
            m_shooter = value;
            if (m_shooter != null)
            {
                buffM = m_shooter.GetComponent<BuffManager>();
                if (IsPlayerBullet)
                {
                    m_Pcl = m_shooter.GetComponent<PlayerController>();
                    if (m_Pcl)
                    {
                        m_MasterShoot = m_Pcl.m_bIsMaster;
                    }
                }
                else
                {
                    m_Mai = m_shooter.GetComponent<MonsterAI>();
                    m_MasterShoot = true;
                }
            }
        }
    }

    /// <summary>
    /// Colliders CheckRaycast has already damaged, so each one takes a piercing hit only once.
    /// </summary>
    List<GameObject> m_PierceTargets = new List<GameObject>();
    public int m_ShoujiEffectID = -1;
    public int m_ShoujiAudioID = -1;

    public float m_Gravity;
    private float m_TmpTimedt0;
    public bool m_AutoAim = false;
    public float m_AutoRadius = 20f;
    public bool m_AutoAimOnce = true;
    Transform m_AutoTarget = null;
    public bool m_bNeedTrans = true;
    /// <summary>
    /// Set in Start to the layers that hit checks and overlaps test against.
    /// </summary>
    int m_ToLayerMask = 0;
    int m_LayerToFind = 0; // 表示子弹飞行方向碰撞检测的层级，主要是避免主角自己子弹检测自己
    public bool m_bPierce = false;
    /// <summary>
    /// Update returns early while m_currentBeginTick &lt;= this value. With 5 the bullet neither
    /// moves nor checks hits for its first 6 enabled frames (ticks 0 through 5).
    /// </summary>
    public int maxBeginTick = 5;

    /// <summary>
    /// Passed unchanged into SkillLogic.Init.
    /// </summary>
    public int[] level;
    // 当前新加入的技能（执行之前的技能）
    public int m_curSkillID;
    bool m_MasterShoot = false;
    PlayerController m_Pcl;
    MonsterAI m_Mai;
    public bool m_bBlast = false;
    //爆炸的预设
    public GameObject m_preBlast;
    public bool m_bEndBlast = false;
    public bool m_bHitWallOnly = false;
    public int m_nMaxDestroyTick = 6;
    private int m_currentBeginTick = 0;
    private float m_UpSpeed = 0f;
    private Vector3 m_StartPostion;
    /// <summary>
    /// Targets already handed to the skill logic during this flight. CheckHitted drops them so a
    /// bullet that lives several frames does not pass a target twice. The list is cleared on hit or
    /// death.
    /// </summary>
    protected List<GameObject> m_TargetsHits = new List<GameObject>();
    // 是否已经激活，用于替代useskill阶段子弹飞出又立即回来的bug
    public bool m_bactivated = false;
    private TargetsFindLogic findlogic = null;
    private skillsconfig skilldata = null;
    private SkillLogic skillLogic = null;
    private List<GameObject> targets;
    /// <summary>
    /// Makes the first check after the start delay a short type-1 probe before the normal range
    /// check.
    /// </summary>
    private bool bFirstCheck = true;

    /// <summary>
    /// Matters only with gravity. It sets the initial upward speed so the arc comes back to its
    /// starting height after covering the start-to-bullet distance. For distance 8, gravity 10 and
    /// speed 10: up speed 4, flight time 2*4/10 = 0.8 s, horizontal travel 8. The distance is
    /// capped at dist. It reads tr, which OnEnable assigns, so it must be set after the bullet is
    /// enabled.
    /// </summary>
    public Vector3 StartPositon
    {
        set
        {
			if (m_Gravity == 0f)
			{
				return;
			}
			m_StartPostion = value;
			float cl = Vector3.Distance(tr.position, m_StartPostion);
			if (cl > dist)
			{
				cl = dist;
			}
			m_UpSpeed = cl * m_Gravity / (2 * speed);
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Runs on Unity's Start and again from every OnEnable, so a reused pooled bullet recomputes
    /// its masks. A shooter on any layer other than LAYER_Player makes the bullet a non-player
    /// bullet.
    /// </summary>
    void Start()
    {
        if (m_Shooter)
        {
            if (m_shooter.gameObject.layer != IntDefine.LAYER_Player)
            {
                IsPlayerBullet = false;
            }
        }
            
        if (IsPlayerBullet)
        {
            // Player bullets search layer 9, plus layer 8 in PvP. Bit n is 1 << n, so 1 << 9 is
            // 512.
            m_LayerToFind = (1 << 9);
            if (Game.Instance.PVP == true)
            {
                m_LayerToFind |= (1 << 8);
            }
          
            if (m_Shooter)
            {
                if (m_shooter.tag.CompareTo("Npc") == 0)
                {
                    m_Mai = m_shooter.GetComponent<MonsterAI>();
                    if (m_Mai)
                    {
                        m_MasterShoot = true;
                    }
                }
                else
                {
                    m_Pcl = m_Shooter.GetComponent<PlayerController>();
                    if (m_Pcl)
                    {
                        m_MasterShoot = m_Pcl.m_bIsMaster;
                    }
                }
                // A Playerskillai on the shooter sets master-shot status whatever the checks above
                // decided.
                Playerskillai ai = m_shooter.GetComponent<Playerskillai>();
                if (ai != null)
                {
                    m_MasterShoot = true;
                }
            }
            if (m_bHitWallOnly)
            {
                // Each term is a distinct bit, so + gives the same mask as |.
                m_ToLayerMask = (1 << 11) + (1 << 16) + (1 << 21);
            }
            else
            {
                m_ToLayerMask = (1 << 9) + (1 << 12) + (1 << 21);
                if (skillsconfig.dic.ContainsKey(m_curSkillID))
                {
                    skillsconfig skillData = skillsconfig.dic[m_curSkillID];
                    // Skills whose logic ID is 7 add layer 16 to the mask.
                    if ((int)skillData.LogicID == 7)
                    {
                        m_ToLayerMask = m_ToLayerMask | (1 << 16);
                    }
                }
            }
        }
        else
        {
            if (m_bHitWallOnly)
            {
                m_ToLayerMask = (1 << 11) + (1 << 16) + (1 << 17);
            }
            else
            {
                m_ToLayerMask = (1 << 8) + (1 << 11) + (1 << 16) + (1 << 17) + (1 << 22);
            }
            m_LayerToFind = (1 << 8);
            if (m_Shooter)
            {
                m_Mai = m_shooter.GetComponent<MonsterAI>();
                if (m_Mai)
                {
                    m_MasterShoot = true;
                }
                Playerskillai ai = m_shooter.GetComponent<Playerskillai>();
                if (ai)
                {
                    m_MasterShoot = true;
                }
            }
        }
        
    }

    public void OnEnable()
    {
        isEnable = true;
        m_currentBeginTick = 0;
        // m_MasterShoot is cleared before Start so only Start's shooter checks can set it again.
        m_CurDist = dist;
        tr = transform;
        spawnTime = Time.time;
        hitted = false;
        forw = tr.forward;

        m_AutoTarget = null;
		m_MasterShoot = false;
		bFirstCheck = true;
        Start();
    }
    void OnDisable()
    {
        isEnable = false;
    }
    /// <summary>
    /// Applies one hit to a Health. It uses damageValue, or for AttackType 1 a defence-reduced
    /// value, then rolls for a critical.
    /// </summary>
    void DamageTarget(GameObject gameObject)
    {
        hitted = true; // 表示击中目标
        Health h = gameObject.GetComponent<Health>();
        if (h)
        {
            // A monster's bullet ignores any player Health that is not the master player.
            if (m_Mai != null && h.m_IsPlayer && !h.IsMasterPlayer())
            {
                return;
            }
            if (m_Shooter)
            {
                h.m_Attacker = m_Shooter;
            }
            // 暴击
            float cridamage = damageValue;
            bool attackIsMonster = false;
            // 计算怪物攻击玩家伤害
            if (AttackType == 1)
            {
                int nAtkLevel = 0;
                MonsterAI ai = m_Shooter.gameObject.GetComponent<MonsterAI>();
                if (ai)
                {
                    attackIsMonster = true;
                    Health routeHealth = m_shooter.gameObject.GetComponent<Health>();
                    nAtkLevel = routeHealth.MonsterLevel;
                    cridamage = ai.m_AttackPow;
                }
                else
                {
                    nAtkLevel = Hero.MyHero.Level;
                }
                // A dodge sends a zero-damage OnDamage with color 1 and stops.
                if (h.onDodge(nAtkLevel) == true)
                {
                    // 闪避生效不掉血
                    h.OnDamage(0, -tr.forward, 0, 1, 0, 0, m_ShoujiAudioID);
                    return;
                }
                Health atKHealth = m_shooter.GetComponent<Health>();
				float conA = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
				float conB = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
				float conC = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
				// The ratio is D / (D + (A + B*L)*L + C), where D is the target's defence for
				// bulletType and L is the shooter's MonsterLevel. With D 100, A 1, B 0, C 0 and L
				// 100 this gives 100/200 = 0.5, which is then capped by the ReduceMax coefficient.
				float tmpAttack = h.GetDefence(bulletType) / (((float)h.GetDefence(bulletType) + (conA + conB * (float)atKHealth.MonsterLevel) * (float)atKHealth.MonsterLevel + conC));
				float maxReduce = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
				if(tmpAttack > maxReduce)
				{
					tmpAttack = maxReduce;
				}

				if (h.m_IsMasterPet && attackIsMonster)
				{
					cridamage = (cridamage - (h.GetDefence(bulletType) / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 0))) * (1f - tmpAttack);
				}
				else
				{
					cridamage = (cridamage - (h.GetDefence(bulletType) / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0))) * (1f - tmpAttack);
				}
                // A result at or below zero becomes 1 before the critical roll.
                if (cridamage <= 0)
                {
                    cridamage = 1;
                }
            }
            
            // 暴击判断
            int nRandomNum = UnityEngine.Random.Range(0, 10000);
            int DamageColor = 0;
            int ShoujiEffectID = m_ShoujiEffectID;
            if (nRandomNum <= HitRate)
            {
				cridamage = cridamage * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Multiple, 0);
                DamageColor = 2;
                PlayerController srcPlayer = m_shooter.GetComponent<PlayerController>();
                if (srcPlayer != null)
                {
                    // A critical from a player shooter swaps in that player's critical-hit effect
                    // for bulletType.
                    ShoujiEffectID = (int)srcPlayer.PlayerCriHitEffect[bulletType];
                }
            }
            h.OnDamage((int)cridamage, -tr.forward, ShoujiEffectID, DamageColor, 0, 0, m_ShoujiAudioID);
        }
    }
    // type : 为技能施法方式
    // fanDegree: 表示扇形角度的m_cos值,用于扇形范围。时有效
    // dist: 表示扇形半径。
	public void CheckHitted(int nType, float fDist, float nFanDegree)
    {
        if (m_shooter != null && buffM != null)
        {
            bool bCast = buffM.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL);
            if (!bCast)
            {
                return;
            }
        }
        findlogic = FindLogicManager.Instance().GetLogicByID(nType);
        if (findlogic == null)
        {
            return;
        }
        findlogic.Init(m_ToLayerMask, Target, true);
        skilldata = skillsconfig.dic[m_curSkillID];
        skillLogic = skillLogicManager.Instance().GetLogicByID(skilldata.LogicID);
        if (skillLogic == null)
        {
            return;
        }
        // 找到所有的目标，查看和技能之前的重复，跳过重复。
        targets = findlogic.Find(gameObject, nType, fDist, nFanDegree);
        if (targets.Count > 0)
        {
            // RemoveAt(i) then --i keeps the index on the element that slid into the gap. For [a,
            // null, b], null goes and b is examined next at index 1.
            for (int i = 0; i < targets.Count; ++i)
            {
                if (targets[i] != null)
                {
                    if (targets[i].tag == "TreasureCase") //  去掉宝箱
                    {
                        targets.RemoveAt(i);
                        --i;
                    }
                    else if (m_TargetsHits.Contains(targets[i]))
                    {
                        targets.RemoveAt(i);
                        --i;
                    }
                    else
                    {
                        m_TargetsHits.Add(targets[i]);
                    }
                }
                else
                {
                    targets.RemoveAt(i);
                    --i;
                }
            }
        }
        skillLogic.Init(targets, null, m_shooter, skilldata, transform, level);
        hitted = skillLogic.CastSkill(m_bactivated);
        // The first cast of this bullet gets false and later ones get true, because the flag is
        // set right after the call.
        m_bactivated = true;
        // 玩家没有主动选择敌人时，自动选中子弹范围内的目标。
        if (m_shooter != null && IsPlayerBullet && m_Pcl != null && (int)skilldata.nNeedAddTarget == 1 && m_Pcl.Target == null && m_Pcl.m_NCmd != PlayerCommond.ePC_run)
        {
            if (m_Pcl.Target == null && targets != null && targets.Count > 0)
            {
                // 自动寻找目标
                for (int i = 0; i < targets.Count; ++i)
                {
                    if (m_Pcl.Target != null)
                    {
                        break;
                    }
                    if (targets[i].layer != IntDefine.LAYER_Terrain)
                    {
                        Health th = targets[i].GetComponent<Health>();
                        if (th != null && th.health > 0)
                        {
                            m_Pcl.Target = targets[i];
                        }
                    }
                }
            }
            if (targets == null || targets.Count == 0)
            {
                if (m_Pcl.Target != null)
                {
                    targets.Add(m_Pcl.Target);
                }
            }
        }
    }
    // Update is called once per frame
    public void Update()
    {
        if (!isEnable)
        {
            return;
        }
        if (m_currentBeginTick <= maxBeginTick)
        {
            ++m_currentBeginTick;
            return;
        }
        // 只会打中一个目标然后立即销毁的子弹字段
        if (hitted)
        {
            // A hit found by the previous frame's CheckHitted is handled here. DestroySelf tells
            // the skill logic and pools the bullet.
            m_TargetsHits.Clear();
            DestroySelf();
        }
        
        m_CurDist -= speed * Time.deltaTime;
        // Whichever limit comes first ends the flight. With speed 10 and dist 10000 the distance
        // lasts 1000 s, so the 0.5 s lifeTime ends it far sooner.
        if (Time.time > spawnTime + lifeTime || m_CurDist < 0)
        {
			DieSelf();
			return;
        }
        // A bullet without m_MasterShoot only moves and never checks for hits.
        if (m_MasterShoot && !hitted)
        {
			if (bFirstCheck == true)
			{
				bFirstCheck = false;
				// 首次直接C射线使用
				this.CheckHitted(1, 0.2f, -0.5f);
				if (!hitted)
				{
					// Range covers this frame's travel plus damageradiu. Speed 10, deltaTime 0.02
					// and radius 1 give 1.2 units, with cos as the fan limit.
					CheckHitted(rangeType, Time.deltaTime * speed + damageradiu, cos);
				}
			}
			else
			{
				CheckHitted(rangeType, Time.deltaTime * speed + damageradiu, cos);
			}
        }
        UpdatePosition();
    }

    /// <summary>
    /// Without pierce it only fills tmphits along -right up to damageradiu. With pierce, each
    /// collider in the sphere is recorded once, and only a master shot deals damageValue to it.
    /// </summary>
    void CheckRaycast()
    {
        if (m_bPierce == false)
        {
            Physics.Raycast(tr.position, -tr.right, out tmphits, damageradiu, m_ToLayerMask);
            return;
        }
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, damageradiu,
            m_ToLayerMask);
        foreach (Collider c in hitColliders)
        {
            if (!TargetInPierceTargets(c.gameObject))
            {
                if (m_MasterShoot)
                {
                    Health h = c.gameObject.GetComponent<Health>();
                    if (h)
                    {
                        if (m_Shooter)
                        {
                            h.m_Attacker = m_Shooter;
                        }
                        h.OnDamage((int)damageValue, -tr.forward, m_ShoujiEffectID, 0, 0, 0, m_ShoujiAudioID);
                    }
                }
                m_PierceTargets.Add(c.gameObject);
            }
        }
    }
    /// <summary>
    /// True once a hit is registered. For a non-piercing bullet it is also true when any collider
    /// on m_ToLayerMask lies within damageradiu.
    /// </summary>
    bool CheckAround ()
    {
        if (hitted) // 表示碰到怪物产生了伤害
        {
            return true;
        }
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, damageradiu,
            m_ToLayerMask);
        // 穿透不执行伤害，只会停留在表面上
        if (m_bPierce == false)
        {
            if (hitColliders.Length > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Searches only while m_AutoTarget is null. It picks the nearest collider on m_LayerToFind
    /// within m_AutoRadius whose direction has a dot of at least 0.6 with forward, roughly within
    /// 53 degrees. With m_AutoAimOnce it turns to face that collider at once.
    /// </summary>
    void AutoAimTarget()
    {
        if (m_AutoTarget == null)
        {
            Collider[] hitColliders = Physics.OverlapSphere(tr.position, m_AutoRadius, m_LayerToFind);
            if (hitColliders.Length <= 0)
            {
                return;
            }

            int retV = 0;
            int retI = -1;
            float distance = 0f;
            for (retV = 0; retV < hitColliders.Length; retV++)
            {
                if (AinfrontB(hitColliders[retV].gameObject.transform, tr, 0.6f))
                {
                    float d = Vector3.Distance(hitColliders[retV].gameObject.transform.position, transform.position);
                    if (retI == -1)
                    {
                        distance = d;
                        retI = retV;
                    }
                    else
                    {
                        if (d < distance)
                        {
                            distance = d;
                            retI = retV;
                        }
                    }
                }
            }
            if (retI >= 0)
            {
                m_AutoTarget = hitColliders[retI].gameObject.transform;
                if (m_AutoAimOnce)
                {
                    UpdateAimRot();
                }
            }
        }
    }

    void UpdateAimRot()
    {
        if (m_AutoTarget != null)
        {
            Vector3 v = m_AutoTarget.position - tr.position;
            // Aim is flattened to the horizontal. A target straight above or below gives a zero
            // vector, and the rotation is left alone.
            v.y = 0;
            if (v == Vector3.zero)
            {
                return;
            }
            Quaternion rotation = Quaternion.LookRotation(v);
            tr.rotation = rotation;
        }
    }

    void UpdatePosition()
    {
        // Velocity is -right times speed plus vertical m_UpSpeed. Gravity lowers m_UpSpeed every
        // frame to bend the path, and without gravity it stays constant.
        Vector3 moveVec = - tr.right * speed + Vector3.up * m_UpSpeed;
        if (m_Gravity != 0f)
        {
            m_UpSpeed = m_UpSpeed - m_Gravity * Time.deltaTime;
        }
        forw = moveVec;
        tr.position += forw * Time.deltaTime;
    }

    /// <summary>
    /// Compares the cosine between Tb's forward and the direction to Ta with fdot. With 0.6, a
    /// target 45 degrees off gives about 0.71 and passes, while one at 60 degrees gives 0.5 and
    /// fails.
    /// </summary>
    bool AinfrontB(Transform Ta, Transform Tb, float fdot)
    {
        Vector3 OutPositon = Ta.position - Tb.position;
        OutPositon.Normalize();
        Vector3 B = Tb.forward;
        B.Normalize();
        float OutValue = Vector3.Dot(B, OutPositon);
        if (OutValue >= fdot)
            return true;
        return false;
    }

    /// <summary>
    /// Matches by reference in a linear scan.
    /// </summary>
    bool TargetInPierceTargets(GameObject targ)
    {
        foreach (GameObject o in m_PierceTargets)
        {
            if (o == targ)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike DieSelf, it notifies the skill logic with OnBulletDestroyed before detaching and
    /// pooling the bullet.
    /// </summary>
    void DestroySelf()
    {
        skillsconfig skillData = skillsconfig.dic[m_curSkillID];
        SkillLogic logic = skillLogicManager.Instance().GetLogicByID(skillData.LogicID);
        if (logic != null)
        {
            logic.OnBulletDestroyed(transform);
        }
        transform.parent = null;
        ObjectPool.poolHandle.DestroyObject(gameObject);
    }

    /// <summary>
    /// Used when lifetime or distance runs out. It clears the hit list, detaches and pools the
    /// bullet without telling the skill logic.
    /// </summary>
    void DieSelf()
    {
        m_TargetsHits.Clear();
        transform.parent = null;
        ObjectPool.poolHandle.DestroyObject(gameObject);
    }

    void Blast()
    {
    }
}
