/*
 * Caps how much skill damage the owner takes. SetDamageLimit sets a budget of nParam0 percent of
 * max life, FixValue spends that budget by cancelling incoming damage, and DamageLimit reports
 * when it is used up. Before the buff goes, BeforeDisappear finds objects on layer 512 within
 * nParam1 and hits every one except the owner with the skill whose id is nParam2, also applying
 * that skill's buffs.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
//限定伤害的buff

public class BuffLogic_FixLimit : BuffLogic
{
    private skillsconfig m_otherSkill = null;
    public BuffLogic_FixLimit()
    {
        nLogicID = 7;
    }

    public override bool DamageLimit(LogicData logicData)
    {
        if (logicData.m_buffData != null && logicData.m_buffData.nParam0 > 0)
            return logicData.m_DamageLimit <= 0;

        return false;
    }

    public override void SetDamageLimit(ref LogicData logicData, float fDa)
    {
        if (logicData.m_MyHealth != null && logicData.m_buffData != null)
        {
            if (logicData.m_MyHealth.m_PController != null)
            {
                // Example: 1000 life and nParam0 30 give a budget of 300; a player controller
                // reads life from its UI attribute, and other owners use MaxHP.
                logicData.m_DamageLimit = (float)(logicData.m_MyHealth.m_PController.mRoleData.DataRaw.m_AttrData.GetUIAttr(AttrForUI.UI_LIFE)) * (float)(logicData.m_buffData.nParam0) * 0.01f;
            }
            else
            {
                logicData.m_DamageLimit = (float)logicData.m_MyHealth.MaxHP * (float)(logicData.m_buffData.nParam0) * 0.01f;
            }
        }

        if (logicData.m_findLogic != null)
        {
            logicData.m_findLogic.Init(512);
        }
    }

    public override float FixValue(ref LogicData logicData, int nType, float fBase, int ncount= 0, int nSKillid = -1)
    {
        if (nType == (int)BUFF_FIXVALUE_TYPE.FIX_SKILLDAMAGE)
        {
            // Example: a budget of 100 and fBase 150 leave -50, so the return is 50 - 150 = -100
            // and only the 50 beyond the budget gets through; while the budget stays positive the
            // whole hit is cancelled.
            logicData.m_DamageLimit -= fBase;
            if (logicData.m_DamageLimit > 0.0f)
                return -fBase;
            else
                return -(logicData.m_DamageLimit) - fBase;
        }
        return 0.0f;
    }
    public override void BeforeDisappear(LogicData logicData)
    {
        if (logicData.m_findLogic != null && logicData.m_buffData != null)
        {
            logicData.m_findLogic.SetFindLayer(512);
            List<GameObject> targets = logicData.m_findLogic.Find(logicData.m_Myself, 0, logicData.m_buffData.nParam1, 0.0f);
            if (targets == null)
                return;
            foreach (GameObject obj in targets)
            {
                if (obj == logicData.m_Myself)
                    continue;
                //给范围内的怪兽施加伤害
                OnDamage(logicData, obj);
            }
        }
    }

    private void OnDamage(LogicData logicData, GameObject obj)
    {
        if (logicData.m_buffData == null)
            return;

        // The skill found here is kept in a field, so it stays set between calls.
        skillsconfig.dic.TryGetValue(logicData.m_buffData.nParam2, out m_otherSkill);
        if (m_otherSkill == null)
            return;
        SkillLogic sl = skillLogicManager.Instance().GetLogicByID(m_otherSkill.LogicID);
        if (sl == null)
            return;

        sl.Init(null, null, logicData.m_Myself, m_otherSkill);
        sl.GetDamages(obj);
        bool bCritical = sl.CheckCritical(obj);
        sl.OnDamage(obj, bCritical, 0.0f, false, false);
        sl.AddUnFriendBuff(obj);
        sl.AddFriendBuff(logicData.m_Myself);
    }
}
