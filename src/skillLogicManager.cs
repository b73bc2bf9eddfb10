using System.Collections.Generic;

/// <summary>
/// Hands out the skill logic for skillsconfig.LogicID (SKILL_LOGIC_ID), one shared instance each,
/// which the caller re-initialises before a cast; and the layer masks of the sides: players (8)
/// and their summons (22) against monsters (9), with breakable scene objects (12) hit by both.
/// </summary>
public class skillLogicManager
{
    private const int LAYER_PLAYER = 8;
    private const int LAYER_MONSTER = 9;
    private const int LAYER_SCENEOBJ = 12;
    private const int LAYER_SUMMON = 22;

    private static skillLogicManager mInstance;

    private Dictionary<int, SkillLogic> m_Logics = new Dictionary<int, SkillLogic>();

    public static skillLogicManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new skillLogicManager();
        }
        return mInstance;
    }

    private skillLogicManager()
    {
        Add(new SkillLogic());
        Add(new SimpleSkillLogic());
        Add(new SkillLogic_Sputtering());
        Add(new SkillLogic_Trap());
        Add(new SkillLogic_TwoDamage());
        Add(new SkillLogic_HitLogic());
        Add(new SkillLogic_BulletTrap());
        Add(new SkillLogic_Recover());
        Add(new SkillLogic_Summon());
    }

    private void Add(SkillLogic logic)
    {
        m_Logics[logic.LogicID] = logic;
    }

    /// <summary>
    /// Null for an id no logic has.
    /// </summary>
    public SkillLogic GetLogicByID(int nID)
    {
        SkillLogic logic;
        m_Logics.TryGetValue(nID, out logic);
        return logic;
    }

    /// <summary>
    /// The layers the side of an object on layer nLayer attacks; bSceneObj adds the breakable
    /// scene objects.
    /// </summary>
    public int GetEnimy_MaskLayerByPlayer(int nLayer, bool bSceneObj = true)
    {
        int mask;
        if (nLayer == LAYER_MONSTER)
        {
            mask = (1 << LAYER_PLAYER) | (1 << LAYER_SUMMON);
        }
        else
        {
            mask = 1 << LAYER_MONSTER;
        }
        if (bSceneObj)
        {
            mask |= 1 << LAYER_SCENEOBJ;
        }
        return mask;
    }

    /// <summary>
    /// The layers of the side of an object on layer nLayer.
    /// </summary>
    public int GetFriend_MaskLayerByPlayer(int nLayer)
    {
        if (nLayer == LAYER_MONSTER)
        {
            return 1 << LAYER_MONSTER;
        }
        return (1 << LAYER_PLAYER) | (1 << LAYER_SUMMON);
    }
}
