/*
 * Chance of a bonus hit: nParam0 is the percent chance, and nParam1[0] scales the stored first-hit
 * damage before the hit is reapplied with the special flag set.
 */
using UnityEngine;

public class SkillLogic_TwoDamage : SkillLogic
{
    public SkillLogic_TwoDamage()
    {
        LogicID = Skill_LogicID.LogicID_TwoDamage;//5;
    }

    public override void OtherDamage(GameObject obj, bool bCri)
    {
        float rate = (int)m_CurSkill.nParam0;
        float value = Random.Range(0f, 100f);
        if (value <= rate)
        {
            UTools.__LogInfo(" OtherDamage .. " + bCri);
            // This overwrites m_fFirstDamage, so later reads see the scaled value. For example,
            // 200 at 50 becomes 100.
            m_fFirstDamage = m_fFirstDamage * (int)m_CurSkill.nParam1[0] * 0.01f;
            OnDamage(obj, bCri, 0, true);
        }
    }
}
