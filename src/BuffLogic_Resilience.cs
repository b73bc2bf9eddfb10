/*
 * Rebounds damage: it re-initialises the buff's skill logic from the attacker and computes damage
 * on the given object. It then adjusts the final amount by nParam1 and nParam2, applies the hit
 * and adds the skill's hostile and friendly buffs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//回弹类
public class BuffLogic_Resilience : BuffLogic
{
    public BuffLogic_Resilience()
    {
        nLogicID = 4;
    }
    public override float BuffResilience(LogicData logicData, GameObject obj)
    {
        if (logicData.m_SkillLogic == null || obj == null || logicData.m_buffData == null)
            return 0.0f;

        logicData.m_SkillLogic.Init(null, null, logicData.m_Attacker, logicData.m_skillData);
        logicData.m_SkillLogic.GetDamages(obj);
        logicData.m_SkillLogic.AdjustFinalDamage(logicData.m_buffData.nParam1, logicData.m_buffData.nParam2);
        logicData.m_SkillLogic.OnDamage(obj, false, 0.0f, false, true);
        logicData.m_SkillLogic.AddUnFriendBuff(obj);
        logicData.m_SkillLogic.AddFriendBuff(logicData.m_Myself);
        return 0.0f;
    }
}
