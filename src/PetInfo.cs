/// <summary>
/// A pet's raw data (SinglePet.m_Info): its PetConfig id, level, experience and rank, set from the
/// server's pet tables; the base stats and limits are read from PetConfig, PetLevel and PetClass on
/// every access. A pet id or level missing from the tables gives 0.
/// </summary>
public class PetInfo
{
    public int m_nPetID;
    public int m_nLevel = 1;
    public int m_nExp;
    public int m_nPetClass;

    PetConfig Config
    {
        get
        {
            PetConfig config;
            PetConfig.dic.TryGetValue(m_nPetID, out config);
            return config;
        }
    }

    PetLevel LevelRow
    {
        get
        {
            PetLevel row;
            PetLevel.dic.TryGetValue(m_nLevel, out row);
            return row;
        }
    }

    public int m_nQuality { get { return Config != null ? Config.nQuality : 0; } }
    public int m_nMaxClass { get { return Config != null ? Config.nMaxClass : 0; } }
    public float m_fGrowCoef { get { return Config != null ? Config.fGrowCoef : 0f; } }

    public int m_nMaxHealth { get { return Config != null ? Config.nLife : 0; } }
    public int m_nAttack { get { return Config != null ? Config.nAttack : 0; } }
    public int m_nArmorClass { get { return Config != null ? Config.nArmorClass : 0; } }
    public int m_nResistance { get { return Config != null ? Config.nResistance : 0; } }
    public int m_nDodgeClass { get { return Config != null ? Config.nDodge : 0; } }
    public int m_nCriticalClass { get { return Config != null ? Config.nCritical : 0; } }

    public int m_nMaxHealthOffset { get { return LevelRow != null ? LevelRow.nLife : 0; } }
    public int m_nAttackOffset { get { return LevelRow != null ? LevelRow.nAttack : 0; } }
    public int m_nArmorClassOffset { get { return LevelRow != null ? LevelRow.nArmorClass : 0; } }
    public int m_nResistanceOffset { get { return LevelRow != null ? LevelRow.nResistance : 0; } }
    public int m_nDodgeClassOffset { get { return LevelRow != null ? LevelRow.nDodge : 0; } }
    public int m_nCriticalClassOffset { get { return LevelRow != null ? LevelRow.nCritical : 0; } }

    /// <summary>
    /// The PetLevel row of the current level gives the growth per level of each stat (the
    /// ...Offset values) and the experience that ends the level.
    /// </summary>
    public int m_nMaxExp { get { return LevelRow != null ? LevelRow.nExp : 0; } }

    /// <summary>
    /// What the current rank adds: to every qualification, and the affection limit.
    /// </summary>
    public int m_nAddQualification
    {
        get { return PetClass.dic.ContainsKey(m_nPetClass) ? PetClass.dic[m_nPetClass].nAddQua : 0; }
    }

    public int m_nMaxProximity
    {
        get { return PetClass.dic.ContainsKey(m_nPetClass) ? PetClass.dic[m_nPetClass].nMaxProx : 0; }
    }
}
