/*
 * Single-target skill behaviour that SkillLogic.CastSkill drives through overridden hooks.
 * CheckHitted decides whether each enemy is struck. GetDamages computes the pre-crit damage into
 * m_fFirstDamage. DestroyDetect tells the caller whether the projectile goes away. When a target
 * has no Health component, DestroyEffect asks ResourceManager to load the effect named by
 * nParam1[0] and spawns it from the pool at m_myself once it is loaded. Init must have run first,
 * because every hook reads m_Attacker, m_CurSkill and m_SkillLevel, which Init sets.
 */
using System;
using System.Security.Cryptography;


using UnityEngine;

public class SimpleSkillLogic : SkillLogic
{
    public SimpleSkillLogic()
    {
        // Subclass constructors run after this one and overwrite the id with their own.
        LogicID = 1;
    }

    /// <summary>
    /// A null target or a null attacker reports a miss with bDistroy false. A target without Health
    /// also destroys the hit effect. Range skills can be dodged, and a successful onDodge records a
    /// zero-damage hit that carries this skill's id.
    /// </summary>
    public override bool CheckHitted(GameObject obj, out bool bDistroy)
    {
        bDistroy = false;

        if (obj == null) return false;

        if (null == m_Attacker) return false;

        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            // The caller is told to destroy the projectile, since it struck something that has no
            // Health.
            bDistroy = true;

            // 击空销毁特效
            DestroyEffect();

            return false;
        }

        int nEffectID = (int)m_CurSkill.id_effect_shouji;
        int nSoundID = (int)m_CurSkill.id_audio_shouji;

        //闪避逻辑
        int AttackLvl = 0;

        // A monster attacker's level comes from Health.MonsterLevel and a player's from
        // RoleData.DataRaw.Level; the level feeds the target's dodge roll.
        MonsterAI pMonster = m_Attacker.gameObject.GetComponent<MonsterAI>();

        if (pMonster)
        {
            Health pAttackHealth = m_Attacker.gameObject.GetComponent<Health>();

            AttackLvl = pAttackHealth.MonsterLevel;
        }
        else
        {
            RoleData pAttackHealth = m_Attacker.gameObject.GetComponent<RoleData>();

            AttackLvl = pAttackHealth.DataRaw.Level;
        }


        if (m_CurSkill.Type==(int)SkillType.Skill_Range && pHealth.onDodge(AttackLvl))
        {
            // Returning false here skips damage and hostile buffs for this target in CastSkill.
            pHealth.OnDamage(0, -m_Attacker.transform.forward, 0, 1, 0, (int)m_CurSkill.SkillID, nSoundID);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Callback for the resource request made in DestroyEffect. The loaded prefab is pooled at the
    /// bullet transform with identity rotation, but only if Init supplied m_myself.
    /// </summary>
    void OnDestroyEffectLoaded(UnityEngine.Object go, object arg)
    {
        if (null != m_myself)
        {
            ObjectPool.poolHandle.CreateObject((GameObject)go, m_myself.position, Quaternion.identity);
        }
    }

    public override void DestroyEffect()
    {
        SkillPrefabConfig prefabInfo;
        // nParam1[0] keys the prefab entry; when there is no entry, nothing is requested.
        if (SkillPrefabConfig.dic.TryGetValue((int)m_CurSkill.nParam1[0], out prefabInfo))
        {
            ResourceManager.MyResMgr.AddRequest(prefabInfo.m_Name, "Effect", new ResourceManager.RequestDelegate(OnDestroyEffectLoaded), null, false, true);
        }

    }

    public override bool DestroyDetect()
    {
        // nParam0 of 0 destroys the projectile after a hit; any other value returns false, so
        // CastSkill reports the bullet as kept.
        if ((int)m_CurSkill.nParam0 == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Same formula as SkillLogic.GetDamages, except that monster-vs-monster shots count only on
    /// layer 9. There the attribute type switches to the MonsterAI's m_AttackType, and the armour
    /// curve reads ATKHealth.
    /// </summary>
    public override void GetDamages(GameObject obj)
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
            if (9 == m_Attacker.layer)
            {
                MonsterAI ai = m_Attacker.GetComponent<MonsterAI>();
                if (null != ai)
                {
                    bMonsterShot = true;
                    fBaseValue = ai.GetBaseDamage();
                    nAttrType = ai.m_AttackType;
                }
            }
        }

        float fDefence = pHealth.GetDefence(nAttrType);

       
        //计算伤害减免百分比

        float AC = fDefence;

        float factor1  = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
        float factor2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
        float factor3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
        // Example: AC 100, factors 1, 0.1 and 50, level 10 gives 100 / (100 + (1 + 0.1*10)*10 +
        // 50) = 100/170 ≈ 0.59 before the cap.
        float DamageRatio = AC / (AC + (factor1 + factor2 * ATKHealth.MonsterLevel) * ATKHealth.MonsterLevel + factor3);

        //伤害减免不能高于上限
        float DamageMax = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
        if(DamageRatio > DamageMax)
            DamageRatio = DamageMax;

        int skillFocusAt = 0;
        SkillFocusConfig info = null;
        // The last type-0 focus entry wins. Its bonus is indexed by the level in slot n+1, because
        // slot 0 holds the skill's own level.
        for (int n = 0; n < m_CurSkill.SkillFocus.Length; n++)
        {
            if (SkillFocusConfig.dic.TryGetValue((int)m_CurSkill.SkillFocus[n], out info))
            {
                if (info.FocusType == 0)
                {
                    skillFocusAt = SkillFocusConfig.dic[(int)m_CurSkill.SkillFocus[n]].AttrAdd[m_SkillLevel[n + 1]];
                }
            }
        }
        // Example: base 200, nDamageUpPer 120, focus bonus 30 gives 200 * 150 * 0.01 = 300, plus
        // the nParam5 entry for the skill level.
        fBaseValue = fBaseValue * ((float)m_CurSkill.nDamageUpPer + skillFocusAt) * 0.01f + (int)m_CurSkill.nParam5[m_SkillLevel[0]];

        if (pHealth.m_IsMasterPet && bMonsterShot == true)
        {
            fBaseValue = ((fBaseValue - fDefence / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetHurt_Percent, 0)) * (1 - DamageRatio));
        }
        else
        {
            fBaseValue = ((fBaseValue - fDefence / SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0)) * (1 - DamageRatio));
        }
        //具体伤害= 伤害 + 伤害*Rand（-m_CurSkill.DamageWave，m_CurSkill.DamageWave）*0.01
        float fFluctuation = UnityEngine.Random.Range(-(float)m_CurSkill.DamageWave, (float)m_CurSkill.DamageWave);
        fBaseValue += (fBaseValue * fFluctuation * 0.01f);

        
        // A hit never deals less than 1, even when defence outweighs the attack.
        if (fBaseValue <= 0.0f)
        {
            fBaseValue = 1.0f;
        }

        // OnDamage consumes this value right after, in CastSkill's order.
        m_fFirstDamage = fBaseValue;
    }
}
