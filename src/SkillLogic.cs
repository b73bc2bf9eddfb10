/*
 * Base skill resolution. Init binds the attacker, the target lists, the skill config, an optional
 * bullet transform and the level array. CastSkill then walks the enemies: for each one CheckHitted
 * accepts, it runs CheckCritical, GetDamages, OnDamage and OtherDamage when CanDoDamage allows,
 * then asks DestroyDetect and applies hostile buffs, and afterwards it applies friendly buffs and
 * calls DoSummon. GetDamages hands its result to OnDamage through m_fFirstDamage, so the two must
 * run in that order for each target. Tuning numbers come from SceneDefine coefficients and the
 * skill and focus config tables, and GetFixValueByType applies the skill's single fix type to
 * whichever value matches it.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;


using UnityEngine;

public class SkillLogic
{
    public SkillLogic()
    {
        LogicID = 0;
    }

    /// <summary>
    /// 0 for the base class; each subclass constructor sets its own value.
    /// </summary>
    public int LogicID;

    /// <summary>
    /// Both lists are set only through Init. A null enemy list skips all damage. A null friend list
    /// makes CastSkill buff the attacker instead, unless active is true.
    /// </summary>
    public List<GameObject> m_Enemys;   //敌人对象
    public List<GameObject> m_Friends;   //朋友对象

    public GameObject m_Attacker;
    /// <summary>
    /// Null when the attacker has no PlayerController; the damage and crit code then treats the
    /// attacker as a monster.
    /// </summary>
    public PlayerController m_pCon;
    public skillsconfig m_CurSkill;
    /// <summary>
    /// Bullet transform used as the spawn point for effects; null unless Init received one.
    /// </summary>
    public Transform m_myself = null;

    /// <summary>
    /// Slot 0 holds the skill's level and slot n+1 the level of SkillFocus entry n. When no array
    /// is set, the getter returns a fresh array of four zeros on every call, so writes into it are
    /// lost.
    /// </summary>
    public int[] m_SkillLevel
    {
        set
        {
            mSkillLevel = value;
        }
        get
        {
            if (mSkillLevel != null)
                return mSkillLevel;
            else
                return new int[4];
        }
    }

    public Health ATKHealth
    {
        get
        {
            return m_AttackHealth;
        }
    }

    private int[] mSkillLevel = null;

    /// <summary>
    /// Written by GetDamages or GetRecoverVal and read by OnDamage or OnRecover for the same
    /// target.
    /// </summary>
    protected float m_fFirstDamage = 0;

    private Health m_AttackHealth;


    protected bool m_distroyOnHit = false;

    protected MonsterAI m_Mai;

    /// <summary>
    /// When attacker is null, no field is assigned, so values from any earlier Init remain.
    /// </summary>
    public virtual void Init(List<GameObject> lEnemys, List<GameObject> lFriends, GameObject attacker, skillsconfig skill, Transform tr = null, int[] level = null)
    {
        m_Attacker = attacker;
        if (null != m_Attacker)
        {
            m_AttackHealth = m_Attacker.GetComponent<Health>();
            m_Enemys = lEnemys;
            m_Friends = lFriends;
            m_CurSkill = skill;
            m_pCon = m_Attacker.GetComponent<PlayerController>();
            m_Mai = m_Attacker.GetComponent<MonsterAI>();
            m_myself = tr;

            m_SkillLevel = level;
        }
    }

    /// <summary>
    /// Returns whether the projectile should be destroyed: the DestroyDetect result of a hit
    /// target, otherwise the bDistroy flag from CheckHitted. Passing active as true stops the
    /// attacker from being buffed when there is no friend list.
    /// </summary>
    public virtual bool CastSkill(bool active = false)
    {
        bool bHitted = false;
        bool bDestory = false;

        if (m_Enemys != null)
        {
            foreach (GameObject fish in m_Enemys)
            {
                // bDestory is overwritten for each enemy, so only the last enemy's outcome reaches
                // the return value.
                bHitted = CheckHitted(fish, out bDestory);

                if (bHitted)
                {
                    bool canDoDamage = CanDoDamage();

                    if (canDoDamage)
                    {

                        // 暴击

                        bool bCri = CheckCritical(fish);

                        // 计算伤害 
                        GetDamages(fish);

                        //造成伤害
                        OnDamage(fish, bCri);

                        OtherDamage(fish, bCri);
                    }

                    // This is asked even when CanDoDamage refused, so a zero-damage skill still
                    // decides what happens to the bullet.
                    bDestory = DestroyDetect();

                    bHitted = true;

                    AddUnFriendBuff(fish);
                }
            }
        }


        if (m_Friends != null)
        {
            foreach (GameObject fish in m_Friends)
            {
                AddFriendBuff(fish);
            }
        }
        else if (!active)
        {
            // With no friend list, a non-active cast buffs its own caster.
            AddFriendBuff(m_Attacker);
        }

        // Runs once per cast after the buffs; it is empty here.
        DoSummon();

        return bDestory;
    }

    //检查前面找到的物体有没有碰到该子弹
    public virtual bool CheckHitted(GameObject obj, out bool bDistroy)
    {
        // A missing attacker counts as a hit that destroys the bullet, whereas SimpleSkillLogic
        // reports a miss in that case.
        if (m_Attacker == null)
        {
            bDistroy = true;
            return true;
        }
        bDistroy = false;

        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            bDistroy = true;

            return false;
        }

        int nEffectID = (int)m_CurSkill.id_effect_shouji;
        int nSoundID = (int)m_CurSkill.id_audio_shouji;
        //闪避逻辑
        int AttackLvl = 0;

        MonsterAI attackMonster = m_Attacker.gameObject.GetComponent<MonsterAI>();

        if (null != attackMonster)
        {
            Health pAttackHealth = m_Attacker.gameObject.GetComponent<Health>();

            AttackLvl = pAttackHealth.MonsterLevel;
        }
        else
        {
            RoleData pAttackHealth = m_Attacker.gameObject.GetComponent<RoleData>();

            AttackLvl = pAttackHealth.DataRaw.Level;
        }


        if ((int)m_CurSkill.Type == (int)SkillType.Skill_Range && pHealth.onDodge(AttackLvl))
        {
            // The dodge is recorded with skill id 0, whereas SimpleSkillLogic passes the real
            // skill id.
            pHealth.OnDamage(0, -m_Attacker.transform.forward, 0, 1, 0, 0, nSoundID);
            return false;
        }

        return true;
    }

    //暴击计算
    public virtual bool CheckCritical(GameObject obj)
    {
        float Random;
        float criRange;
        // The integer overload returns 0..9999 (the upper bound is excluded), stored as a float.
        Random = UnityEngine.Random.Range(0, 10000);

        criRange = 0.0f;

        Health objHealth = obj.GetComponent<Health>();
        MonsterAI objMonsterAI = obj.GetComponent<MonsterAI>();
        PlayerController objPlayerController = obj.GetComponent<PlayerController>();

        MonsterAI MonsterAI = null;
        PlayerController playerController = null;

        if (null != m_Attacker)
        {
            MonsterAI = m_Attacker.GetComponent<MonsterAI>();
            playerController = m_Attacker.GetComponent<PlayerController>();
        }

        // A monster attacker uses its HitRate. If the attacker also has a PlayerController, the
        // player's hero hit rate replaces it.
        if (MonsterAI)
        {
            criRange = MonsterAI.HitRate;
        }

        if (playerController)
        {
            criRange = playerController.mRoleData.DataRaw.m_AttrData.GetHeroHitRate();
        }

        // This is the defender's level, taken from Health for monsters or RoleData for players; it
        // stays 0 when the target has neither component.
        int nAttackLevel = 0;
        if (objMonsterAI)
        {
            nAttackLevel = (int)objHealth.MonsterLevel;
        }

        if (objPlayerController)
        {
            nAttackLevel = objPlayerController.mRoleData.DataRaw.Level;
        }

        // Converts the rate into a 0..1 chance as rate / (rate + (c0 + c1*L)*L + c2). Example:
        // rate 500, c0 10, c1 1, c2 200, L 20 gives 500 / (500 + 600 + 200) ≈ 0.38.
        criRange = criRange / (criRange + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 1) * nAttackLevel) * nAttackLevel + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 2));
        criRange = GetFixValueByType(criRange, ValueType.ValueType_CriticalChance);
        //技能修改 增加暴击
        if (playerController)
        {
            // The buff's contribution, computed from the current chance, is added on top of it.
            criRange += playerController.BuffFixHeroAttrData(9, criRange);
        }
        // Scaled to the 0..10000 range of the roll; a roll equal to the threshold still counts as
        // a crit.
        criRange = criRange * 10000;
        if (Random <= criRange)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Raw attack is the player's base attack plus the attribute bonus; for layers 9 and 22 it is
    /// MonsterAI.GetBaseDamage; any other attacker starts at 0. Defence then subtracts a flat
    /// share, a capped level-based ratio scales what remains, the skill percentage and flat bonus
    /// are applied, a ±DamageWave percent jitter follows, and the result is floored at 1.
    /// </summary>
    public virtual void GetDamages(GameObject obj)
    {
        if (null == m_Attacker)
        { return; }

        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            return;
        }

        float fBaseValue = 0.0f;
        int nAttrType = 0;
        nAttrType = (int)skillsconfig.dic[m_CurSkill.SkillID].Attribute;
        bool bMonsterShot = false;

        if (m_pCon)
        {
            fBaseValue = m_pCon.GetBaseAttackValue();
            fBaseValue = fBaseValue + m_pCon.GetAttackExtraPower(nAttrType);
        }
        else //怪物打怪物
        {
            if (m_Attacker.layer == 9 || m_Attacker.layer == 22)
            {
                bMonsterShot = true;
                MonsterAI ai = m_Attacker.GetComponent<MonsterAI>();
                fBaseValue = ai.GetBaseDamage();
            }
        }
        float fDefence = pHealth.GetDefence(nAttrType);

        //计算伤害减免百分比

        float AC = fDefence;
        float factor1 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
        float factor2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
        float factor3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
        // The level in the armour curve is the attacker's MonsterLevel.
        float DamageRatio = AC / (AC + (factor1 + factor2 * m_AttackHealth.MonsterLevel) * m_AttackHealth.MonsterLevel + factor3);
        //伤害减免不能高于上限
        float DamageMax = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
        if (DamageRatio > DamageMax)
            DamageRatio = DamageMax;
        // skillFocusAt is replaced rather than summed, so the last type-0 focus entry wins.
        int skillFocusAt = 0;
        SkillFocusConfig info = null;
        for (int n = 0; n < m_CurSkill.SkillFocus.Length; n++ )
        {
            if(SkillFocusConfig.dic.TryGetValue((int)m_CurSkill.SkillFocus[n], out info))
            {
                if (info.FocusType == 0)
                {
                    skillFocusAt = SkillFocusConfig.dic[(int)m_CurSkill.SkillFocus[n]].AttrAdd[m_SkillLevel[n + 1]];
                }
            }
        }

        //伤害  = 伤害*( 额外附加伤害%+基础伤害% ）+额外附加伤害 - 敌人防御/X

        fBaseValue = fBaseValue * ((float)m_CurSkill.nDamageUpPer + skillFocusAt) * 0.01f + (int)m_CurSkill.nParam5[m_SkillLevel[0]];

        // When a monster hits a master pet, defence is divided by the PetHurt coefficient instead
        // of the general Damage_Reduce one.
        if (pHealth.m_IsMasterPet && bMonsterShot == true)
        {
            fBaseValue = ((fBaseValue - fDefence / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 0)) * (1 - DamageRatio));
        }
        else
        {
            // Example: damage 300, defence 100, coefficient 5, ratio 0.4 gives (300 - 20) * 0.6 =
            // 168.
            fBaseValue = ((fBaseValue - fDefence / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0)) * (1 - DamageRatio));
        }
       
        float fFluctuation = UnityEngine.Random.Range(-(float)m_CurSkill.DamageWave, (float)m_CurSkill.DamageWave);
        // fFluctuation is a percentage. With DamageWave 10, a roll of -4 turns 168 into 168 * 0.96
        // = 161.28.
        fBaseValue += (fBaseValue * fFluctuation * 0.01f);

        

        if (fBaseValue <= 0.0f)
        {
            fBaseValue = 1.0f;
        }

        m_fFirstDamage = fBaseValue;
    }

    //造成伤害
    public virtual void OnDamage(GameObject obj, bool bCri, float fCriValue = 0, bool bSpecail = false, bool resilience = false)
    {
        // Applies m_fFirstDamage from GetDamages to the target. A target without Health, or one
        // that is dead or has no health left, only triggers DestroyEffect.
        if (null == m_Attacker)
        { return; }

        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            // 击空销毁特效
            DestroyEffect();
            return;
        }

        if (pHealth.dead ||  pHealth.health <= 0 )
        {
            // 如果目标已经死掉销毁特效
            DestroyEffect();
            return;
        }
        // The attacker is recorded on the target before the damage is applied.
        pHealth.m_Attacker = m_Attacker;

        int beAttackType = pHealth.GetBeAttackType();
        float fBaseValue = m_fFirstDamage;

        // A damage-type fix adds nFixValue to the damage as a flat amount.
        fBaseValue = GetFixValueByType(fBaseValue, ValueType.ValueType_Damage);

        int nMonsterHitEffectID = (int)m_CurSkill.id_effect_shouji;
        int nMonsterHitSoundID = (int)m_CurSkill.id_audio_shouji;

        // Example: 168 damage with a crit multiple of 1.5 and a player crit-damage stat of 20
        // becomes 168 * 1.5 + 20 = 272.
        if (bCri)
        {
            // Crit damage = damage * crit multiple (plus a fixed fraction if the skill adjusts
            // crits) + the attacking player's UI crit-damage stat; a monster has none.
            fBaseValue = fBaseValue * GetFixValueByType(SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Multiple, 0), ValueType.ValueType_Critical) + (m_pCon ? m_pCon.mRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_CRI_DAMAGE,true) : 0);

            beAttackType = pHealth.GetCriticalBeAttackType();

            PlayerController thisPlayerController = m_Attacker.GetComponent<PlayerController>();
            if (thisPlayerController != null)
            {
                // A player's crit replaces the hit effect with the entry for the skill's Type in
                // PlayerCriHitEffect.
                nMonsterHitEffectID = thisPlayerController.PlayerCriHitEffect[(int)m_CurSkill.Type];
            }
        }
        // A special hit forces beAttack type 6, whether or not it was a crit.
        if (bSpecail)
            beAttackType = 6;

        // Damage is truncated to int. The direction points from the target toward the attacker.
        pHealth.OnDamage((int)fBaseValue, m_Attacker.transform.position - obj.transform.position, nMonsterHitEffectID, beAttackType, 0, (int)m_CurSkill.SkillID, nMonsterHitSoundID, resilience);

    }

    /// <summary>
    /// Healing hooks; both are empty here and overridden by SkillLogic_Recover.
    /// </summary>
    public virtual void GetRecoverVal(GameObject obj){}

    public virtual void OnRecover(GameObject obj, bool bCri, float fCriValue = 0, bool bSpecail = false){}

    //置敌方BUFF
    public virtual bool AddUnFriendBuff(GameObject obj)
    {
        if(null == obj)
            return false;
        BuffManager pBuffManager = obj.GetComponent<BuffManager>();
        if (null == pBuffManager)
        { return false; }

        // A single roll is shared by all focus checks. A roll of 30 passes an AttrAdd of 30 but
        // fails one of 29.
        int nRand = UnityEngine.Random.Range(0, 100);
        if (m_CurSkill.nUFBuff0.Length > 1)
        {
            if ((int)m_CurSkill.nUFBuff0[m_SkillLevel[0]] > 0)
            {
                pBuffManager.AddBuff((int)m_CurSkill.nUFBuff0[m_SkillLevel[0]], m_Attacker, (int)m_CurSkill.SkillID);
            }
        }
        else if (m_CurSkill.nUFBuff0.Length == 1)
        {
            pBuffManager.AddBuff((int)m_CurSkill.nUFBuff0[0], m_Attacker, (int)m_CurSkill.SkillID);
        }
        if (m_CurSkill.nUFBuff1.Length > 1)
        {
            if ((int)m_CurSkill.nUFBuff1[m_SkillLevel[0]] > 0)
            {
                pBuffManager.AddBuff((int)m_CurSkill.nUFBuff1[m_SkillLevel[0]], m_Attacker, (int)m_CurSkill.SkillID);
            }
        }
        else if ((int)m_CurSkill.nUFBuff1.Length== 1)
        {
            pBuffManager.AddBuff((int)m_CurSkill.nUFBuff1[0], m_Attacker, (int)m_CurSkill.SkillID);
        }

        for (int i = 0; i < m_CurSkill.SkillFocus.Length; i++)
        {
            SkillFocusConfig info = null;
            if (SkillFocusConfig.dic.TryGetValue((int)m_CurSkill.SkillFocus[i], out info))
            {
                if (info.FocusType == 2)
                {
                    if (nRand <= info.AttrAdd[m_SkillLevel[i + 1]])
                    {
                        if(info.UnfriendBuffID.Length > m_SkillLevel[i + 1])
                        {
                            pBuffManager.AddBuff(info.UnfriendBuffID[m_SkillLevel[i + 1]], m_Attacker, (int)m_CurSkill.SkillID);
                        }

                    }
                }
                if (info.FocusType == 1)
                {
                    if (nRand <= info.AttrAdd[m_SkillLevel[i + 1]] && info.UnfriendBuffID[0] != -1)
                    {
                       // Stacks the same buff once per focus level, so level 3 adds it three times
                       // and level 0 adds none.
                       for(int j = 0;j < m_SkillLevel[i+1];j++)
                       {
                          pBuffManager.AddBuff(info.UnfriendBuffID[0], m_Attacker, (int)m_CurSkill.SkillID);
                       }
                    }
                }
            }
        }

        return true;
    }

    //置友方BUFF
    public virtual bool AddFriendBuff(GameObject obj)
    {
        if(null == obj)
            return false;
        BuffManager pBuffManager = obj.GetComponent<BuffManager>();
        if (null == pBuffManager)
        { return false; }

        // Example: at level 2, a three-entry column uses entry 2, while a one-entry column reaches
        // entry 0 only through the else branch.
        if (m_CurSkill.nFBuff0.Length > m_SkillLevel[0])
        {
            if ((int)m_CurSkill.nFBuff0[m_SkillLevel[0]] > 0)
            {
                pBuffManager.AddBuff((int)m_CurSkill.nFBuff0[m_SkillLevel[0]], m_Attacker, (int)m_CurSkill.SkillID);
            }
        }
        else if (m_CurSkill.nFBuff0.Length == 1)
        {
            pBuffManager.AddBuff((int)m_CurSkill.nFBuff0[0], m_Attacker, (int)m_CurSkill.SkillID);
        }
        if (m_CurSkill.nFBuff1.Length > m_SkillLevel[0])
        {
            if ((int)m_CurSkill.nFBuff1[m_SkillLevel[0]] > 0)
            {
                pBuffManager.AddBuff((int)m_CurSkill.nFBuff1[m_SkillLevel[0]], m_Attacker, (int)m_CurSkill.SkillID);
            }
        }
        else if (m_CurSkill.nFBuff1.Length == 1)
        {
            pBuffManager.AddBuff((int)m_CurSkill.nFBuff1[0], m_Attacker, (int)m_CurSkill.SkillID);
        }

        for (int i = 0; i < m_CurSkill.SkillFocus.Length; i++)
        {
            SkillFocusConfig info = null;
            int nRand = UnityEngine.Random.Range(0, 100);
            if (SkillFocusConfig.dic.TryGetValue((int)m_CurSkill.SkillFocus[i], out info))
            {
                if (info.FocusType == 2)
                {
                    if (nRand <= info.AttrAdd[m_SkillLevel[i + 1]] && info.FriendBuffID.Length > m_SkillLevel[i+1])
                    {
                        pBuffManager.AddBuff(info.FriendBuffID[m_SkillLevel[i + 1]], m_Attacker, (int)m_CurSkill.SkillID);
                    }
                }
                if (info.FocusType == 1)
                {
                    if (nRand <= info.AttrAdd[m_SkillLevel[i + 1]] && info.FriendBuffID.Length > m_SkillLevel[i + 1])
                    {
                        for (int j = 0; j < m_SkillLevel[i + 1]; j++)
                        {
                            pBuffManager.AddBuff(info.FriendBuffID[0], m_Attacker, (int)m_CurSkill.SkillID);
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Empty here; SimpleSkillLogic spawns an on-destroy effect.
    /// </summary>
    public virtual void DestroyEffect()
    { }

    /// <summary>
    /// Changes baseValue only when the skill's nFixType equals the requested type. Damage gets
    /// nFixValue added as it is; every other type gets nFixValue / 100, so 15 adds 0.15 to a crit
    /// chance. A null skill leaves the value unchanged.
    /// </summary>
    public float GetFixValueByType(float baseValue, ValueType type)
    {
        if (m_CurSkill == null)
        {
            return baseValue;
        }

        if ((int)m_CurSkill.nFixType == (int)type)
        {
            switch (type)
            {
                //伤害
                case ValueType.ValueType_Damage:
                    baseValue += (float)m_CurSkill.nFixValue; // 修正值
                    break;

                //暴击率
                //暴击伤害
                case ValueType.ValueType_CriticalChance:
                case ValueType.ValueType_Critical:
                default:
                    baseValue += (float)m_CurSkill.nFixValue * (float)0.01;
                    break;
            }
        }
        return baseValue;
    }

	//决定子弹是否消失
	public virtual bool DestroyDetect()
	{
		// By default the bullet is destroyed after any hit.
		return true;
	}

    public virtual void AdjustFinalDamage(float per,float damage)
    {
        if (per <= 0)
        {
            return;
        }
    }

    public virtual void OtherDamage(GameObject obj, bool bCri) { }

    public virtual void Split(GameObject obj) { }

    /// <summary>
    /// A negative nDamageUpPer marks a skill that deals no damage, and a null skill deals none
    /// either. CanDoRecover applies the same test without the null check.
    /// </summary>
    public bool CanDoDamage()
    {
        if (null == m_CurSkill)
        { return false; }

        if (m_CurSkill.nDamageUpPer < 0.0f)
        { return false; }

        return true;
    }
    public bool CanDoRecover()
    {
        if (m_CurSkill.nDamageUpPer < 0.0f)
        { return false; }

        return true;
    }

    /// <summary>
    /// Called when the bullet object is destroyed; SkillLogic_BulletTrap places its traps here.
    /// </summary>
    public virtual void OnBulletDestroyed(Transform destroyed) { }

    public virtual void DoSummon() { }
}
