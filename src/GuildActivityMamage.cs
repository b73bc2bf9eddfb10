using Lite.Guild;

/// <summary>
/// The guild task of the day as GuildActivityFrame shows it, created lazily through Instance. The
/// task state comes with the guild-activity reply (GuildEventEnum.GetGuildActiveInfo), which
/// GuildManager hands to SetActivityInfo; null until then.
/// </summary>
public class GuildActivityMamage
{
    private static GuildActivityMamage mInstance;
    public static GuildActivityMamage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GuildActivityMamage();
            }
            return mInstance;
        }
    }

    public GuildActivityInfo m_GuildActivityInfo;

    /// <summary>
    /// How many task rings a day has (GameDefine_GuildTaskRings).
    /// </summary>
    public int GetTaskTotalRings()
    {
        return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskRings);
    }

    /// <summary>
    /// The description key of a task gift item, null for an item not configured.
    /// </summary>
    public string GetGuildTaskGiftDesc(int itemID)
    {
        if (itemconfig.dic.ContainsKey(itemID))
        {
            return itemconfig.dic[itemID].description;
        }
        return null;
    }

    public string GetGuildTaskGiftIcon(int itemID)
    {
        if (itemconfig.dic.ContainsKey(itemID))
        {
            return itemconfig.dic[itemID].iconName;
        }
        return null;
    }

    /// <summary>
    /// The task fields of the reply, keyed by GuildParameters.
    /// </summary>
    public void SetActivityInfo(System.Collections.Generic.Dictionary<byte, object> reply)
    {
        GuildActivityInfo info = new GuildActivityInfo();
        info.m_MissionID = ToInt(reply, GuildParameters.missionId);
        info.m_TargetState = ToInt(reply, GuildParameters.missionTarget);
        info.m_RewardLevel = ToInt(reply, GuildParameters.missionRewardLv);
        info.m_MissionStep = ToInt(reply, GuildParameters.missionStep);
        info.m_IsGetAllReward = ToInt(reply, GuildParameters.missionfinalreward);
        info.m_MissionWardStatus = (byte)ToInt(reply, GuildParameters.missionwardstatus);
        m_GuildActivityInfo = info;
    }

    static int ToInt(System.Collections.Generic.Dictionary<byte, object> reply, GuildParameters key)
    {
        object value;
        return reply.TryGetValue((byte)key, out value) && value != null ? System.Convert.ToInt32(value) : 0;
    }
}
