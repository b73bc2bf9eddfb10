/*
 * Decides whether a new buff may land. It looks up the incoming buff id and refuses the buff when
 * its nBuffType equals any positive value among the immunity buff's nParam0 to nParam10.
 */
using UnityEngine;

public class BuffLogic_immunity : BuffLogic
{
    public BuffLogic_immunity()
    {
        nLogicID = 9;
    }

    public override bool buffimmunology(int nbuffid, LogicData data)
    {
        //先找是不是要免疫的buff
        buffconfig buffdata;
        // Ids missing from the config are accepted.
        if (buffconfig.dic.TryGetValue(nbuffid, out buffdata))
        {
            buffconfig immubuff = data.m_buffData;

            // Zero or negative params are skipped, so unused slots never block; for example,
            // nParam2 4 refuses every buff whose type is 4, and the first match returns at once.
            if (immubuff.nParam0 > 0 && immubuff.nParam0 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam1 > 0 && immubuff.nParam1 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam2 > 0 && immubuff.nParam2 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam3 > 0 && immubuff.nParam3 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam4 > 0 && immubuff.nParam4 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam5 > 0 && immubuff.nParam5 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam6 > 0 && immubuff.nParam6 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam7 > 0 && immubuff.nParam7 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam8 > 0 && immubuff.nParam8 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam9 > 0 && immubuff.nParam9 == buffdata.nBuffType)
                return false;
            if (immubuff.nParam10 > 0 && immubuff.nParam10 == buffdata.nBuffType)
                return false;
        }

        // True means the buff is allowed.
        return true;
    }
}
