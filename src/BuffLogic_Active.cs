/*
 * Runs a periodic buff effect chosen by nParam0. A value of 1 restores MP and 2 restores HP for a
 * PlayerController, each as nParam1 percent of a maximum plus a flat nParam2. A value of 3 runs
 * the buff's skill logic as damage on the buff owner. ActiveOnce runs the same logic a single
 * time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//持续回复类
public class BuffLogic_Active : BuffLogic
{
    public BuffLogic_Active()
    {
        nLogicID = 3;
    }

    public override void ActiveOnce(ref LogicData logicData, PlayerController pCon = null)
    {
        ActiveLogic(ref logicData, pCon);
    }

    public override void ActiveLogic(ref LogicData logicData, PlayerController pCon = null)
    {
        if (logicData.m_buffData == null)
            return;

        if (logicData.m_buffData.nParam0 == 1)      // 回魔 
        {
            if (pCon)
            {
                int curmp = pCon.mRoleData.DataRaw.MP;
                int maxmp = pCon.mRoleData.DataRaw.m_AttrData.GetHeroMaxSp();

                // Example: max 200, current 190, nParam1 10 and nParam2 5 give 20 + 5 = 25;
                // current becomes 215, so 15 is trimmed and only 10 is applied.
                int fAddmp = (int)((logicData.m_buffData.nParam1 * 0.01f) * maxmp) + logicData.m_buffData.nParam2;
                curmp += fAddmp;
                if (curmp > maxmp)
                {
                    fAddmp -= curmp - maxmp;
                }

                // The amount goes through OnDamage with the MP hit type, and only when the owner's
                // health belongs to a player.
                if (logicData.m_MyHealth.m_IsPlayer)
                {
                    logicData.m_MyHealth.OnDamage(fAddmp, -logicData.m_Myself.transform.forward, logicData.m_buffData.id_Eft_St, (int)MultiSkillHit.SKILL_HIT_MP);
                }
            }
        }
        else if (logicData.m_buffData.nParam0 == 2) // 回血
        {
            if (pCon)
            {
                int curhp = pCon.mRoleData.DataRaw.HP;
                int maxhp = pCon.mRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_LIFE);

                int fAddhp = (int)((logicData.m_buffData.nParam1 * 0.01f) * maxhp) + logicData.m_buffData.nParam2;
                curhp += fAddhp;
                // HP is capped by this second UI_LIFE reading, not by the maxhp used for the
                // percentage.
                int lastvalue = pCon.mRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_LIFE, true);
                if (curhp > lastvalue)
                {
                    fAddhp -= curhp - lastvalue;
                }

                if (logicData.m_MyHealth.m_IsPlayer)
                {
                    logicData.m_MyHealth.OnDamage(fAddhp, -logicData.m_Myself.transform.forward, logicData.m_buffData.id_Eft_St, (int)MultiSkillHit.SKILL_HIT_BUFF);
                }
            }
        }
        else if (logicData.m_buffData.nParam0 == 3) 
        {
            OnDamage(logicData);
        }
    }

    //火焰伤害
    public void OnDamage(LogicData logicData)
    {
        if (logicData.m_SkillLogic != null && logicData.m_Myself != null)
        {
            // Re-initialises the shared skill logic from the original attacker, then computes
            // damages, rolls a crit and applies the hit to the owner.
            logicData.m_SkillLogic.Init(null, null, logicData.m_Attacker, logicData.m_skillData);
            logicData.m_SkillLogic.GetDamages(logicData.m_Myself);
            bool bCritical = logicData.m_SkillLogic.CheckCritical(logicData.m_Myself);
            logicData.m_SkillLogic.OnDamage(logicData.m_Myself, bCritical, 0.0f, false, false);
        }
    }
}
