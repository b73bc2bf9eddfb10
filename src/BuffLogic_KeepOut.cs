/*
 * Blocks a set number of skill hits. SetCanKeepOutCount loads nParam0 as the count, each
 * skill-damage FixValue spends one and returns -fBase to cancel the hit, and BuffUseTimes reports
 * how many are left.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffLogic_KeepOut : BuffLogic
{
    public BuffLogic_KeepOut()
    {
        nLogicID = 6;
    }

    public override int BuffUseTimes(LogicData logicData)
    {
        return logicData.m_keepOutCount;
    }

    public override void SetCanKeepOutCount(ref LogicData logicData)
    {
        if(logicData.m_buffData == null)
        {
            logicData.m_keepOutCount = 0;
            return;
        }
        logicData.m_keepOutCount = logicData.m_buffData.nParam0;
    }

    public override float FixValue(ref LogicData logicData, int nType, float fBase, int ncount = 0, int nSKillid = -1)
    {
        if (logicData.m_buffData == null)
            return 0.0f;
        // Once the count reaches zero, hits pass through with no change.
        if (nType == (int)BUFF_FIXVALUE_TYPE.FIX_SKILLDAMAGE && logicData.m_keepOutCount > 0)
        {
            logicData.m_keepOutCount--;
            return -fBase;
        }
        return 0.0f;
    }
}
