/*
 * Answers whether an action is allowed by testing bits of nParam0: bit 0 blocks moving, bit 1
 * blocks skills and bit 2 blocks items.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffLogic_Limit : BuffLogic
{
    public BuffLogic_Limit()
    {
        nLogicID = 2;
    }
    public override bool CanDoAction(LogicData logicData, BUFF_LIMIT limitType)
    {
        if (logicData.m_buffData == null)
            return false;
        if (limitType == BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE)
        {
            // Example: nParam0 5 (binary 101) blocks moving and items but allows skills.
            return ((logicData.m_buffData.nParam0 & (1 << 0)) == 0);
        }
        else if (limitType == BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL)
        {
            return ((logicData.m_buffData.nParam0 & (1 << 1)) == 0);
        }
        else if (limitType == BUFF_LIMIT.BUFF_LIMIT_CANT_USEITEM)
        {
            return ((logicData.m_buffData.nParam0 & (1 << 2)) == 0);
        }
        // Any other limit type is reported as not allowed.
        return false;
    }
}
