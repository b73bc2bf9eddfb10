using System.Collections.Generic;

/// <summary>
/// Hands out the buff logic for buffconfig.nLogicId, one shared instance each (the state of a
/// buff lives in its LogicData): 0 a plain timed buff, 1 fix value, 2 limit, 3 active, 4
/// resilience, 5 overlay, 6 keep out, 7 fix limit, 8 trap continue, 9 immunity. An unknown id
/// gives null.
/// </summary>
public class BuffLogicManager
{
    private static BuffLogicManager mInstance;

    private Dictionary<int, BuffLogic> m_Logics = new Dictionary<int, BuffLogic>();

    public static BuffLogicManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new BuffLogicManager();
        }
        return mInstance;
    }

    private BuffLogicManager()
    {
        Add(new BuffLogic());
        Add(new BuffLogic_FixValue());
        Add(new BuffLogic_Limit());
        Add(new BuffLogic_Active());
        Add(new BuffLogic_Resilience());
        Add(new BuffLogic_OverLay());
        Add(new BuffLogic_KeepOut());
        Add(new BuffLogic_FixLimit());
        Add(new BuffLogic_TrapContinue());
        Add(new BuffLogic_immunity());
    }

    private void Add(BuffLogic logic)
    {
        m_Logics[logic.nLogicID] = logic;
    }

    public BuffLogic GetLogicByID(int nID)
    {
        BuffLogic logic;
        m_Logics.TryGetValue(nID, out logic);
        return logic;
    }
}
