/*
 * Represents one castle in the guild castle war and stores only its id and owning guild. Every
 * other value is looked up in GuildCastleConfig.dic by m_nID on each read, so it reflects whatever
 * the dictionary holds at that moment. An id of -1, or one missing from the config, gives -1 for
 * numbers, null for strings and false for the open flag.
 */
using System;

/// <summary>
/// 公会城堡战 城堡类
/// </summary>
public class GuildCastle
{
    public int m_nID = -1;             	// 城堡ID
    public int m_nGuildID = -1;        	// 城堡拥有的公会ID
    public String m_GuildName = String.Empty;   // 公会名字
	
    public int m_nGiftID
    {
        get
        {
            // The -1 check skips the dictionary lookup for a castle with no id; both that case and
            // a missing entry return -1.
            if (m_nID == -1)
            {
                return -1;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc)) 
            {
                return gcc.GiftID;
            }
            return -1;
        }
    }
	
	/// <summary>
	/// 是否开启 开启后才能参战
	/// </summary>
	/// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
    public bool m_bIsOpen
    {
        get
        {
            if (m_nID == -1)
            {
                return false;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc))
            {
                // Only a config IsOpen of exactly 1 counts as open; 0, 2 or any other value reads
                // as closed.
                return gcc.IsOpen == 1;
            }
            return false;
        }
    }

    public String m_RewardIcon
    {
        get
        {
            if (m_nID == -1)
            {
                return null;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc))
            {
                return gcc.GiftIcon;
            }
            return null;
        }
    }

	/// <summary>
	/// 满足条件公会每小时可以领取的城堡奖励的数量
	/// </summary>
	/// <value>The num of the reward.</value>
    public int m_nRewardNum
    {
        get
        {
            if (m_nID == -1)
            {
                return -1;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc))
            {
                return gcc.GiftShowNum;
            }
            return -1;
        }
    }
	
	/// <summary>
	/// 城堡名字
	/// </summary>
	/// <value>The name of the castle.</value>
    public String m_CastleName
    {
        get
        {
            if (m_nID == -1)
            {
                return null;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc))
            {
                return gcc.CastleName;
            }
            return null;
        }
    }
	
	/// <summary>
	/// 城堡图标名字
	/// </summary>
	/// <value>The icon of the castle.</value>
    public String m_CastleIcon
    {
        get
        {
            if (m_nID == -1)
            {
                return null;
            }
            GuildCastleConfig gcc;
            if (GuildCastleConfig.dic.TryGetValue(m_nID, out gcc))
            {
                return gcc.CastleIcon;
            }
            return null;
        }
    }

	/// <summary>
	/// 清空城堡相关数据
	/// </summary>
    public void Clean()
    {
        // Resets the owner fields to their initial values but keeps m_nID, so the config-backed
        // properties still resolve afterwards.
        m_nGuildID = -1;
        m_GuildName = String.Empty;
    }
	
	/// <summary>
	/// 申请攻打此城堡
	/// </summary>
    public void ApplyAttackCastle()
    {
    }
}
