/// <summary>
/// The loot-mine (hole battle) page, created lazily through MyMineManager: its ten mines, the one
/// the hero holds, the level range and the event's hours left, and the rob counts (RobTime left,
/// BuyRobTime bought today). GlobalTools fills them from the server and raises UI_MineInfo, which
/// is passed on to the frame's callbacks here.
/// </summary>
public class MineManager
{
    private static MineManager mInstance;
    public static MineManager MyMineManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MineManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    public voidDelgate onRefreshMyState;
    public voidDelgate onRefreshPage;
    public voidDelgate onRefreshLeftTime;

    public SingleMine[] m_MineArea = new SingleMine[10];
    public SingleMine MyMine;
    public int minLv;
    public int maxLv;
    public int totalseconds;
    public int RobTime;
    public int BuyRobTime;
    bool m_bOpening;

    public MineManager()
    {
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }

    public bool m_bCanGet
    {
        get { return MyMine != null && MyMine.LeftTime().TotalSeconds <= 0 && MyMine.GetAward() > 0; }
    }

    public int m_nMyGold
    {
        get { return MyMine != null ? MyMine.GetAward() : 0; }
    }

    public int GetCanRobTime()
    {
        return RobTime;
    }

    /// <summary>
    /// Buys left today: the VIP level's allowance less those bought.
    /// </summary>
    public int GetCanBuyRobTime()
    {
        VIP vip;
        return VIP.dic.TryGetValue(Hero.MyHero.myRoleData.mVIPLevel, out vip) ? vip.buystonetimes - BuyRobTime : 0;
    }

    /// <summary>
    /// Each buy costs 10 gems more than the one before.
    /// </summary>
    public int GetRobNeedGem()
    {
        return 10 * (BuyRobTime + 1);
    }

    /// <summary>
    /// Gold won by beating the holder of a mine: the base loot of its kind (GameDefine_HolePkMoney).
    /// </summary>
    public int GetResultAward(string roleName)
    {
        foreach (SingleMine mine in m_MineArea)
        {
            if (mine != null && mine.PlayerName == roleName)
            {
                return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HolePkMoney, (int)mine.type);
            }
        }
        return 0;
    }

    public void ApplyAll()
    {
        if (Game.Instance.NetWorkOk())
        {
            m_bOpening = true;
            NetLogic.Instance.NetWork_HoleBattle_OpenUI();
        }
    }

    public void ApplyRefreshPage()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_HoleBattle_Refresh();
        }
    }

    /// <summary>
    /// Shows the fight power of every holder of the page (5 gems, as the frame tells).
    /// </summary>
    public void ApplyObserv()
    {
        if (Hero.MyHero.Gem < 5)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
            return;
        }
        if (Game.Instance.NetWorkOk() && m_MineArea[0] != null)
        {
            NetLogic.Instance.NetWork_HoleBattle_ShowAllBattle(m_MineArea[0].nKey, m_MineArea[0].nPageID);
        }
    }

    public void ApplyGetLeftAward()
    {
        if (MyMine != null && Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_HoleBattle_GetWard(1);
        }
    }

    /// <summary>
    /// One more rob, paid in gems; the reply comes back as ItemOPType.MINE_BUY_TIME, the cost
    /// request uses the same number.
    /// </summary>
    public void ApplyBuyRobTime()
    {
        if (GetCanBuyRobTime() <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughBuyRobTime", null, true);
        }
        else if (GetRobNeedGem() > Hero.MyHero.Gem)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther((byte)ItemOPType.MINE_BUY_TIME, 0);
        }
    }

    /// <summary>
    /// Back to login: nothing of the old session's page is kept.
    /// </summary>
    public void Clean()
    {
        m_MineArea = new SingleMine[10];
        MyMine = null;
        RobTime = 0;
        BuyRobTime = 0;
        totalseconds = 0;
        m_bOpening = false;
    }

    void OnGameEventHander(GameEventArgs args)
    {
        if (args.Type != GameETypes.UI_MineInfo)
        {
            return;
        }
        if (onRefreshPage != null)
            onRefreshPage();
        if (onRefreshMyState != null)
            onRefreshMyState();
        // The hours-left countdown starts once, with the first page after opening.
        if (m_bOpening)
        {
            m_bOpening = false;
            if (onRefreshLeftTime != null)
                onRefreshLeftTime();
        }
    }
}
