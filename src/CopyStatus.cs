/*
 * Holds per-copy progress and sweep results in serializable form. CopyStatus keeps one player's
 * ratings, entries and purchases for a copy, and derives limits, type and group from the
 * CopyConfig row with the same ID. loot is one dropped item with its localized name and a colour
 * by quality. CleanoutGain collects the items and currencies of one sweep pass.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using CSVHelper;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CopyStatus
{
    public int m_nCopyID;				//副本ID
    /// <summary>
    /// Rating per difficulty, -1 until cleared, then 0–4 for D to S.
    /// </summary>
    public int[] m_nCopyLevel;			//副本等级 0 0level 1 1 level 1 2 level 2 0 0pass 1 :level pass 2 : level2 pass
    public bool m_bActive;
    public string m_PlayerName;			//玩家姓名
    public int m_FastestTime;			//最快时间

    public bool m_Entered;
    public int m_nEnterTime;			//进入时间

    public int m_nBuyTime;				//购买次数

    public int m_nStar;					//该副本进度

	public int[] m_nRewardStatus = new int[3];

    public CopyStatus(int nID)
    {
        m_nCopyID = nID;
        m_nCopyLevel = new int[] { -1, -1, -1 };
        m_bActive = true;
        m_PlayerName = string.Empty;
        m_FastestTime = 0;

        m_Entered = false;


    }

    /// <summary>
    /// Leaves m_nCopyLevel null; only the ID constructor fills it.
    /// </summary>
    public CopyStatus()
    {
    }

    public int m_nLimitTime
    {
        //每天可以进入次数
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCopyID))
            {
                return CopyConfig.dic[m_nCopyID].m_nLimitTime;
            }
            return -1;

        }
    }

    public int m_nMaxBuyTime
    {
        //每天可以进入购买次数 
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCopyID) && CopyConfig.dic[m_nCopyID].m_nBuyMaxTime[0] > 0)
            {
                return CopyConfig.dic[m_nCopyID].m_nBuyMaxTime[0];
            }
            return 0;

        }
    }
    //副本所属的组ID  0 --日常 1--精英副本 2--限时副本	
    public int m_nGroupID
    {
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCopyID))
            {
                return CopyConfig.dic[m_nCopyID].m_nGroupid;
            }
            return 0;

        }
    }
    //副本剩余购买进入次数
    public int m_nBuyLeftTime
    {
        get
        {
            // Purchases left today; a copy with no purchases gives 0 - m_nBuyTime.
            return m_nMaxBuyTime - m_nBuyTime;
        }
    }


    //副本剩余进入次数
    public int m_nLeftTime
    {
        get
        {
            // Entries left today; an unknown copy has limit -1, so this goes negative.
            return m_nLimitTime - m_nEnterTime;
        }
    }

    //本地可进入次数

    public int m_nLeftTimeOther
    {
        get 
        {
            // Adds purchases to the daily limit.
            return m_nLimitTime - m_nEnterTime + m_nBuyTime;
        }
    }

    //副本类型
    public int m_nCopyType
    {
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCopyID))
            {
                // One less than the config type, so record types start one below config types.
                return CopyConfig.dic[m_nCopyID].m_nCopyType - 1;
            }
            return 0;

        }
    }

	//是否是经验副本
	public int m_bIsExpFuben
	{
		get
		{
			if (CopyConfig.dic.ContainsKey(m_nCopyID))
			{
				return CopyConfig.dic[m_nCopyID].m_bIsExpFuben;
			}
			return 0;

		}
	}
	
	//副本的等级
	public int m_nCurrentCopyLevel
	{
		get
		{
			if (CopyConfig.dic.ContainsKey(m_nCopyID))
			{
				return CopyConfig.dic[m_nCopyID].m_nMinLv;
			}
			return 0;

		}
	}

    //副本所需的副本
    public int m_nNeedCopy
    {
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCopyID))
            {
                return CopyConfig.dic[m_nCopyID].m_nNeedCopy;
            }
            return -1;

        }
    }
  
}

[System.Serializable]
public class loot
{
    public int m_nID;			//道具ID
    public int m_nNum;			//道具个数
    public HandleType m_bHandle;			//道具处理
    public loot()
    {
        m_nID = 0;
        m_nNum = 1;
        m_bHandle = HandleType.TYPE_NOTHING;
    }

    public string GetLootName()
    {
        itemconfig config = itemconfig.dic[(ObscuredInt)m_nID];
		return Localization.instance
			.Get(config.name);
    }
    public string GetLootColor()
    {
        itemconfig config = itemconfig.dic[(ObscuredInt)m_nID];
        // Colour by item quality; any quality not listed keeps the default.
        string nColor = "f2e7a4";
        switch ((Quality)(int)config.quality)
        {
            case Quality.White:
                nColor = "f2e7a4";
                break;
            case Quality.Blue:
                nColor = "027b99";
                break;
            case Quality.Gold:
                nColor = "fdf2ac";
                break;
			case Quality.Violet:
				nColor = "890b88";
				break;
			case Quality.Orange:
				nColor = "fe9b00";
				break;
			case Quality.Green:
				nColor = "00ff00";
				break;
        }
        return nColor;
    }
}

[System.Serializable]
public class CleanoutGain
{
    /// <summary>
    /// Items of one pass split into sale, normal and disenchant lists.
    /// </summary>
    public List<loot> SaleLoot = new List<loot>();
    public List<loot> NormalLoot = new List<loot>();
    public List<loot> DisenchantLoot = new List<loot>();

    public int m_nIndex;
    public int m_nMoney;
    public int m_nGem;		//绑定元宝数	
    public int m_nExp;
    public int m_nSp;		//绑定币
    public List<loot> m_Copyloot;		//道具奖励
   

    public int m_nSellMoney;
    public int m_nDisenchant;
    
    public CleanoutGain()
    {
        m_nIndex = 0;
        m_Copyloot = new List<loot>();
        m_nMoney = 0;
        m_nGem = 0;
        m_nExp = 0;
        m_nSp = 0;

        m_nSellMoney = 0;
        m_nDisenchant = 0;
    }
}
