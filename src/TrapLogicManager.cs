/// <summary>
/// Hands out the logic of a trap (TrapInfo.nLogicId, TRAPLOGIC_ID). TrapLogic keeps the find
/// logic its trap picked in InitTrapData, so each trap gets its own; both ids use TrapLogic, the
/// only trap logic there is. An unknown id gives null.
/// </summary>
public class TrapLogicManager
{
    private static TrapLogicManager mInstance;

    public static TrapLogicManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new TrapLogicManager();
        }
        return mInstance;
    }

    public TrapLogic GetLogicByID(int nID)
    {
        if (nID == TRAPLOGIC_ID.TRAPLOGIC_SKILL || nID == TRAPLOGIC_ID.TRAPLOGIC_OBJ)
        {
            TrapLogic logic = new TrapLogic();
            logic.nLogicID = nID;
            return logic;
        }
        return null;
    }
}
