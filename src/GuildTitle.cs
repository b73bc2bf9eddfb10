/// <summary>
/// Holds one guild title's id, purchase flag, start time and remaining seconds. It reads the
/// title's name, icon, description, price, cost type, required level and server buff ids from the
/// GuildTitleConfig.dic entry for that id, returning null or 0 when the id is absent. m_EndTime is
/// the start time plus LastTime seconds, so a LastTime of 90 ends 1 minute 30 seconds after
/// m_BeginTime. m_EndTime is null unless a start time is set and LastTime is positive.
/// </summary>
public class GuildTitle
{
    /// <summary>
    /// Key into GuildTitleConfig.dic for every config-backed property; an id with no entry gives
    /// null or 0 throughout.
    /// </summary>
    public int id;

    // 剩余时间s
    private SAFEINT m_LastTime = new SAFEINT();

    // 开始时间
    public System.Nullable<System.DateTime> m_BeginTime;

    // 是否已购
    public bool m_bBuy = false;

    // 剩餘时间
    public int LastTime { get { return m_LastTime.Num; } set { m_LastTime.Num = value; } }
    // 结束时间
    public System.Nullable<System.DateTime> m_EndTime { get { if (this.m_BeginTime != null && this.LastTime > 0) return ((System.Nullable<System.DateTime>)this.m_BeginTime).Value.AddSeconds((double)this.LastTime); return null; } }
    // 头衔名
    public string Name { get { if (GuildTitleConfig.dic.ContainsKey(this.id)) return GuildTitleConfig.dic[this.id].Name; return null; } }
    // 图标
    public string IconName { get { if (GuildTitleConfig.dic.ContainsKey(this.id)) return GuildTitleConfig.dic[this.id].Icon; return null; } }
    // 头衔描述
    public string[] Desc
    {
        get
        {
            if (GuildTitleConfig.dic.ContainsKey(this.id))
            {
                return GuildTitleConfig.dic[this.id].Desc;
            }
            return null;
        }
    }

    // 头衔购买价格
    public int BuffCost
    {
        get
        {
            if (GuildTitleConfig.dic.ContainsKey(this.id))
            {
                return GuildTitleConfig.dic[this.id].BuffCost;
            }
            return 0;
        }
    }

    // 头衔购买等级
    public int GetUseLevel
    {
        get
        {
            if (GuildTitleConfig.dic.ContainsKey(this.id))
            {
                return GuildTitleConfig.dic[this.id].UseLevel;
            }
            return 0;
        }
    }

    //头衔购买 消耗类型
    public int BuffCostType
    {
        get
        {
            if (GuildTitleConfig.dic.ContainsKey(this.id))
            {
                return GuildTitleConfig.dic[this.id].BuffCostType;
            }
            return 0;
        }
    }
    //  服务器buffid
    public int[] BuffID
    {
        get
        {
            if (GuildTitleConfig.dic.ContainsKey(this.id))
            {
                return GuildTitleConfig.dic[this.id].BuffID;
            }
            return null;
        }
    }
}
