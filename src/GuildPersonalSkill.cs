/// <summary>
/// Holds one guild skill's id, level and opened flag, and derives everything else from the
/// GuildSkillConfig.dic entry for that id. Each config-backed property first checks that the id is
/// present and falls back to null or 0, except GuildLimitLV, which falls back to 1. Attribute
/// values come from the level and the entry's NumCoef: a quadratic in the level for skill type 1,
/// and a linear multiple for other types. CurrentMaxLv reads the hero's guild level through
/// GuildManager and uses that level minus one as an index into SkillLevelMax, whose last element is
/// MaxLv.
/// </summary>
public class GuildPersonalSkill
{
    /// <summary>
    /// Key into GuildSkillConfig.dic; when the key is missing, every config-backed property returns
    /// its fallback instead of throwing.
    /// </summary>
    public int id;

    /// <summary>
    /// Backing store for Level; AttrNum and NextAttrNum also read it directly through Num.
    /// </summary>
    private SAFEINT m_nLevel = new SAFEINT();

    public bool m_bOpened = false;

    // 等级
    public int Level { get { return m_nLevel.Num; } set { m_nLevel.Num = value; } }
    // 战能名
    public string Name { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].SkillName; return null; } }
    //图标
    public string IconName { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].IconName; return null; } }
    //开启消耗iconname
    public string[] GetOpenCostIconName { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].OpenCostIconName; return null; } }

    //升级消耗iconname
    public string[] GetUpdateCostIconName { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].UpdateCostIconName; return null; } }


    // 战能描述
    public string[] Desc { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].Description; } return null; } }

    //战能类型
    public int GetSkillType { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].SkillType; return 0; } }

    // 战能最大等级
    public int MaxLv { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].SkillLevelMax[GuildSkillConfig.dic[this.id].SkillLevelMax.Length - 1]; } return 0; } }

    //战能当前等级所处阶段(1-5)
    public int GuildLimitLV
    {
        get
        {
            if (GuildSkillConfig.dic.ContainsKey(this.id))
            {
                if (Level < MaxLv)
                {
                    // The level range is cut into five equal integer steps of MaxLv / 5; with
                    // MaxLv 50 the step is 10, so level 23 gives stage 2 and the result 3.
                    int step = MaxLv / 5;
                    int stage = Level / step;
                    // If MaxLv is not a multiple of five, the last step can run past stage 5: with
                    // MaxLv 52 the step is 10, and level 51 gives stage 5, which is capped here.
                    if (stage >= 5) return 5;
                    return stage + 1;
                }
                // A level at or above MaxLv counts as the top stage.
                return 5;
            }
            return 1;
        }
    }

    // 当前公会等级战能可提升等级
    public int CurrentMaxLv { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].SkillLevelMax[GuildManager.Instance.GetGuildLevel(Hero.MyHero.RoleLoginData.guildID) - 1]; } return 0; } }

    // 战能 加成类型
    public int AttrType
    {
        get
        {
            if (GuildSkillConfig.dic.ContainsKey(this.id))
            {
                return GuildSkillConfig.dic[this.id].AddAttrType;
            }
            return 0;
        }
    }

    // 战能 加成属性 number
    public int AttrNum
    {
        get
        {
            // A level below 1 gives no bonus, and this check runs before any config lookup.
            if (Level < 1) return 0;
            if (GuildSkillConfig.dic.ContainsKey(this.id))
            {
                // For type 1, coefficients 2, 3 and 5 at level 4 give 2*16 + 3*4 + 5 = 49; other
                // types give NumCoef[0] times the level.
                if(GuildSkillConfig.dic[this.id].SkillType == 1)
                    return GuildSkillConfig.dic[this.id].NumCoef[0] * (int)System.Math.Pow((double)m_nLevel.Num,2) +
                       GuildSkillConfig.dic[this.id].NumCoef[1] * m_nLevel.Num + GuildSkillConfig.dic[this.id].NumCoef[2]; 
                else
                    return GuildSkillConfig.dic[this.id].NumCoef[0] * Level;

            }
            return 0;
        }
    }


    // 战能 下一级加成属性 number
    public int NextAttrNum
    {
        get
        {

            // Uses the same formulas as AttrNum at Level + 1 but has no level guard, so at level 0
            // it gives the value for level 1.
            if (GuildSkillConfig.dic.ContainsKey(this.id))
            {
                if (GuildSkillConfig.dic[this.id].SkillType == 1)
                    return GuildSkillConfig.dic[this.id].NumCoef[0] * (int)System.Math.Pow((double)(m_nLevel.Num+1), 2) +
                        GuildSkillConfig.dic[this.id].NumCoef[1] * (m_nLevel.Num+1) + GuildSkillConfig.dic[this.id].NumCoef[2];
                else
                    return GuildSkillConfig.dic[this.id].NumCoef[0] * (m_nLevel.Num + 1);

            }
            return 0;
        }
    }

    // 提升价格
    public int[] CostNum { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].SkillUpCostValue; } return null; } }

    //战能升级 消耗战能点类型
    public int[] UpDateCostType { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].UpdateCostType; } return null; } }

    //战能开启 消耗战能点类型
    public int[] OpenCostType { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].OpenCostType; } return null; } }

    //战能开启  消耗战能点
    public int[] OpenCostValue { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) { return GuildSkillConfig.dic[this.id].OpenSkillCost; } return null; } }

    public int OpenLevel { get { if (GuildSkillConfig.dic.ContainsKey(this.id)) return GuildSkillConfig.dic[this.id].SkillOpenLevel; return 0; } }
}
