/*
 * Stacks bonus damage for up to three skill ids held in nParam0 to nParam2. Check says whether
 * another stack may be added for a skill, and FixValue adds nParam3 percent of the base damage for
 * each stack.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffLogic_OverLay : BuffLogic
{
    public BuffLogic_OverLay()
    {
        nLogicID = 5;
    }
    public override bool Check(LogicData logicData, int skillid, int ncount)
    {
        if (logicData.m_buffData == null)
            return false;
        // Stacking stops once ncount reaches nMaxCount.
        if (ncount >= logicData.m_buffData.nMaxCount)
        {
            return false;
        }
        if (logicData.m_buffData.nParam0 == skillid ||
            logicData.m_buffData.nParam1 == skillid ||
            logicData.m_buffData.nParam2 == skillid)
        {
            return true;
        }
        return false;
    }

    public override float FixValue(ref LogicData logicData, int nType, float fBase, int ncount = 0, int nSKillid = -1)
    {
        if (logicData.m_buffData == null)
            return 0.0f;
        if (logicData.m_buffData.nParam0 == nSKillid ||
           logicData.m_buffData.nParam1 == nSKillid ||
           logicData.m_buffData.nParam2 == nSKillid)
        {
            if (nType == (int)BUFF_FIXVALUE_TYPE.FIX_SKILLDAMAGE)
            {
                UTools.__LogInfo(" == " + fBase + " - " + ncount + " == " + (logicData.m_buffData.nParam3 * fBase * ncount * 0.01f + fBase));
                // Example: nParam3 20, fBase 100 and 3 stacks return 60 extra; the log line shows
                // that total with the base added.
                return (logicData.m_buffData.nParam3 * fBase * ncount * 0.01f);
            }
        }
        return 0.0f;
    }
}
