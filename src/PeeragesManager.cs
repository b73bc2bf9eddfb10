using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The peerage ranks (one Peerages per PeeragesConfig row, listed by ID, which is the rank level)
/// and the hero's contributions to rise, created lazily through MyPeeragesManager. A contribution
/// has three tiers; GameDefine_Peerage_CostandAdd gives for tier t the currency (t*3: 0 gold,
/// else gems), the price (t*3+1) and the peerage experience it brings (t*3+2). The VIP level
/// allows PeerageTime contributions a day; mPeerageAddTime counts those made. The server's updates
/// raise UI_PEERAGE, passed on to OnRefresh.
/// </summary>
public class PeeragesManager
{
    private static PeeragesManager mInstance;
    public static PeeragesManager MyPeeragesManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PeeragesManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    public voidDelgate OnRefresh;

    public List<Peerages> m_Peerages;
    public int mPeerageAddTime;

    public PeeragesManager()
    {
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }

    public void Init()
    {
        m_Peerages = PeeragesConfig.dic.Values.OrderBy(c => c.ID).Select(c => new Peerages(c)).ToList();
    }

    /// <summary>
    /// After the login data: the ranks are built if need be and the frames redrawn.
    /// </summary>
    public void UpdatePeerage()
    {
        if (m_Peerages == null || m_Peerages.Count != PeeragesConfig.dic.Count)
        {
            Init();
        }
        if (OnRefresh != null)
        {
            OnRefresh();
        }
    }

    public string GetPeerageName(int level)
    {
        PeeragesConfig config;
        return PeeragesConfig.dic.TryGetValue(level, out config) ? config.Name : null;
    }

    public int GetCurrentExp()
    {
        return Hero.MyHero.myRoleData.mHeroPeerage.m_nExp;
    }

    public int GetPeerageNeedEXP()
    {
        return Hero.MyHero.myRoleData.mHeroPeerage.m_nNeedExp;
    }

    /// <summary>
    /// True once the day's contributions are used.
    /// </summary>
    public bool Peeraged
    {
        get
        {
            VIP vip;
            int allowed = VIP.dic.TryGetValue(Hero.MyHero.myRoleData.mVIPLevel, out vip) ? vip.PeerageTime : 0;
            return mPeerageAddTime >= allowed;
        }
    }

    /// <summary>
    /// Tier nTier: exp the experience it brings, cost its price, costType 0 gold or 1 gems.
    /// </summary>
    public void GetPeerageAddExp(int nTier, ref int exp, ref int cost, ref int costType)
    {
        costType = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Peerage_CostandAdd, nTier * 3) == 0 ? 0 : 1;
        cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Peerage_CostandAdd, nTier * 3 + 1);
        exp = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Peerage_CostandAdd, nTier * 3 + 2);
    }

    /// <summary>
    /// One contribution of tier nTier: refused when the day's are used or the currency is short.
    /// The request goes as the cost operation of the peerage experience it brings.
    /// </summary>
    public void SetPeerageExp(int nTier)
    {
        int exp = 0, cost = 0, costType = 0;
        GetPeerageAddExp(nTier, ref exp, ref cost, ref costType);
        if (Peeraged)
        {
            UIFontEffectManager.AddFontEffect("PeerageTimeOver", null, true);
        }
        else if (costType == 0 && Hero.MyHero.Gold < cost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true);
        }
        else if (costType != 0 && Hero.MyHero.Gem < cost)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther((byte)ItemOPType.IOT_GETHERO_PEERAGE_EXP, nTier);
        }
    }

    void OnGameEventHander(GameEventArgs args)
    {
        if (args.Type == GameETypes.UI_PEERAGE && OnRefresh != null)
        {
            OnRefresh();
        }
    }
}
