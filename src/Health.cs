/*
 * Tracks hit points, mana and death for one player, pet or monster, and runs the whole hit
 * pipeline when it is damaged. For the local master player (set in Start from RoleData), health,
 * maxHealth, Mp, MaxMp and MaxHP read through to Hero.MyHero instead of the local fields, so Start
 * must run before those properties give master values. OnDamage adjusts the amount for buffs and
 * pets, changes HP or MP, syncs the change over the network, handles death, then runs hit flash,
 * life recovery, combo counting, pet buff procs, knockback and auto fight-back before raising
 * OnHurt and OnCritical. In multiplayer copies, placeholder objects not controlled here ignore
 * OnDamage and are driven by SyncDamageEvent instead. The several die methods share one core
 * (health 0, dead set, OnDie and dieSignals) and differ in the copy bookkeeping, drops and effects
 * they add.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon.Lite;
using CodeStage.AntiCheat.ObscuredTypes;

public class Health : MonoBehaviour
{
    /// <summary>
    /// Signature shared by OnDie, OnHurt and OnCritical; the argument is the Health that raised the
    /// event.
    /// </summary>
    public delegate void voidDelegate(Health go);
    /// <summary>
    /// Start falls back to this object's own transform when unset; the die methods raise this
    /// transform by 0.5 each time they handle diePrefab, and OnShowDamageEffectLoad places hit
    /// effects at its position.
    /// </summary>
    public Transform damageEffectTransform = null; //伤害产生特效的位置 应该是血的位置
    /// <summary>
    /// Cached in Start; used as the drop position in DoDropItem and as the forward direction passed
    /// with recovery heals in DoKilledHPRecover.
    /// </summary>
    private Transform m_Transform = null;
    //
    public GameObject diePrefab = null;
    /// <summary>
    /// OnDamage returns at once while set, and each die method that checks it runs its death logic
    /// only once; Revive clears it.
    /// </summary>
    public bool dead = false;
    /// <summary>
    /// Sent on death by every die path except GeBuLinDie.
    /// </summary>
    public SignalSender dieSignals;

    /// <summary>
    /// Sent on each accepted hit, before the amount is adjusted, by both OnDamage and
    /// SyncDamageEvent.
    /// </summary>
    public SignalSender damageSignals;

    /// <summary>
    /// Used as a plain multiplier on the skill's ForceBack speed in DoSkillHurtMove: ForceBack 8
    /// with a value of 0.25 here gives a push speed of 2, and 0 gives no push.
    /// </summary>
    public float ForceBackResistance;  //击退抗性 0--->1
    /// <summary>
    /// Both set only in DoSkillHurtMove from the skill config and the reversed hit direction.
    /// </summary>
    private float ForceBackSpeed;
    private Vector3 ForceBackDir = Vector3.zero;
    //
	public voidDelegate OnDie;
    public voidDelegate OnHurt;
    public voidDelegate OnCritical;

	/************************** Properties **************************/
    public long mHealth = 100L;
    public long mMaxHealth = 100L;

    /************************** Defence Properties **************************/
    public int[] defs = new int[5] ;    //0是物攻 1-4 是元素攻
    private float[] pos = new float[2] ;


    /************************** buff event properties ***********************/
    private RoleData m_RoleData = null;
	
	/// <summary>
	/// Set in the inspector; combined with m_IsMasterPlayer in Start to decide whether this is a
	/// remote player placeholder.
	/// </summary>
	public bool m_IsPlayer = false;
    /// <summary>
    /// Start assigns it from the same object whenever a RoleData component is present; only then
    /// can m_IsMasterPlayer become true.
    /// </summary>
    public PlayerController m_PController = null;   //players mvc controller
    private PlayerController _HeroPlayer = null;
    /// <summary>
    /// Looks up Hero.MyHero.m_Controller on first read and keeps it; later reads return the cached
    /// controller.
    /// </summary>
    public PlayerController m_HeroPlayer
    {
        get
        {
            if (_HeroPlayer == null)
            {
                _HeroPlayer = Hero.MyHero.m_Controller;
            }
            return _HeroPlayer;
        }
    }
    /// <summary>
    /// HpLostEffect does nothing while this is null, so floating damage numbers need it set.
    /// </summary>
    public Transform HpLostPos = null;                          //火柱接受攻击点
    /// <summary>
    /// Key into SkillPrefabConfig for the floating-number prefab; zero or below turns the number
    /// display off in both damage paths.
    /// </summary>
    public int m_preHpLost = 346;

    /// <summary>
    /// For the master player the getter returns Hero.MyHero.HP, so mHealth is not the source of
    /// truth there.
    /// </summary>
    public long health
    {
        get 
        {
            if (m_IsMasterPlayer)
            {
                return Hero.MyHero.HP;
            }
            else
            {
                return mHealth;
            }
        }
        set 
        {
            // Master writes go to Hero.MyHero.HP (narrowed to int) and fire Hero.OnDamageBlood,
            // but only when the value actually changes.
            if(m_IsMasterPlayer)
            {
                int preHP = Hero.MyHero.HP;
                if(preHP != value)
                {
                    Hero.MyHero.HP = (int)value;
                    if(Hero.OnDamageBlood != null)
                    {
                        Hero.OnDamageBlood();
                    }
                }
            }
            // Written for every unit, master included, and pushed into RoleData's raw HP so
            // network and UI readers see the same value.
            mHealth = value;
            if (m_RoleData != null)
            {
                m_RoleData.DataRaw.HP = (int)value;
            }
        }
    }
    /// <summary>
    /// Master max HP comes from the Hero and its setter is ignored for the master; other units use
    /// mMaxHealth.
    /// </summary>
    public long maxHealth
    {
        get
        {
            if (m_IsMasterPlayer)
            {
                return Hero.MyHero.MaxHP;
            }
            else
            {
                return mMaxHealth;
            }
        }
        set
        {
            if (!m_IsMasterPlayer)
            {
                mMaxHealth = value;
            }
        }
    }
    public int mMp = 100;
    /// <summary>
    /// Same split as health: master reads and writes Hero.MyHero.MP, but no callback fires and no
    /// cap is applied here; DoMpCost does the capping.
    /// </summary>
    public int Mp
    {
        get 
        { 
            if(m_IsMasterPlayer)
            {
                return Hero.MyHero.MP;
            }
            else
            {
                return this.mMp;
            }
        }
        set 
        {
            if(m_IsMasterPlayer)
            {
                Hero.MyHero.MP = value;
            }
            this.mMp = value;
        }
    }
    public int mMaxMp = 100;
    /// <summary>
    /// The setter is ignored for the master player, whose maximum always comes from
    /// Hero.MyHero.MaxMP.
    /// </summary>
    public int MaxMp 
    {
        get 
        {
            if (m_IsMasterPlayer)
            {
                return Hero.MyHero.MaxMP;
            }
            else
            {
                return mMaxMp;
            }
        }
        set 
        {
            if (!m_IsMasterPlayer)
            {
                mMaxMp = value;
            }
        }
    }
    
    private GameObject _Attacker = null;
    /// <summary>
    /// Assigning a non-null attacker also caches its MonsterAI and Health, which OnDamage and
    /// NetSendAttackPlayer use; assigning null clears only _Attacker and leaves those two caches as
    /// they were.
    /// </summary>
    public GameObject m_Attacker
    {
        get
        {
            return _Attacker;
        }
        set
        {
            _Attacker = value;
            if (_Attacker != null)
            {
                m_AttackerAI = _Attacker.GetComponent<MonsterAI>();
                m_AttackerHealth = _Attacker.GetComponent<Health>();
            }
        }
    }

    private MonsterAI m_AttackerAI = null;
    private Health m_AttackerHealth = null;//攻击自己的单位 血量 控制器

    /// <summary>
    /// When true, JustDie and MonsterDie call ResetDieMoveForce(false) on the MonsterAI after
    /// death.
    /// </summary>
    public bool m_DieCanMoveBack = false;   //死亡后 是否可以移动( 被击退 )

    // MasterPlayer
    private bool m_IsMasterPlayer = false;
    public bool m_bIsSidekick = false;
    //主人的宠物
    public bool m_IsMasterPet = false;

    /// <summary>
    /// Fetched in Start; GetDefence and OnDamage skip buff adjustments when it is missing, while
    /// Revive uses it without a check for the master player.
    /// </summary>
    private BuffManager m_buffmanger = null;
    
    //use at monster
	private MonsterAI m_Ai = null;
	//monster AI script
    public MonsterAI m_MonsterAI
    {
        // Fetches MonsterAI on first use; when the object has none, the lookup repeats on every
        // read because the cache stays null.
        get
        {
            if (null == m_Ai)
            {
                m_Ai = this.gameObject.GetComponent<MonsterAI>();
            }
            return this.m_Ai;
        }
    }

	/// <summary>
	/// DoDropItem runs only when this is above zero.
	/// </summary>
	public int DropID = 0;
    /// <summary>
    /// Percent threshold for gold: DoDropItem rolls 0 to 99 and drops when the roll is at or below
    /// this, so 0 still gives a 1 in 100 chance and 99 always drops.
    /// </summary>
    public int DropMoneyRandom;
    /// <summary>
    /// Multiplies the gold amount in DoDropItem's formula.
    /// </summary>
    public float DropMoneyRate;

    // 多人本
    private bool m_IsMultiCopyGame = false;
    /// <summary>
    /// Computed once in Start; together with m_IsMultiCopyGame it makes OnDamage ignore direct
    /// hits.
    /// </summary>
    private bool m_IsDummy = false;
    /// <summary>
    /// These two flags route OnDamage to the network and Hero HP display instead of reducing this
    /// unit's own health.
    /// </summary>
    public bool m_IsWorldBoss = false;
    public bool m_IsGuildMonster = false;

    public bool IsMasterPlayer()
    {
        return m_IsMasterPlayer;
    }
    public void Awake()
    {

    }
    /// <summary>
    /// Returns the skin to white whenever the component is enabled.
    /// </summary>
    void OnEnable()
    {
        ResetColor();
    }
	/// <summary>
	/// Order matters: m_IsMasterPlayer must be known before health = MaxHP, so that for the master
	/// both sides of that assignment go to Hero.MyHero.
	/// </summary>
	public void Start()
    {
        if (damageEffectTransform == null)
        {
            damageEffectTransform = transform; 
        }

        m_Transform = transform;
        m_RoleData = this.gameObject.GetComponent<RoleData>();
        if (m_RoleData)
        {
            m_PController = this.gameObject.GetComponent<PlayerController>();
            if (m_PController != null)
            {
                m_IsMasterPlayer = m_RoleData.IsMaster;
            }
            // Only players start at full HP here; monsters keep whatever mHealth already holds.
            if (m_IsPlayer || m_IsMasterPlayer)
            {
                health = MaxHP;
            }

            // For the master, the MaxMp assignment below is ignored and Mp writes go to
            // Hero.MyHero.MP; for others both fields get the attribute's max value.
            Mp = m_RoleData.DataRaw.m_AttrData.GetHeroMaxSp();
            MaxMp = m_RoleData.DataRaw.m_AttrData.GetHeroMaxSp();
        }

        m_buffmanger = gameObject.GetComponent<BuffManager>();
        m_IsMultiCopyGame = Game.Instance.IsMultiCopy();
        // A remote player (player but not master) or a pet that is not ours counts as a
        // placeholder; the m_MonsterAI part is read only when the first clause is false.
        m_IsDummy = (m_IsPlayer && !m_IsMasterPlayer) || ((null != m_MonsterAI) && m_MonsterAI.m_bIsPet && !m_IsMasterPet);
        ResetColor();
	}

    /// <summary>
    /// The setter first sets maxHealth, then fills health to the same value; for the master the
    /// maxHealth write is ignored but the health write still reaches Hero.MyHero.HP.
    /// </summary>
    public long MaxHP
    {
        get 
        {
            if (m_IsMasterPlayer)
            {
                return Hero.MyHero.MaxHP;
            }
            else
            {
                return this.maxHealth;
            }
        }
        set 
        {
            this.maxHealth = value;
            health = value;
         }
    }

    //怪物等级
    public int MonsterLevel
    {
        // Feeds the offline gold formula in DoDropItem and the end-boss announcement.
        set;
        get;
    }

    //怪物给玩家的经验值
    public int MonsterExp
    {
        // Passed to Hero.MyHero.NetWorkAddExp when MonsterDie runs on a unit with MonsterAI.
        set;
        get;
    }
 
    //闪避概率 分子总和
    public int DodgeRate
    {
        // Used as the monster dodge stat in onDodge; players read their dodge from attributes
        // instead.
        set;
        get;
    }

    //最终boss标示
    private bool m_IsEndMonster = false;
    public bool IsEndMonster
    {
        get { return m_IsEndMonster; }
        // Setting true announces the boss only when OnEndBoosApear has a handler; isEndBossAppear
        // is set only in that case, and m_MonsterAI must exist because its name and bar count are
        // read.
        set 
        {
            m_IsEndMonster = value;
            if (m_IsEndMonster == true && GlobalTools.Instance.OnEndBoosApear != null)
            {
                GlobalTools.Instance.isEndBossAppear = true;
                GlobalTools.Instance.OnEndBoosApear(this, this.m_MonsterAI.m_szName, this.MonsterLevel, this.m_MonsterAI.m_BloodBarNum);
            }
        }
    }
    
    private GameEnd _GameEnd = null;
    private GameEnd m_GameEnd
    {
        // Found by name on first use and cached; if no "GameEndMgr" object exists the search
        // repeats on every read.
        get
        {
            if (_GameEnd == null)
            {
                GameObject go = GameObject.Find("GameEndMgr");
                if (go)
                {
                    _GameEnd = go.GetComponent<GameEnd>();
                }
            }
            return _GameEnd;
        }
    }

    //取得基础防御值(计算buff修正的值)
	public int GetDefence(int nType)
    {
        // 0和1为物理和法术防御力
        if (nType >= 5 || nType < 0)
        {
            // Indexes 0 to 4 are valid; anything else returns a flat 100.
            return 100;
        }

        // BuffFixValue returns a delta that is added to the base and truncated: defs[0] of 200
        // with a buff delta of 30.7 gives 230. Index 0 uses the Defense buff, indexes 1 to 4 use
        // the FightDefence buff.
        if(m_buffmanger)
        {
            if (0 == nType)
            {
                //返回 玩家防御实际值
                return defs[0] + (int)(m_buffmanger.BuffFixValue((int)GlobalFun.EN_NEW_BUFF.eNewBuff_Defense,defs[0],0));
            }
            else
            {
                return defs[nType] + (int)(m_buffmanger.BuffFixValue((int)GlobalFun.EN_NEW_BUFF.eNewBuff_FightDefence,defs[nType],0));
            }
        }
        // Without a BuffManager the raw stored value is returned.
        return defs[nType];
    }

    //尝试闪避
    public bool onDodge(int nLevel)
    {
        // Chance is dodge / (dodge + (c0 + c1 * level) * level + c2), scaled to parts per 10000;
        // for example dodge 100 against a denominator term of 900 gives 0.1, or 1000. With no
        // matching branch it stays 0.
        float dodgeRet = 0f;

        // The MonsterAI branch is checked first, so a unit with MonsterAI uses DodgeRate even if
        // other flags are set.
        if (m_MonsterAI)
        {
            float dodge = (float)(DodgeRate);
            dodge = dodge / (dodge + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * nLevel * 1f) * nLevel + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2));
            dodge *= 10000f;
            dodgeRet = (int)dodge;
        }
        else if (m_IsMasterPlayer)
        {
            float dodge = (float)(Hero.MyHero.AttrData.GetUIAttr(AttrForUI.UI_DODGE));
            dodge = dodge / (dodge + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * nLevel * 1f) * nLevel + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2));
            if (m_PController)
            {
                // The buff adjustment is applied to the ratio, before scaling to 10000.
                dodge = m_PController.BuffFixHeroAttrData(10, dodge);
            }
            dodge *= 10000f;
            dodgeRet = (int)dodge;
        }
        else if (m_RoleData != null)
        {
            float dodge = (float)(m_RoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_DODGE));
            dodge = dodge / (dodge + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * nLevel * 1f) * nLevel + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2));
            if (m_PController)
            {
                dodge = m_PController.BuffFixHeroAttrData(10, dodge);
            }

            dodge *= 10000f;
            dodgeRet = (int)dodge;
        }

        // The integer overload of Random.Range excludes the upper bound, so the roll is 0 to 9999;
        // because the test is at or below, even a 0 chance dodges when the roll is 0.
        int nRandomValue = UnityEngine.Random.Range(0, 10000);
        if(nRandomValue <= dodgeRet)
        {
           return true;
        }

        return false;
    }
    /// <summary>
    /// 暂时先设为0 目前未实现给怪物加buff
    /// </summary>
    /// <returns></returns>
    private int GetSelfDodgeClass()
    {
        return 0;
    }

    //播放受击或者援助动画
    private void PlayHitAudio(int id)
    {
        // Ids of zero or below (the default is -1) play nothing; unknown ids also return quietly.
        if (id > 0)
        {
            if (!AudioConfig.dic.ContainsKey(id))
            {
                return;
            }
            AudioConfig Ca = AudioConfig.dic[id];
            // The clip loads asynchronously through ResourceManager, with the volume carried as
            // the callback argument; 3D clips are then played at this object, 2D clips without a
            // position.
            if (Ca != null)
            {
                if (Ca.m_Is3D == 1)
                {
                    ResourceManager.MyResMgr.AddRequest(Ca.m_Name, "Audio", OnPlay3dSound, Ca.m_Volume);
                }
                else
                {
                    ResourceManager.MyResMgr.AddRequest(Ca.m_Name, "Audio", OnPlay2dSound, Ca.m_Volume);
                }
            }
        }
    }
    void OnPlay3dSound(UnityEngine.Object clip, object arg)
    {
        // Unity's overloaded null check makes a clip that finishes loading after this object is
        // destroyed skip playback.
        if (null != gameObject)
        {
            NGUITools.PlaySound((AudioClip)clip, (float)arg, this.gameObject);
        }
    }
    void OnPlay2dSound(UnityEngine.Object clip, object arg)
    {
        if (null != gameObject)
        {
            NGUITools.PlaySound((AudioClip)clip, (float)arg);
        }
    }

    //改变皮肤颜色
    private void SetColor(Color c)
    {
        // Reading m_Skin here may trigger its lazy lookup, which itself calls ResetColor; because
        // _Skin is stored first, the nested read returns it without searching again.
        if (null == m_Skin)
            return;

        // Only players or monsters are tinted.
        if (null == m_MonsterAI && m_PController == null)
            return;

        // sharedMaterials are edited, so the tint shows on every renderer that shares those
        // materials.
        foreach (Material mat in m_Skin.sharedMaterials)
        {
            mat.SetColor("_Color", c);
        }
    }

    private void ResetColor()
    {
        SetColor(Color.white);
    }

    /// <summary>
    /// amount is damage, or a heal or mana gain when beAttackType is ATTR_RECOVERHP or later types;
    /// hitType picks the hit effect prefab and AudioId the hit sound.
    /// </summary>
    public void OnDamage(int amount, Vector3 fromDirection, int hitType = 0, int beAttackType = 0, int attackType = 0, int nSkillId = 0, int AudioId = -1, bool resilience = false)
    {
        // Unity's null check stops processing on a destroyed object.
        if (null == this.gameObject)
        {
            return;
        }
        // 【仙魔录】多人本里 不在控制方要求除主角和主角召唤的怪要求占位对象伤害自己
        if (m_IsMultiCopyGame && m_IsDummy)
        {
            // Placeholders get their health only through SyncDamageEvent from the controlling
            // client.
            return;
        }

        // Already dead
        if (dead)
        {
            // Checked before the treasure check, so dead units also skip effects, sound and
            // signals.
            return;
        }

        // 如果是宝箱不允许
        if(this.tag == "TreasureCase")
        {
            // Treasure chests return before any effect, sound or signal.
            return;
        }
        // Effect, sound and damage signals fire before the amount is adjusted, so they run even
        // for hits that the buffs reduce to nothing.
        ShowDamageEffect(hitType);

        //播放被击动画
        PlayHitAudio(AudioId);

        if (damageSignals != null)
        {
            damageSignals.SendSignals(this);
        }

        // Raised to at least 1 before buffs; the buff step can still lower it to 0.
        if (amount <= 0)
            amount = 1;
        // 【buff】 腾挪时, 处理下
        if (null != m_buffmanger)
        {
            // Passes the amount by reference so the buff step's adjustment replaces it.
            DoBuffDamageAndBuffEvent(ref amount, m_buffmanger, beAttackType, nSkillId, resilience);
        }
        int newAmount = amount;
        // Our pet takes scaled damage: one coefficient when the attacker has MonsterAI and another
        // when it is a player; both apply if both hold, for example 100 × 0.5 × 0.8 = 40.
        if (m_IsMasterPet)
        {
            if (null != m_AttackerHealth && null != m_AttackerHealth.m_Ai)
            {
                float fPetMonsterHurtPercent = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 1);
                newAmount = (int)((float)newAmount * fPetMonsterHurtPercent);
            }
            if (null != m_AttackerHealth && m_AttackerHealth.m_IsPlayer)
            {
                float fPetPlayerHurtPercent = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 2);
                newAmount = (int)((float)newAmount * fPetPlayerHurtPercent);
            }
        }
        // Reads the attacker's cached m_Ai field rather than its lazy property, so it only sees a
        // MonsterAI the attacker has already looked up.
        if (null != m_AttackerHealth && null != m_AttackerHealth.m_Ai && m_AttackerHealth.m_Ai.m_bIsPet && m_IsPlayer)
        {
            float fPetHurt = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 3);
            newAmount = (int)((float)newAmount * fPetHurt);
        }
        // Truncation or a zero buff result can leave 0 here (for example 1 × 0.5 truncates to 0),
        // so every accepted hit changes HP or MP by at least 1.
        if (newAmount == 0)
        {
            newAmount = 1;
        }

        // 【血】掉血
        if (m_preHpLost > 0)
        {
            // The floating number shows the final amount after buffs and pet scaling.
            HpLostEffect(newAmount, beAttackType);
        }
        
        if (m_IsWorldBoss)
        {
            // This unit's health is not reduced; the amount goes to the Hero's HP display and the
            // network, and the health sent is the unchanged current value.
            Hero.MyHero.SetHPWithEffect(newAmount, beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_BASH);

            if(m_RoleData != null)
            {
                // Raid and multi-player world boss copies use the monster attack event; guild
                // guard copies use the guild event; other copy types send nothing.
                if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPY_RAID
                    || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPY_WORLDBOSS_MULTI)
                {
                    NetSendAttackMonster(m_RoleData.nPlayerId, (int)health, newAmount, hitType, beAttackType, AudioId);
                }
                else if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPY_GUILDGUARD)
                {
                    NetSendAttackGuildGuardMonster(m_RoleData.nPlayerId, (int)health, newAmount, hitType, beAttackType, AudioId);
                }
            }
        }
        else if (m_IsGuildMonster)
        {
            Hero.MyHero.SetHPWithEffect(newAmount, beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_BASH);

            if(m_RoleData != null)
            {
                // Guild monsters report only the damage through the guild event.
                NetSendAttackGuildMonster(m_RoleData.nPlayerId, (int)health, newAmount, hitType, beAttackType, AudioId);
            }
        }
        else
        {
            // 【仙魔录】在多人本中，不在控制方要求控制怪和控制人才扣除自己血
            if (beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_MANACOST)
                DoMpCost(newAmount);
            else
            {
                // Damage when beAttackType is below ATTR_RECOVERHP in the enum, a capped heal
                // otherwise; mana cost was taken above and never reaches this call.
                DoHpCost(newAmount, (beAttackType < (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP), beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_BASH);
                // Damage is not clamped inside DoHpCost, so negative health is reset to 0 here
                // before it is sent and before the death check.
                if(health < 0)
                {
                    health = 0;
                }

                if(m_IsPlayer)
                {
                    if (m_RoleData != null)
                    {
                        // Sent before the death check, so remote clients receive HP 0 ahead of any
                        // die event.
                        NetSendAttackPlayer(this.m_RoleData.nPlayerId, newAmount, beAttackType, (int)this.health, -1);
                    }

                    if (this.health <= 0)
                    {
                        // PlayerDie runs locally first, then the die event is broadcast when in a
                        // multi-player copy.
                        PlayerDie();

                        if (m_IsMultiCopyGame)
                        {
                            NetSendPlayerDieEvent();
                        }
                    }
                }
                else
                {
                    if (m_RoleData != null)
                    {
                        // Same order for monsters: sync the HP, then die locally, then broadcast.
                        NetSendAttackMonster(m_RoleData.nPlayerId, (int)this.health, newAmount, hitType, beAttackType, AudioId);
                    }

                    if (this.health <= 0)
                    {
                        MonsterDie();

                        if (m_IsMultiCopyGame)
                        {
                            NetSendMonsterDieEvent();
                        }
                    }
                }
            }
        }
        
        // 【显示】发送受击端信号 变色用
        if (null != m_Skin )
        {
            // 【闪白】
            if (null != m_PController || null != m_MonsterAI)
            {
                // Tints red for 0.3 seconds; each hit schedules its own reset, so rapid hits just
                // reset again.
                SetColor(new Color(1, 0.4f, 0.4f));
                Invoke("ResetColor", 0.3f);
            }
        }

        // 【战术】发送回血计算，计数等信号
        if (null != m_AttackerHealth && beAttackType != (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP)
        {
            // Only player attackers get recovery and combo counting, and heals are excluded, so
            // the recovery heals that DoKilledHPRecover sends back through OnDamage do not trigger
            // another recovery.
            if (m_AttackerHealth.IsMasterPlayer() || m_AttackerHealth.m_IsPlayer)
            {
                // health at or below zero after this hit marks a kill; later hits return earlier
                // on the dead flag, so only the killing hit counts.
                DoKilledHPRecover(m_AttackerHealth, this.health <= 0);
                DoComboCount(beAttackType, newAmount);
            }
        }

        //受击方被攻击概率发Buff 目前只有主角有宠物
        if (null != m_AttackerHealth && m_AttackerHealth.m_IsPlayer && m_AttackerHealth.m_PController != null)
        {
            // Parsed as (BuffCD > 0 and at least 30 s passed) or BuffCD == 0: 0 means never
            // procced, positive is the last proc time, and -1 fails both tests and disables procs.
            if (m_AttackerHealth.m_PController.BuffCD > 0f 
                && (Time.time - m_AttackerHealth.m_PController.BuffCD > 30f) 
                || m_AttackerHealth.m_PController.BuffCD == 0)
            {
                if (m_AttackerHealth.m_PController.mRoleData.DataRaw.m_Pets[0] != null 
                    && m_AttackerHealth.m_PController.mRoleData.DataRaw.m_Pets[0] != null)
                {
                    // Uses the talent of the attacker's first pet; only type 2 talents proc, and
                    // any other type sets BuffCD to -1.
                    int talentId = m_AttackerHealth.m_PController.mRoleData.DataRaw.m_Pets[0].m_nTalent;
                    if (PetSkill.dic.ContainsKey(talentId))
                    {
                        if (PetSkill.dic[talentId].nType == 2)
                        {
                            // nAttrType acts as a percent chance: with 25, rolls 0 to 24 out of 0
                            // to 99 succeed.
                            if (UnityEngine.Random.Range(0, 100) < (int)PetSkill.dic[talentId].nAttrType)
                            {
                                m_AttackerHealth.m_PController.PefromBuff((int)PetSkill.dic[talentId].nBuffID[0]);
                                m_AttackerHealth.m_PController.BuffCD = Time.time;
                            }
                        }
                        else
                        {
                            m_AttackerHealth.m_PController.BuffCD = -1f;
                        }
                    }
                }
            } 
        }

        // 攻击自己的目标从没有 到有
        if (null != m_Attacker && null != m_MonsterAI)
        {
            // Hit monsters target their attacker and may be knocked back along the hit direction.
            m_MonsterAI.OnAttack(m_Attacker.transform);
            
            //技能击退 向受击者 - 受力向量
            DoSkillHurtMove(m_Attacker, m_MonsterAI, fromDirection, nSkillId);
        }

        // 反击自己
        // 【仙魔录】多人本中过滤掉非控制端的功能
        if (m_IsMasterPet && null != m_Attacker && null != gameObject)
        {
            // Our pet sends the outside pet after its attacker if it is idle and in range.
            DoAutoFightBackPet(m_Attacker);
        }

        // 【主角受击回调】
        if (IsMasterPlayer())
        {
            if (Hero.OnDamageBlood != null)
            {
                // Fires on every hit to the master, including hits where the health setter already
                // fired it for a change in HP.
                Hero.OnDamageBlood();
            }

            if (m_Attacker != null)
            {
                DoAutoFightBack(m_Attacker);
            }

            // In a challenge with auto recover on, dropping below half HP uses skill index 8 on
            // each hit: 400 of 1000 HP gives 0.4 and triggers it.
            if (CopyManager.MyCopyManager.m_bIsInChallenge && CopyManager.MyCopyManager.m_bAutoRecover)
            {
                float HpRatio = (float)Hero.MyHero.HP / (float)Hero.MyHero.MaxHP;
                if (HpRatio < 0.5f)
                {
                    Hero.MyHero.m_Controller.CmdSkillsByIdx(8);
                }
            }
        }

        if (OnHurt != null)
        {
            // Raised after all state changes, death included.
            OnHurt(this);
        }

        //伤害值为暴击
        if (beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_BASH)
        {
            // Critical listeners fire only for ATTR_BASH, which GetCriticalBeAttackType returns
            // for non-pet monsters.
            if(OnCritical != null)
            {
                OnCritical(this);
            }
        }
    }

    #region 多人本中的逻辑
    /// <summary>
    /// 多人本中 只接受代理事件
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="fromDirection"></param>
    /// <param name="hitType"></param>
    /// <param name="attackType"></param>
    public void SyncDamageEvent(int curHealth, int amount, Vector3 fromDirection, int hitType = 0, int beAttackType = 0, int attackType = 0, int nSkillId = 0, int AudioId = -1)
    {
        // A dead master monster re-sends its die event so the other client learns it is dead;
        // other dead units ignore the sync.
        if (dead)
        {
            // 【Multicopy】怪物死亡状态下，要被控制方怪物死亡状态信息
            if (null != m_MonsterAI && m_MonsterAI.m_bIsMasterMonster)
            {
                NetSendMonsterDieEvent();
            }
            return;
        }

        // 如果是宝箱不允许
        if(this.tag == "TreasureCase")
        {
            // Chests ignore synced damage just as they ignore direct damage.
            return;
        }
        ShowDamageEffect(hitType);

        //播放被击动画
        PlayHitAudio(AudioId);

        if (damageSignals != null)
        {
            damageSignals.SendSignals(this);
        }
        
        // Negative amounts become 0 here; unlike OnDamage there is no minimum of 1.
        if (amount < 0)
            amount = 0;

        // 【血】掉血
        if (m_preHpLost > 0)
        {
            HpLostEffect(amount, beAttackType);
        }

        // World bosses and guild monsters only show effects and raise OnHurt here; their health is
        // not touched.
        if (!m_IsWorldBoss && !m_IsGuildMonster)
        {
            // 【Multicopy】 被控制者 是人时 接受控制方人血量沙面
            if (m_IsPlayer)
            {
                // Remote players take the sender's health value as is.
                this.health = curHealth;
            }
            // 【Multicopy】被控制者 是常规怪 自己算自己血量
            // 【Multicopy】被控制者 是宠物时 接受控制方宠物血量数据
            else if (m_MonsterAI.m_bIsPet && !m_IsMasterPet)
            {
                // Non-player units must have MonsterAI here, since m_MonsterAI is read without a
                // null check; pets that are not ours also take the sender's value.
                this.health = curHealth;
            }
            else
            {
                // Other monsters subtract locally: 30 HP hit for 50 goes to -20, is clamped to 0,
                // and the monster dies and broadcasts its death.
                this.health -= amount;
                if (this.health <= 0)
                {
                    this.health = 0;
                    if (null != m_MonsterAI)
                    {
                        if (!dead)
                        {
                            MonsterDie();

                            // 【Multicopy】怪物死亡状态下，要求场景同步信息
                            // 【Multicopy】怪物死亡状态下，要被控制方怪物死亡状态信息
                            NetSendMonsterDieEvent();
                        }
                    }
                }

                // 自己作为被攻击者 怪物攻击自己
                if (null != m_Attacker && null != m_MonsterAI)
                {
                    // Aggro and knockback apply only to monsters that count their own health.
                    m_MonsterAI.OnAttack(m_Attacker.transform);
                    
                    DoSkillHurtMove(m_Attacker, m_MonsterAI, fromDirection, nSkillId);
                }
            }
        }

        if (OnHurt != null)
        {
            OnHurt(this);
        }
    }
    #endregion

    #region 伤害阶段 一级 buff计算防伤
    /// <summary>
    /// Only damage types (below ATTR_RECOVERHP) are adjusted: the eEnemyDamageReplace buff returns
    /// a delta added to amount, so 100 with a delta of -130 becomes -30, then 0; OnDamage later
    /// raises 0 to 1.
    /// </summary>
    private void DoBuffDamageAndBuffEvent(ref int amount, BuffManager buffManager, int beAttackType, int nSkillId, bool resilience = false)
    {
        // 【buff】伤害修正 buff
        float fBuffDamage = 0f;
        if (null != buffManager && beAttackType < (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP)
        {
            fBuffDamage = buffManager.BuffFixValue((int)BUFFVALUETYPE.eEnemyDamageReplace, amount, nSkillId);
            amount = amount + (int)fBuffDamage;
            if (amount < 0)
                amount = 0;

            // 【buff】被击触发反射 buff
            if (null != m_Attacker && !resilience)
            {
                // Callers pass resilience true to skip the reflection buff for this hit.
                buffManager.BuffResilience(m_Attacker);
            }
        }
    }
    #endregion

    #region 伤害阶段 二级 扣怒气
    /// <summary>
    /// Adds amount and caps at MaxMp: Mp 90, MaxMp 100 and amount 30 gives 100.
    /// </summary>
    private void DoMpCost(int amount)
    {
        if (Mp + amount <= MaxMp)
            Mp += amount;
        else
            Mp = MaxMp;
    }
    #endregion
    
    #region 伤害阶段 三级 会血量
    private void DoHpCost(int amount, bool isDamage = true, bool isBashHit = false)
	{
        // Hero.MyHero.SetHPWithEffect receives health minus amount, worked out before the change,
        // for heals as well as damage.
        int curHP = (int)(this.health - amount);
        Hero.MyHero.SetHPWithEffect(curHP, isBashHit);

        // Damage is not clamped here (OnDamage clamps after); heals are capped at maxHealth, so
        // 950 of 1000 healed by 100 gives 1000.
        if (isDamage)
        {
            this.health -= amount;
        }
        else
        {
			if (health + amount <= maxHealth)
                this.health += amount;
            else
                this.health = maxHealth;
        }
    }
    #endregion

    #region 伤害阶段 四级 击退计算

    private void DoSkillHurtMove(GameObject Attacker, MonsterAI MonsterAI, Vector3 fromDirection, int nSkillId)
    {
        // Skills missing from skillsconfig or with ForceBack of 0 or less cause no push.
        if (skillsconfig.dic.ContainsKey(nSkillId))
        {
            skillsconfig skillconfig = skillsconfig.dic[nSkillId];
            if ((float)skillconfig.ForceBack > 0.0f)
            {
                ForceBackSpeed =  skillconfig.ForceBack;

                ForceBackDir = fromDirection * -1;

                // Pushes away from the attacker (the reverse of fromDirection) at ForceBack times
                // the resistance, and BeginHurtMove starts 0.1 seconds later through Invoke.
                MonsterAI.SetHurtMove(ForceBackDir, ForceBackSpeed * ForceBackResistance);

                MonsterAI.Invoke("BeginHurtMove", 0.1f);
            }
        }
    }
    #endregion

    #region 伤害阶段 五级 智能 反击 逻辑

    private void DoAutoFightBackPet(GameObject Attacker)
    {
        // Each missing link in Hero → controller → outside pet → pet AI ends the counter quietly.
        if (null == Attacker)
            return;

        if (null == Hero.MyHero.m_Controller)
            return;

        if (Hero.MyHero.m_Controller.PetOutside == null)
            return;

        if (null == Hero.MyHero.m_Controller.PetOutside.m_Ai)
            return;

        // Only an idle pet (no monster target) reacts, and only if the attacker is within its
        // attack range.
        if (null == Hero.MyHero.m_Controller.PetOutside.m_Ai.m_MonsterTarget)
        {
            float dis = Vector3.Distance(gameObject.transform.position, Attacker.transform.position);
            if (dis <= Hero.MyHero.m_Controller.PetOutside.m_Ai.m_AttackRange)
            {
                Hero.MyHero.m_Controller.PetOutside.m_Ai.FollowAttack(Attacker.transform);
            }
        }
    }

    private void DoAutoFightBack(GameObject Attacker)
    {
        // The hero turns on its attacker only with no target and when GetEndPos returns
        // Vector3.zero.
        if (Hero.MyHero.m_Controller.Target == null
                            && Hero.MyHero.m_Controller.GetEndPos() == Vector3.zero)
        {
            float dis = Vector3.Distance(gameObject.transform.position, Attacker.transform.position);

            // An attacker within default skill range becomes the Target; the hero faces it unless
            // a skill command is running, so an ongoing skill keeps its direction.
            if (dis <= Hero.MyHero.m_Controller.GetDefautlSkillDistance())
            {
                Hero.MyHero.m_Controller.Target = Attacker;

                if (Hero.MyHero.m_Controller.m_Cmd != PlayerCommond.ePC_skill)
                {
                    Hero.MyHero.m_Controller.SetFaceDir(Attacker.transform.position - gameObject.transform.position, false);
                }
            }
        }
    }
    #endregion

    #region 伤害阶段 六级 技能吸血

    /// <summary>
    /// Each missing link in attacker → RoleData → raw data → attributes skips recovery.
    /// </summary>
    private void DoKilledHPRecover(Health AttackerHealth, bool isKilled)
    {
        if (null == AttackerHealth)
            return;

        if (null == AttackerHealth.m_RoleData)
            return;

        if (AttackerHealth.m_RoleData.DataRaw == null)
            return;

        if (AttackerHealth.m_RoleData.DataRaw.m_AttrData == null)
            return;

        int attackValue = 0;
        // The attacker's HP is read once, so both heals below are measured against the same value;
        // the locals hide the properties of the same name.
        int health = (int)(AttackerHealth.health);
        int maxHealth = (int)(AttackerHealth.maxHealth);

        // 如果击杀，则按击杀回复
        if (isKilled)
        {
            attackValue = AttackerHealth.m_RoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_HP_RECOVER_ONKILL);
            if (attackValue > 0 && health < maxHealth)
            {
                // Heal is the smaller of the stat and missing HP: max 1000, HP 900, kill stat 150
                // gives 100. The on-hit heal uses the same 900 snapshot and can ask for up to 100
                // more; DoHpCost caps the total at max.
                int rehealth = (maxHealth - health) > attackValue ? attackValue : (maxHealth - health);
                // Heals are sent back through the attacker's OnDamage with ATTR_RECOVERHP and
                // hitType -1, so they show green numbers and skip buffs.
                AttackerHealth.OnDamage(rehealth, m_Transform.forward, -1, (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP);
            }
        }

        // 不管是否击杀，都按命中回复
        attackValue = AttackerHealth.m_RoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_HP_RECOVER_ONHIT);
        if (attackValue > 0 && health < maxHealth)
        {
            int rehealth = (maxHealth - health) > attackValue ? attackValue : (maxHealth - health);
            AttackerHealth.OnDamage(rehealth, m_Transform.forward, -1, (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP);
        }
    }

    #endregion

    #region 伤害阶段 七级 连击计算

    private void DoComboCount(int beAttackType, int attackvalue)
    {
        // 计算自己连击，非物理和法术攻击
        if (beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_NORMALDEF || beAttackType == (int)TEMP_BUFFATTRTYPE.ATTR_BASH)
        {
            // 5s内连续计数
            if ((Time.time - CopyManager.MyCopyManager.countTime <= 5.0f) || CopyManager.MyCopyManager.countTime == 0)
            {
                // Counting stops once the best streak CountAttack reaches 999; TempCountAttack
                // then no longer grows even inside the window.
                if (CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CountAttack < 999)
                {
                    CopyManager.MyCopyManager.countTime = Time.time;
                    CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack++;
                    // CountAttack keeps the best streak seen so far.
                    if (CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CountAttack < CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack)
                    {
                        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CountAttack = CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack;
                    }
                }
            }
            else if ((Time.time - CopyManager.MyCopyManager.countTime > 5.0f) || CopyManager.MyCopyManager.countTime == 0)
            {
                CopyManager.MyCopyManager.countTime = Time.time;
                CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack = 1;
            }

            // Largest single hit is recorded only inside a copy (ID not 0).
            if (CopyManager.MyCopyManager.m_nCurrentCopyID != 0 && CopyManager.MyCopyManager.m_CurrentCopyEvaluation.MaxDamage < attackvalue)
            {
                CopyManager.MyCopyManager.m_CurrentCopyEvaluation.MaxDamage = attackvalue;
            }

            // Streak callbacks start at the second hit; every 50th hit (50, 100, …) is flagged as
            // fever.
            if (Hero.MyHero.onCountAttack != null && CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack > 1)
            {
                bool isFever = false;
                if (CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack %50 == 0)
                {
                    isFever = true;
                }
                Hero.MyHero.onCountAttack(CopyManager.MyCopyManager.m_CurrentCopyEvaluation.TempCountAttack, isFever);
            }
        }
    }

    #endregion
        

    #region 【血】 失去血量 表现
    /// <summary>
    /// 【血】 失去血量 表现
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="arg">Argument.</param>
    void OnHpLostEffect(UnityEngine.Object go, object arg)
    {
        // arg is the int[2] built by HpLostEffect: amount, then hit type.
        int[] iVec = (int[])arg;
        int amount = iVec[0];
        int beAttackType = iVec[1];

        // Parameters are appended in a fixed order: prefab, position, rotation, signed amount,
        // then per-type size, color, fade mode, two flags, an int and a flag, and finally this
        // Health; types missing from the switch add no style entries.
        ObjectParam obj = new ObjectParam();
        obj.m_type = ObjectParam.OBJECT_TYPE.EXP;
        obj.m_Params.Add(go);
        obj.m_Params.Add(HpLostPos.position);
        obj.m_Params.Add(HpLostPos.rotation);
        // 【战术】除回血显示外 所有都是掉血
        if (beAttackType < (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP)
        {
            // Damage types show as negative numbers; ATTR_RECOVERHP and later types stay positive.
            amount *= -1;
        }

        obj.m_Params.Add(amount);

        switch (beAttackType)
        {
            case (int)TEMP_BUFFATTRTYPE.ATTR_MELEEATTACK:
                obj.m_Params.Add(new Vector3(30f, 30f, 1f));
                obj.m_Params.Add(Color.white);
                obj.m_Params.Add(EXP_DISAPEAR.UP);
                obj.m_Params.Add(true);
                obj.m_Params.Add(false);
                obj.m_Params.Add(1);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_NORMALDEF:
            case (int)TEMP_BUFFATTRTYPE.ATTR_STONE:
                obj.m_Params.Add(new Vector3(40f, 40f, 1f));
                obj.m_Params.Add(Color.white);
                obj.m_Params.Add(EXP_DISAPEAR.UP);
                obj.m_Params.Add(false);
                obj.m_Params.Add(false);
                obj.m_Params.Add(1);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_BASH:
            case (int)TEMP_BUFFATTRTYPE.ATTR_WIND:
                obj.m_Params.Add(new Vector3(50f, 0f, 1f));
                obj.m_Params.Add(Color.white);
                obj.m_Params.Add(EXP_DISAPEAR.OPEN);
                obj.m_Params.Add(false);
                obj.m_Params.Add(true);
                obj.m_Params.Add(1);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_NOSKILL:
                obj.m_Params.Add(new Vector3(40f, 40f, 1f));
                obj.m_Params.Add(NGUIMath.HexToColor(0xED2142FF));
                obj.m_Params.Add(EXP_DISAPEAR.RIGHT);
                obj.m_Params.Add(false);
                obj.m_Params.Add(false);
                obj.m_Params.Add(2);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_SUBORDINATE:
                obj.m_Params.Add(new Vector3(60f, 60f, 1f));
                obj.m_Params.Add(Color.red);
                obj.m_Params.Add(EXP_DISAPEAR.JUMP);
                obj.m_Params.Add(false);
                obj.m_Params.Add(false);
                obj.m_Params.Add(2);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_RECOVERHP:
                obj.m_Params.Add(new Vector3(40f, 40f, 1f));
                obj.m_Params.Add(Color.green);
                obj.m_Params.Add(EXP_DISAPEAR.LEFT);
                obj.m_Params.Add(false);
                obj.m_Params.Add(false);
                obj.m_Params.Add(2);
                obj.m_Params.Add(false);
                break;
            case (int)TEMP_BUFFATTRTYPE.ATTR_MANACOST:
                obj.m_Params.Add(new Vector3(40f, 40f, 1f));
                obj.m_Params.Add(NGUIMath.HexToColor(0x1671F8FF));
                obj.m_Params.Add(EXP_DISAPEAR.LEFT);
                obj.m_Params.Add(false);
                obj.m_Params.Add(false);
                obj.m_Params.Add(2);
                obj.m_Params.Add(false);
                break;
        }
        obj.m_Params.Add(this);
		// Without a CommonUIManager instance the loaded number is dropped.
		if(null != CommonUIManager.Instance)
		{
			CommonUIManager.Instance.AddCreateObject(obj);
		}
    }

    void HpLostEffect(int amount, int beAttackType)
    {
        if (null == HpLostPos)
            return;

        // Numbers are loaded only while the skin is visible on screen, and only for prefab ids
        // present in SkillPrefabConfig.
        if (null != m_Skin && this.m_Skin.isVisible)
        {
            if (!SkillPrefabConfig.dic.ContainsKey(m_preHpLost))
            {
                return;
            }

            string name = SkillPrefabConfig.dic[m_preHpLost].m_Name;

            // amount and type are packed in an array and passed as the async load argument to
            // OnHpLostEffect.
            int[] iVec = new int[2] { amount, beAttackType};

            ResourceManager.MyResMgr.AddRequest(name, GlobalConstant.ePath.Effect.ToString(), OnHpLostEffect, iVec as object);
        }
    }
    #endregion

    public void Revive()
    {
        // Clears dead and refills to maxHealth; for the master both go through the Hero values.
        dead = false;
        health = maxHealth;
        if (m_IsMasterPlayer)
        {
            // The master gets buff 401 with a -1 duration, which needs m_buffmanger to be present.
            m_buffmanger.AddBuff(401, null, 0, -1f, true);   //复活无敌状态
        }
        else if(m_IsPlayer)
        {
            // For remote players, the MultiplayManager record is also updated so its HP matches.
            Player player = MultiplayManager.Instance.GetPlayerByID(m_RoleData.nPlayerId);
            if (player != null)
            {
                player.myRoleData.HP = (int)maxHealth;
            }
        }

    }


    //从runner 排队中踢掉时 把自己死亡 请求
    public void HeroDie()
    {
        // Non-master units die once, raising OnDie before dieSignals; the master hands off to
        // Hero.MyHero.Die without setting dead here.
        if (!m_IsMasterPlayer)
        {
            if (!dead)
            {
                health = 0;
                dead = true;
                if (null != OnDie)
                {
                    OnDie(this);
                }

                // 【信号】发送死亡
                if (null != dieSignals)
                {
                    dieSignals.SendSignals(this);
                }
            }
        }
        else
        {
            Hero.MyHero.Die();
        }
    }

    //任务GeBuLin专用
    public void GeBuLinDie()
    {
        // Only sets dead; health, events and effects are left as they are.
        dead = true;
    }

    /// <summary>
    /// No dead check, so repeated calls resend the signals and callbacks; signals go before OnDie
    /// here.
    /// </summary>
    public void JustDie()
    {
        health = 0;
        dead = true;

        // 【信号】发送死亡
        if (dieSignals != null)
        {
            dieSignals.SendSignals(this);
        }

        if(OnDie != null)
        {
            OnDie(this);
        }

        if (diePrefab != null)
        {
            // The effect point moves up by 0.5 whenever diePrefab is set, even when nothing is
            // spawned; here it spawns only while GameSceneManager.s_LoadScene is true.
            this.damageEffectTransform.position += new Vector3(0, 0.5f, 0);
            if (GameSceneManager.s_LoadScene)
            {
                Instantiate(diePrefab, damageEffectTransform.position, damageEffectTransform.rotation);
            }
        }

        if (m_MonsterAI != null && m_DieCanMoveBack)
        {
            m_MonsterAI.ResetDieMoveForce(false);
        }
    }

    //gang行会怪物死亡
    public void GuildMonsterDie()
    {
        if (dead)
            return;
        // If the attacking player's controller was targeting this object, the target is cleared so
        // it no longer points at a dead unit.
        if (m_Attacker != null)
        {
            PlayerController PControl = m_Attacker.GetComponent<PlayerController>();
            if (PControl != null)
            {
                if (PControl.Target != null && PControl.Target == this.gameObject)
                {
                    PControl.Target = null;
                }
            }
        }

        // Same death core as MonsterDie, without drops, kill messages or copy counting.
        health = 0;
        dead = true;
        if (OnDie != null)
        {
            OnDie(this);
        }

        if (dieSignals != null)
        {
            dieSignals.SendSignals(this);
        }

        if (diePrefab != null)
        {
            this.damageEffectTransform.position += new Vector3(0, 0.5f, 0);
            // Spawns the death prefab only while GameSceneManager.s_LoadScene is false.
            if (!GameSceneManager.s_LoadScene)
            {
                Instantiate(diePrefab, damageEffectTransform.position, damageEffectTransform.rotation);
            }
        }
    }

    public void GuildCombatDie()
    {
        // Same as GuildMonsterDie, and also triggers the copy victory display.
        if (dead)
            return;

        if (m_Attacker != null)
        {
            PlayerController PControl = m_Attacker.GetComponent<PlayerController>();
            if (PControl != null)
            {
                if (PControl.Target != null && PControl.Target == this.gameObject)
                {
                    PControl.Target = null;
                }
            }
        }

        health = 0;
        dead = true;
        if (OnDie != null)
        {
            OnDie(this);
        }

        // 【信号】发送死亡
        if (dieSignals != null)
        {
            dieSignals.SendSignals(this);
        }

        if (diePrefab != null)
        {
            this.damageEffectTransform.position += new Vector3(0, 0.5f, 0);
            if (!GameSceneManager.s_LoadScene)
            {
                Instantiate(diePrefab, damageEffectTransform.position, damageEffectTransform.rotation);
            }
        }

        // Victory shows on each guild combat death that gets past the dead check.
        if (CopyManager.MyCopyManager.onShowVictory != null)
        {
            CopyManager.MyCopyManager.onShowVictory();
        }
    }

    /// <summary>
    /// Order: clear the attacker's target, set death state, notify, spawn effect, drop, report the
    /// kill, update copy counts, check copy completion, grant exp, then remove effects.
    /// </summary>
    public void MonsterDie()
    {
        if (dead)
            return;

        if (m_Attacker != null)
        {
            PlayerController PControl = m_Attacker.GetComponent<PlayerController>();
            if (PControl != null)
            {
                if (PControl.Target != null && PControl.Target == this.gameObject)
                {
                    PControl.Target = null;
                    Debug.Log("MonsterDie...");
                }
            }
        }

        health = 0;
        dead = true;
        if (OnDie != null)
        {
            OnDie(this);
        }

        // 【信号】发送死亡
        if (dieSignals != null)
        {
            dieSignals.SendSignals(this);
        }

        if (diePrefab != null)
        {
            this.damageEffectTransform.position += new Vector3(0, 0.5f, 0);
            if (!GameSceneManager.s_LoadScene)
            {
                Instantiate(diePrefab, damageEffectTransform.position, damageEffectTransform.rotation);
            }
        }

        // Drops only for units with a positive DropID.
        if (DropID > 0)
        {
            DoDropItem();
        }
		
		// Pets and chests send no kill message to the server.
		if (null != m_MonsterAI && tag != "TreasureCase" && !m_MonsterAI.m_bIsPet)
        {
			NetLogic.Instance.MonsterKillMsg(CopyManager.MyCopyManager.m_nCurrentCopyID, this.m_MonsterAI.m_MonsterType, this.DropID);
		}

        if (m_MonsterAI != null && CopyManager.MyCopyManager.m_nCurrentCopyID != 0 && this.tag != "TreasureCase")
        {
            // Monster types from 700000 to 799999 (integer division by 100000 gives 7) and pets
            // are left out of the kill count.
            if ((int)(m_MonsterAI.m_MonsterType / 100000) != 7 && !m_MonsterAI.m_bIsPet)
            {
                CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum++;
                UTools.__LogInfo("CopyKillNum-----------------" + CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
                if (IsEndMonster)
                {
                    CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_bBossKilled = true;
                }
                if (CopyManager.MyCopyManager.onUpdateCopyRequire != null)
                {
                    CopyManager.MyCopyManager.onUpdateCopyRequire();
                }

                // In a challenge and in guild combat copies each counted kill calls
                // onChallengeKill; both calls run if both hold.
                if (CopyManager.MyCopyManager.m_bIsInChallenge)
                {
                    CopyManager.MyCopyManager.onChallengeKill();
                }
                if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPY_GUILDCOMBAT)
                {
                    CopyManager.MyCopyManager.onChallengeKill();
                }
            }
            // GeBuLin-type kills in COPY_HIGHGOLDEXP copies are counted separately on the Hero.
            if (m_MonsterAI.m_AiType == MstAiType.Ai_GeBuLin && CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.COPY_HIGHGOLDEXP)
            {
                Hero.MyHero.killGoldGeBuLinNum++;
                if (CopyManager.MyCopyManager.onUpdateCopyRequire != null)
                {
                    CopyManager.MyCopyManager.onUpdateCopyRequire();
                }
            }
        }

        if (m_GameEnd)
        {
            if (m_GameEnd.End == false)
            {
                if (CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nCurrentCopyID))
                {
                    int type = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteType;
                    // The copy completes when the end monster dies in a Till_End copy, or when the
                    // kill count exactly equals the completion coefficient (with 30, on the 30th
                    // kill).
                    if ((IsEndMonster == true && type == (int)CopyCompleteType.Type_Till_End_Monster_Killed)
                    || (type == (int)CopyCompleteType.TYPE_KILL_MONSTER_IN_NUMBER && CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum == CopyManager.MyCopyManager.GetCurrentCopyCompleteCoefficient()))
                    {
                        //boss战
                        if (this.tag != "TreasureCase" && !CopyManager.MyCopyManager.m_bIsInChallenge && CopyManager.MyCopyManager.m_nCurrentCopyType != (int)CopyType.COPY_GUILDCOMBAT)
                        {
                            // The end time is recorded before the status update and the game end
                            // message.
                            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fEndTime = Time.time;
                            //设置章节状态
                            CopyManager.MyCopyManager.UpdateCopyStatus();
                            m_GameEnd.OnMsgGameEnd();
                        }
                    }
                }
            }
        }

        if (m_MonsterAI != null)
        {
            // Exp is granted for every MonsterAI unit, pets included.
            Hero.MyHero.NetWorkAddExp(MonsterExp, this.m_MonsterAI.m_MonsterType);
            if(null != MonsterTipSystem.Instance)
            {
                MonsterTipSystem.Instance.Remove(this.transform);
            }

            if (m_DieCanMoveBack)
            {
                m_MonsterAI.ResetDieMoveForce(false);
            }
        }
        // Sends DeleteEffect to this object and its children; objects without a handler are
        // skipped.
        base.gameObject.BroadcastMessage("DeleteEffect", SendMessageOptions.DontRequireReceiver);
    }

    void OnShowDamageEffectLoad(UnityEngine.Object go, object arg)
    {
        // A failed load (null) shows nothing.
        if (go != null)
        {
            ObjectParam obj = new ObjectParam();
            obj.m_type = ObjectParam.OBJECT_TYPE.EXP_EFFECT;
            obj.m_Params.Add(go);
            obj.m_Params.Add(damageEffectTransform.position);
            obj.m_Params.Add(this);
            CommonUIManager.Instance.AddCreateObject(obj);
        }
    }
    public void ShowDamageEffect(int nid)
    {
        // nid is the hit type from OnDamage; nothing is shown off screen or for ids missing from
        // SkillPrefabConfig.
        if (null != m_Skin && this.m_Skin.isVisible)
        {
            if (!SkillPrefabConfig.dic.ContainsKey(nid))
            {
                return;
            }
            string name = SkillPrefabConfig.dic[nid].m_Name;
            ResourceManager.MyResMgr.AddRequest(name, GlobalConstant.ePath.Effect.ToString(), OnShowDamageEffectLoad);
        }
    }
    //SkinnedMeshRenderer 对象 改变颜色 被攻击时闭白
    private SkinnedMeshRenderer _Skin = null;
    public  SkinnedMeshRenderer m_Skin
    {
        get
        {
            // Looked up in children on first use; when found, the skin is reset to white at once.
            if(null == _Skin)
            {
                _Skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                if (null != _Skin)
                {
                    ResetColor();
                }
            }
            return _Skin;
        }
    }

    public float normalizedHealth()
    {
        // Fraction of max HP: 250 of 1000 gives 0.25; with maxHealth 0 the float division gives
        // Infinity or NaN rather than an exception.
        return (float)health / (float)maxHealth;
    }

    private void DoDropItem()
    {
        // Online, the server decides the drop from the monster type (or the copy level if there is
        // no MonsterAI) and nothing is dropped locally.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            int monsterType = CopyManager.MyCopyManager.m_nCurrentCopyLevel;
            if (m_MonsterAI != null)
            {
                monsterType = m_MonsterAI.m_MonsterType;
            }
            NetLogic.Instance.AskDropItem(DropID, monsterType, this.transform.position);
            return;
        }


        //掉经验
        //掉道具
        System.Collections.ArrayList retArray = GameConfig.Instance.DropMgr.ItemDroppor(DropID);
        // Offline, every id from the drop table is spawned at this unit's position.
        foreach (int id in retArray)
        {
            DropRuleManager.DropItem(id, m_Transform.position, 0);
        }

        //掉金币
        int nrand = UnityEngine.Random.Range(0, 100);
        if (nrand <= DropMoneyRandom)
        {
            float moneyrand = UnityEngine.Random.RandomRange(0.7f, 1.3f);
            // Gold is (5 × level + 5) × rate × a random 0.7 to 1.3: level 10, rate 1 and factor
            // 1.1 give 55 × 1.1 = 60.5, truncated to 60.
            float money = (5 * MonsterLevel + 5) * DropMoneyRate * moneyrand;

            int moneyInt = (int)money;
            // Amounts that truncate to 0 drop nothing.
            if (moneyInt > 0)
            {
                ItemBase Item = GameConfig.Instance.ItemDatabase.GetMoneyItem(moneyInt);
                if (Item == null)
                {
                    UTools.__LogInfo("gold no drop Item" + moneyInt);
                }
                else
                {
                    DropRuleManager.DropItem((int)Item.uid, m_Transform.position, false, -1, moneyInt, 0, 0);
                }
            }
        }
		
    }

    private void PlayerDie()
    {
        // Death state and events happen once, but the master handling below runs even if already
        // dead.
        if (!dead)
        {
            health = 0;
            dead = true;

            // 【信号】发送死亡
            if (dieSignals != null)
            {
                dieSignals.SendSignals(this);
            }

            if (OnDie != null)
            {
                OnDie(this);
            }
        }

        // 主角特殊处理
        if (m_IsMasterPlayer)
        {
            // The master path runs only while Hero.onDie has a handler: it kills the Hero, calls
            // onDie in the guide or outside the city, and calls ApplySummonPet(2) on any outside
            // pet.
            if (Hero.onDie != null)
            {
                Hero.MyHero.Die();
                if (Game.Instance.IsGuider == true)
                {
                    Hero.onDie();
                }
                else if (Hero.MyHero.InCity == false)
                {
                    Hero.onDie();
                }
                if (Hero.MyHero.m_Controller.PetOutside != null)
                {
                    Hero.MyHero.m_Controller.PetOutside.ApplySummonPet(2);
                }
            }
        }
    }

    // 【多人】【仙魔录】发送主角受击协议
    private void NetSendAttackPlayer(int heroID, int amount, int nbeAttackType, int skillId = 0, int audioId = -1)
    {
        // Sent only in multi-player copies; fields are narrowed, with the player id and hit type
        // as byte and the audio and attacker ids as short.
        if (m_IsMultiCopyGame)
        {
            RaiseEventData attackMasterPlayerMsg = new RaiseEventData((int)ExitGames.Client.Photon.Lite.EventCode.ATTACK_MASTERPALYER, ReceiverGroup.Others);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventPlayerId, (byte)heroID);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventDamageValue, amount);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventBeAttack, (byte)nbeAttackType);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventSkillId, skillId);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventAudioId, (short)audioId);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventHeroHp, (int)health);
            attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventHeroHpMax, (int)maxHealth);

            // 【战术】打怪的id
            if (null != m_AttackerAI)
            {
                // The attacking monster's id, or -1 when the attacker has no MonsterAI.
                attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventAttackType, (short)this.m_AttackerAI.m_nMonsterID);
            }
            else
            {
                attackMasterPlayerMsg.HashData.Add((byte)EvendMasterAttackMainCityPlayerProcParamType.EventAttackType, (short)(-1));
            }

            // Events are queued on EventDataQueue rather than sent directly.
            EventDataQueue.Instance.EnRaiseData(attackMasterPlayerMsg);
        }
    }

    // 【多人】发送主角死亡协议
    private void NetSendPlayerDieEvent()
    {
        // The friend die event carries no data and goes to the other clients only.
        if (!m_IsMultiCopyGame)
            return;

        // 只有我正在控制的地方 我死了才广播
        // 这个情况发生再没有只有玩家没有怪物 关卡中
        RaiseEventData evFriendDie = new RaiseEventData((int)ExitGames.Client.Photon.Lite.EventCode.FRIENDDIE, ReceiverGroup.Others);
        EventDataQueue.Instance.EnRaiseData(evFriendDie);
    }

    // 【多人】【仙魔录】发送怪物受击协议 怪物状态同步
    public void NetSendAttackMonster(int monsterId, int health, int amount, int ntype, int nbeAttackType, int naudio = -1)
    {
        // Negative ids and single-player games send nothing.
        if (monsterId < 0)
            return;

        if (m_IsMultiCopyGame)
        {
            RaiseEventData attackMonsterMsg = new RaiseEventData((int)ExitGames.Client.Photon.Lite.EventCode.ATTACK_MASTERCOPYMONSTERPLAYER, ReceiverGroup.Others);

            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventMonstertId, (short)monsterId);
            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventDamageValue, amount);
            attackMonsterMsg.HashData.Add((byte)ExEvendMasterAttackMulticopyMonsterPlayerProcParamType.EventAttackType, (short)ntype);
            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventBeAttack, (byte)nbeAttackType);
            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventAudioId, (short)naudio);
            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventMonstertHp, health);

            // 【战术】打怪的id
            int playerId = -1;
            if (null != m_Attacker)
            {
                RoleData rd = m_Attacker.GetComponent<RoleData>();
                if (null != rd)
                {
                    playerId = rd.nPlayerId;
                }
            }
            attackMonsterMsg.HashData.Add((byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventPlayerid, (short)playerId);
            EventDataQueue.Instance.EnRaiseData(attackMonsterMsg);
        }
    }

    // 【多人】【GUILD】发送怪物受击协议 怪物状态同步
    public void NetSendAttackGuildMonster(int monsterId, long health, int amount, int ntype, int nbeAttackType, int naudio = -1)
    {
        // Sent in any game mode and carries only a fixed copy id and the amount; sendGroup is
        // switched from Others to MasterClient after construction.
        RaiseEventData evData = new RaiseEventData((byte)EVENTID.EVENTID_GUILD, ReceiverGroup.Others);
        evData.HashData.Add((byte)GuildEventParam.COPYID, (byte)25);
        evData.HashData.Add((byte)GuildEventParam.GUILD_COMMON, amount);
        evData.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(evData);
    }

    // 【多人】【GUILD】发送怪物受击协议 怪物状态同步
    public void NetSendAttackGuildGuardMonster(int monsterId, long health, int amount, int ntype, int nbeAttackType, int naudio = -1)
    {
        // Same as NetSendAttackGuildMonster but with a different fixed copy id.
        RaiseEventData evData = new RaiseEventData((byte)EVENTID.EVENTID_GUILD, ReceiverGroup.Others);
        evData.HashData.Add((byte)GuildEventParam.COPYID, (byte)42);
        evData.HashData.Add((byte)GuildEventParam.GUILD_COMMON, amount);
        evData.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(evData);
    }



    // 【多人】发送怪物死亡协议
    private void NetSendMonsterDieEvent()
    {
        // Needs a multi-player copy and a MonsterAI with a non-negative id; sent reliably with the
        // local kill count narrowed to a byte.
        if (!m_IsMultiCopyGame)
            return;

        if (null != m_MonsterAI)
        {
            if (m_MonsterAI.m_nMonsterID < 0)
                return;
            // 只有创建方发送才有效 怪物对象 百分百非死亡
            RaiseEventData raiseData = new RaiseEventData((int)ExitGames.Client.Photon.Lite.EventCode.REQUEST_MONSTERDIE, ReceiverGroup.Others);
            raiseData.HashData.Add((byte)HashDefine.MONSTER_ID, (short)m_MonsterAI.m_nMonsterID);
            raiseData.HashData.Add((byte)HashDefine.CONTROL_KILLED_NUM, (byte)CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
            raiseData.bReliable = true;
            EventDataQueue.Instance.EnRaiseData(raiseData);

            UTools.__LogInfo("SyncMonster Num =============" + CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
        }
    }

    // 【多人】发送复本成功协议
    private void NetSendCopySuccessEvent()
    {
        // Sends an empty result event to the other clients, only in multi-player copies.
        if (!m_IsMultiCopyGame)
            return;

        // 只有创建方发送才有效 怪物对象 百分百非死亡
        RaiseEventData copySuccess = new RaiseEventData((int)ExitGames.Client.Photon.Lite.EventCode.EVENT_RESULT, ReceiverGroup.Others);
        EventDataQueue.Instance.EnRaiseData(copySuccess);
    }

    void Update()
    {
        // Each frame, the master outside the guide who is in the city after an arena fight has
        // ended is refilled to full; the health setter then fires OnDamageBlood.
        if (m_IsMasterPlayer && !Game.Instance.IsGuider)              
        {
            if(Hero.MyHero.InCity)                  
            {
				if(ArenaManager.MyArenaManager.pkEnd)
				{
					if(health < maxHealth){
                    	health = maxHealth;
                    }
				}
            }
        }
    }

    /// <summary>
    /// Selects the floating-number style in OnHpLostEffect: players and pets get ATTR_NOSKILL,
    /// other units ATTR_NORMALDEF, which also counts toward combos.
    /// </summary>
    public int GetBeAttackType()
    {
        if (m_IsPlayer)
        {
            return (int)TEMP_BUFFATTRTYPE.ATTR_NOSKILL;
        }

        // 宠物也配置成玩家
        if (null != m_MonsterAI && m_MonsterAI.m_bIsPet)
        {
            return (int)TEMP_BUFFATTRTYPE.ATTR_NOSKILL;
        }

        return (int)TEMP_BUFFATTRTYPE.ATTR_NORMALDEF;
    }

    /// <summary>
    /// Critical style: players and pets get ATTR_SUBORDINATE; other units get ATTR_BASH, which
    /// fires OnCritical and counts toward combos.
    /// </summary>
    public int GetCriticalBeAttackType()
    {
        if (m_IsPlayer)
        {
            return (int)TEMP_BUFFATTRTYPE.ATTR_SUBORDINATE;
        }
        // 宠物也配置成玩家
        if (null != m_MonsterAI && m_MonsterAI.m_bIsPet)
        {
            return (int)TEMP_BUFFATTRTYPE.ATTR_SUBORDINATE;
        }
        return (int)TEMP_BUFFATTRTYPE.ATTR_BASH;
    }
}
