/*
 * Healing skill. Enemies go through the normal damage path, while each entry in the friend list
 * receives a heal computed by GetRecoverVal and applied by OnRecover, followed by friendly buffs.
 * The heal travels through m_fFirstDamage in the same way damage does, and it is applied as a
 * Health.OnDamage call that carries the health beAttack type. With no friend list, the attacker
 * gets nothing, because this override has no self-buff fallback.
 */
using System.Security.Cryptography;


using UnityEngine;

public class SkillLogic_Recover : SkillLogic
{
    public SkillLogic_Recover()
    {
        LogicID = 8;
    }

    public override bool CastSkill(bool active = true)
    {
        bool bHitted = false;
        bool bDestory = false;


        if (null != m_Enemys)
        {
            foreach (GameObject obj in m_Enemys)
            {
                bHitted = CheckHitted(obj, out bDestory);

                if (bHitted)
                {
                    if (CanDoDamage())
                    {
                        // 暴击
                        bool bCri = CheckCritical(obj);

                        // 计算伤害 
                        GetDamages(obj);

                        //造成伤害
                        OnDamage(obj, bCri);

                        OtherDamage(obj, bCri);
                    }

                    bDestory = DestroyDetect();

                    bHitted = true;

                    AddUnFriendBuff(obj);
                }
            }
        }

        if (null != m_Friends)
        {
            foreach (GameObject obj in m_Friends)
            {
                if (CanDoRecover())
                {
                    GetRecoverVal(obj);

                    //造成回复
                    OnRecover(obj,false);
                }

                // Every friend overwrites bDestory, so when friends exist the return value
                // reflects the last one.
                bDestory = DestroyDetect();
                bHitted = true;
                AddFriendBuff(obj);
            }
        }
        return bDestory;
    }

    /// <summary>
    /// The heal is the player's UI heal-level stat plus nDamageUpPer, so 50 + 30 gives 80; an
    /// attacker that is not a player heals 0.
    /// </summary>
    public override void GetRecoverVal(GameObject obj)
    {
        if (null == m_Attacker)
        { return; }

        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            return;
        }

        float fBaseValue = 0.0f;

        if (m_pCon)
        {
            fBaseValue = m_pCon.mRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_Heal_Lv, true) + (float)m_CurSkill.nDamageUpPer;
        }
        m_fFirstDamage = fBaseValue;

    }

    public override void OnRecover(GameObject obj, bool bCri, float fCriValue = 0, bool bSpecail = false)
    {
        Health pHealth = obj.GetComponent<Health>();
        if (null == pHealth)
        {
            // 击空销毁特效
            DestroyEffect();
            return;
        }

        int beAttackType = (int)BEATTACK.BEATTACK_HEALTH; //HP增加

        float fBaseValue = m_fFirstDamage;


        int nMonsterHitEffectID = (int)m_CurSkill.id_effect_shouji;
        int nMonsterHitSoundID = (int)m_CurSkill.id_audio_shouji;


        // The amount is truncated to int, and the effect direction points away from the attacker's
        // facing.
        pHealth.OnDamage((int)fBaseValue, -m_Attacker.transform.forward, nMonsterHitEffectID, beAttackType, 0, (int)m_CurSkill.SkillID, nMonsterHitSoundID);
    }
}
