/*
 * Returns an adjustment for a value whose type matches nParam0: nParam1 percent per count plus a
 * flat nParam2. nParam3 decides whether fBase is part of the result.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffLogic_FixValue : BuffLogic
{
    public BuffLogic_FixValue()
    {
        nLogicID = 1;
    }
    public override float FixValue(ref LogicData logicData, int nType, float fBase, int ncount = 1, int nSKillid = -1)
    {
        if (logicData.m_buffData == null)
            return 0.0f;
        if (logicData.m_buffData.nParam0 == nType)
        {
            //nparam3代表技能类型
            int nskillType = logicData.m_buffData.nParam3;
            if (nskillType > 0)
            {
                // A positive nParam3 is a skill-type mask that yields a value only when it holds
                // at least one of these five types.
                if ((nskillType & (int)eSkillType.active_melee) > 0 ||
                    (nskillType & (int)eSkillType.active_ranged) > 0 ||
                    (nskillType & (int)eSkillType.active_blue) > 0 ||
                    (nskillType & (int)eSkillType.active_defence) > 0 ||
                    (nskillType & (int)eSkillType.target_point) > 0)
                {
                    // Example: fBase 200, nParam1 10, ncount 2 and nParam2 5 give 200 * 0.1 * 2 +
                    // 5 = 45.
                    return fBase * logicData.m_buffData.nParam1 * 0.01f * (float)ncount + logicData.m_buffData.nParam2;
                }
                else
                    return 0.0f;
            }
            else if (nskillType < 0)
            {
                // A negative nParam3 ignores fBase entirely.
                return logicData.m_buffData.nParam1 * 0.01f * (float)ncount + (float)logicData.m_buffData.nParam2;
            }

            return fBase * logicData.m_buffData.nParam1 * 0.01f * ncount + (float)logicData.m_buffData.nParam2;
        }
        return 0.0f;
    }

    public override void BeforeDisappear(LogicData logicData)
    {
    }
}
