/*
 * Splash damage: after the normal hit on the primary target, the same percentage of that hit's
 * damage is dealt to each other target that FindLogicManager's logic 2 finds around it. The splash
 * runs only if there is an attacker, the primary target has a living Health component and a
 * current skill is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkillLogic_Sputtering : SkillLogic
{
    public SkillLogic_Sputtering()
    { 
        LogicID = Skill_LogicID.LogicID_Sputtering;//3;
    }

    public override void OnDamage(GameObject obj, bool bCri, float fCriValue = 0, bool bSpecail = false, bool resilience = false)
    {
        // The base hit runs first with the special and resilience flags forced to false, whatever
        // the caller passed.
        base.OnDamage(obj, bCri, fCriValue, false, false);
        if (m_Attacker == null)
        {
            return;
        }

        Health tmpHealth = obj.GetComponent<Health>();
        if ( tmpHealth == null )
        {
            DestroyEffect();
            return;
        }

        // A target that is already dead, or was killed by the base hit, gets no splash, and the
        // effect is removed.
        if (tmpHealth.dead || tmpHealth.health <= 0)
        {
            UTools.__LogInfo("++++++++++++++++ targetdie  " + DateTime.Now.ToString());
            DestroyEffect();
            return;
        }
        if (m_CurSkill == null)
        {
            return;
        }
        TargetsFindLogic tmpLogic = FindLogicManager.Instance().GetLogicByID(2);
        if (tmpLogic == null)
        {
            return;
        }

        int tmpflag = 512;
        tmpLogic.Init(tmpflag);
        List<GameObject> players = tmpLogic.Find(obj, 2, (int)m_CurSkill.nParam0);
        // nParam1[0] is a percentage of m_fFirstDamage. For example, 30 with a first hit of 200
        // gives 60, then truncated to an int when applied.
        float dam = (int)m_CurSkill.nParam1[0] * 0.01f * m_fFirstDamage; ;
        foreach (GameObject element in players)
        {
            // The primary target is skipped because it already took the base hit.
            if (element.Equals(obj))
            {
                continue;
            }
            Health ele = element.GetComponent<Health>();
            if (ele == null)
            {
                continue;
            }
            // Set before OnDamage so that the splash damage is credited to the caster.
            ele.m_Attacker = m_Attacker;
            ele.OnDamage((int)dam, -m_Attacker.transform.forward,-1, ele.GetBeAttackType());
        }
    }
}
