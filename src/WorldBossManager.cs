/*
 * Holds world boss event state for the client in a singleton created on first use: ranking rows,
 * the hero's damage, rank, buff level and reward flag. The Apply methods check the network, and
 * for buffs the local costs, before sending requests through NetLogic or entering rooms through
 * Game. Buff costs and bonuses come from the WorldCopyBuff row at level m_nMyBuff + 1, and the
 * award from the WorldCopyAttackReward thresholds.
 */
using System.Collections.Generic;

/// <summary>
/// One row of the world boss damage ranking.
/// </summary>
public class WorldBossPlayer
{
    public string m_Name;
    public int m_nRoleType;
    public int m_nDamage;
    public int m_nRank;
}

/// <summary>
/// One row of the guild guard boss points ranking.
/// </summary>
public class GuildGuardBossPoints
{
    public string m_Name;
    public int m_nPoint;
    public int m_nRank;
}

public class WorldBossManager
{
    private static WorldBossManager mInstance;

    #region 单体
    public static WorldBossManager MyWorldBossManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new WorldBossManager();
        }
    }
    #endregion

    public List<WorldBossPlayer> m_PlayerInfo = new List<WorldBossPlayer>();
    public List<GuildGuardBossPoints> m_PointInfo = new List<GuildGuardBossPoints>();

    public int m_nMyLastRank;

    public int m_nMyRank;

    public int m_nMyBuff;

    /// <summary>
    /// Adds the Reward of every tier whose AttackAmount is below m_nMyDamage, so rewards stack:
    /// with tiers 1000→5 and 5000→10, damage 6000 gives 15 and damage of exactly 5000 gives 5.
    /// </summary>
    public int m_nMyAward
    {
        get
        {
            int nAward = 0;
            foreach (int nCount in WorldCopyAttackReward.dic.Keys)
            {
                if (m_nMyDamage > WorldCopyAttackReward.dic[nCount].AttackAmount)
                {
                    nAward += WorldCopyAttackReward.dic[nCount].Reward;
                }
            }
            return nAward;
        }
    }

    public int m_nMyDamage;

    public bool m_bShowOtherPlayer = true;

    public bool m_bIsCanGetReward;

    public string m_KillPlayer;


    public delegate void voidDelgate();
    public voidDelgate onOpenUI;
    public voidDelgate onRefreshOutUI;
    public voidDelgate onRefreshPlayerInfo;
    public voidDelgate onGetBuff;
    public voidDelgate onGetMyInfo;



    /// <summary>
    /// Requests the last ranking, then calls the onShaLou hook with true if one is registered.
    /// </summary>
    public void ApplyOpenUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetLastBossRank();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }

        }
    }

    /// <summary>
    /// The resource checks run before the top-level checks. A cost of -1 means no next buff level,
    /// which skips the resource check and leads to AddBuffMax. Paying with gems sends 1 as the
    /// second argument, and paying with spirit sends 0.
    /// </summary>
    public void ApplyGetBuff(bool bIsUseGem)
    {
        if(!bIsUseGem && m_BuffCostNormal != -1 && Hero.MyHero.Spirit < m_BuffCostNormal)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughEnergy");
            return;
        }
        if(bIsUseGem && m_BuffCostGem != -1 && Hero.MyHero.Gem < m_BuffCostGem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
            return;
        }
        if(!bIsUseGem && m_BuffCostNormal == -1)
        {
            UIFontEffectManager.AddFontEffect("AddBuffMax");
            return;
        }
        if(bIsUseGem && m_BuffCostGem == -1)
        {
            UIFontEffectManager.AddFontEffect("AddBuffMax");
            return;
        }
        if(Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther((byte)43, bIsUseGem ? (byte)1 : (byte)0, -1, null, -1);
        }
    }

    /// <summary>
    /// Level 0 means no buff and gives 0; other levels are read straight from WorldCopyBuff.
    /// </summary>
    public int m_CurrentUpPercent
    {
        get
        {
            if (m_nMyBuff == 0)
            {
                return 0;
            }
            return WorldCopyBuff.dic[m_nMyBuff].UpPercent;
        }
    }

    /// <summary>
    /// Returns -1 once m_nMyBuff reaches the table's entry count, otherwise the bonus of level
    /// m_nMyBuff + 1.
    /// </summary>
    public int m_NextUpPercent
    {
        get
        {
            if (m_nMyBuff >= WorldCopyBuff.dic.Count)
            {
                return -1;
            }
            return WorldCopyBuff.dic[m_nMyBuff + 1].UpPercent;
        }
    }

    /// <summary>
    /// Spirit cost of the next buff level, -1 when that level has no row; m_BuffCostGem is the gem
    /// counterpart.
    /// </summary>
    public int m_BuffCostNormal
    {
        get
        {
            if (!WorldCopyBuff.dic.ContainsKey(m_nMyBuff + 1))
            {
                return -1;
            }
            return WorldCopyBuff.dic[m_nMyBuff + 1].Cost;
        }
    }

    public int m_BuffCostGem
    {
        get
        {
            if (!WorldCopyBuff.dic.ContainsKey(m_nMyBuff + 1))
            {
                return -1;
            }
            return WorldCopyBuff.dic[m_nMyBuff + 1].CostGem;
        }
    }

    /// <summary>
    /// Clears the back-navigation frames before entering and passes whether other players are
    /// shown.
    /// </summary>
    public void ApplyEnterBossRoom()
    {
        if (Game.Instance.NetWorkOk())
        {
            CommonUIManager.Instance.GoBackFrame.Clear();
            Game.Instance.EnterBossRoom(m_bShowOtherPlayer);
        }
    }

    public void ApplyEnterGuildGuardRoom()
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.EnterGuildGuard();
        }
    }

    /// <summary>
    /// Does nothing unless m_bIsCanGetReward is set.
    /// </summary>
    public void ApplyGetMyWorldBossAward()
    {
        if(!m_bIsCanGetReward)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetBossRankWard();
        }
    }

    public void ApplyMyWorldBossInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetWorldCopyInfo();
        }
    }
}
