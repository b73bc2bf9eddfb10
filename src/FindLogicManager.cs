using System.Collections.Generic;

/// <summary>
/// Hands out the target find logic for a range type (skillsconfig.RangeType, TrapInfo, buffs): 0
/// the given target, 1 a sector, 2 a circle. The logics are shared; each caller sets the mask
/// with Init or SetFindLayer before its Find. An unknown id gives null.
/// </summary>
public class FindLogicManager
{
    private static FindLogicManager mInstance;

    private Dictionary<int, TargetsFindLogic> m_Logics = new Dictionary<int, TargetsFindLogic>();

    public static FindLogicManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new FindLogicManager();
        }
        return mInstance;
    }

    private FindLogicManager()
    {
        m_Logics.Add(TargetsFindLogic.FIND_TARGET, new TargetsFindLogic(TargetsFindLogic.FIND_TARGET));
        m_Logics.Add(TargetsFindLogic.FIND_SECTOR, new TargetsFindLogic(TargetsFindLogic.FIND_SECTOR));
        m_Logics.Add(TargetsFindLogic.FIND_CIRCLE, new TargetsFindLogic(TargetsFindLogic.FIND_CIRCLE));
    }

    public TargetsFindLogic GetLogicByID(int nID)
    {
        TargetsFindLogic logic;
        m_Logics.TryGetValue(nID, out logic);
        return logic;
    }
}
