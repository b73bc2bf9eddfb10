using System;

/// <summary>
/// One mine (hole) of the page the loot-mine frame shows, as the server's hole-battle messages fill
/// it (GlobalTools.HoleBattle_*): who holds it, since when, its yield and its protection. The
/// holder may take the yield once GameDefine_HoleGetWardTime minutes have passed since the
/// occupation began.
/// </summary>
public class SingleMine
{
    public int nID;
    public int nPageID;
    public int nKey;
    public long nPlayerID;
    public string PlayerName = string.Empty;
    public string battleStartTimeStr = string.Empty;
    public string rewardStartTimeStr = string.Empty;
    public int leftProtectedTimeInSeconds;
    public DateTime ProtectedOverTime;
    public DateTime BeginTime;
    public MoneyType moneyType;
    public int rewardMoney;
    public MineType type;
    public int FightPower;
    public int m_SidekickID = -1;
    public int m_nGuildID = -1;

    /// <summary>
    /// Back to an empty mine (its place on the page is kept).
    /// </summary>
    public void Init()
    {
        nKey = 0;
        nPlayerID = 0;
        PlayerName = string.Empty;
        battleStartTimeStr = string.Empty;
        rewardStartTimeStr = string.Empty;
        leftProtectedTimeInSeconds = 0;
        ProtectedOverTime = DateTime.MinValue;
        BeginTime = DateTime.MinValue;
        rewardMoney = 0;
        FightPower = 0;
        m_SidekickID = -1;
        m_nGuildID = -1;
    }

    public bool IsMine
    {
        get { return nPlayerID != 0 && nPlayerID == Hero.MyHero.myRoleData.RoleID; }
    }

    public MineState m_State
    {
        get
        {
            if (nPlayerID == 0)
            {
                return MineState.Mine_None;
            }
            if (!IsMine)
            {
                return MineState.Mine_Other;
            }
            return LeftTime().TotalSeconds > 0 ? MineState.Mine_Mine_Digging : MineState.Mine_Mine_Over;
        }
    }

    /// <summary>
    /// When the occupation began: set on taking the mine, else the server's reward start time.
    /// </summary>
    DateTime StartTime
    {
        get
        {
            DateTime start;
            if (BeginTime == DateTime.MinValue && DateTime.TryParse(rewardStartTimeStr, out start))
            {
                BeginTime = start;
            }
            return BeginTime;
        }
    }

    /// <summary>
    /// Time until the yield may be taken; zero once it may, or for a mine no one holds.
    /// </summary>
    public TimeSpan LeftTime()
    {
        if (nPlayerID == 0 || StartTime == DateTime.MinValue)
        {
            return TimeSpan.Zero;
        }
        float minutes = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HoleGetWardTime);
        TimeSpan left = StartTime.AddMinutes(minutes) - LocalTimeAdjustment.Localtimeadjustment.Now;
        return left.TotalSeconds > 0 ? left : TimeSpan.Zero;
    }

    public TimeSpan ProtectdTimeLeft()
    {
        TimeSpan left = ProtectedOverTime - LocalTimeAdjustment.Localtimeadjustment.Now;
        return left.TotalSeconds > 0 ? left : TimeSpan.Zero;
    }

    public int GetAward()
    {
        return rewardMoney;
    }

    /// <summary>
    /// The yield spread over the hours of one claim interval.
    /// </summary>
    public int GetAwardEachHour()
    {
        float hours = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HoleGetWardTime) / 60f;
        return hours > 0 ? (int)(rewardMoney / hours) : rewardMoney;
    }

    /// <summary>
    /// An empty mine is asked for; one held by another player is robbed. A player holds one mine.
    /// </summary>
    public void ApplyOccupy()
    {
        if (m_State == MineState.Mine_Other)
        {
            ApplyRob();
            return;
        }
        if (MineManager.MyMineManager.MyMine != null && MineManager.MyMineManager.MyMine != this)
        {
            UIFontEffectManager.AddFontEffect("MineHavedTip", null, true);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_HoleBattle_AskOwnHole(nKey, nPageID, nID);
        }
    }

    /// <summary>
    /// A fight for another player's mine: not while it is protected, and only with a rob left.
    /// </summary>
    public void ApplyRob()
    {
        if (ProtectdTimeLeft().TotalSeconds > 0)
        {
            UIFontEffectManager.AddFontEffect("StillInProtectedTime", null, true);
        }
        else if (MineManager.MyMineManager.GetCanRobTime() <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughRobTime", null, true);
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.RobMine_Challenge(PKType.PK_Mine, nPlayerID);
        }
    }

    public void ApplyGetAward()
    {
        if (IsMine && Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_HoleBattle_GetWard();
        }
    }

    /// <summary>
    /// The holder gives the mine up (its last yield comes with it).
    /// </summary>
    public void ApplyRecoverMine()
    {
        if (IsMine && Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_HoleBattle_GiveUp();
        }
    }
}
