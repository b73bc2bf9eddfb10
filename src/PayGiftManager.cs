using System.Collections.Generic;
using System.Linq;
using CSVHelper;

/// <summary>
/// First-pay and cumulative-pay gifts, created lazily through MyPayGiftManager. The tiers are the
/// PayGiftConfig rows of the hero's class (Job 0 for every class), in ID order; their states
/// (m_Status, by tier), the first-pay state and the amount paid so far come from the server
/// (GlobalTools), which then raises PayGift_OnUpdateFirstPayGift / PayGift_OnUpdateTotalPayGift;
/// those are passed on to the frames' callbacks here.
/// </summary>
public class PayGiftManager
{
    private static PayGiftManager mInstance;
    public static PayGiftManager MyPayGiftManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PayGiftManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    public voidDelgate onUpdateFirstPayState;
    public voidDelgate onUpdatePayGift;

    public GiftStatus m_FirstPayState = GiftStatus.Gift_None;
    public GiftStatus[] m_Status = new GiftStatus[0];
    public int m_nTotalPayment;

    public PayGiftManager()
    {
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }

    public void Init()
    {
        CsvHelper.onCSVLoaded += new CsvHelper.OnCSVLoaded(OnCSVLoadeded);
    }

    void OnCSVLoadeded(string name)
    {
        if (!name.Contains("PayGiftConfig"))
            return;
        // The server numbers the tiers of every class together, so the states are kept for all rows.
        m_Status = new GiftStatus[PayGiftConfig.dic.Count];
    }

    List<PayGiftConfig> Tiers
    {
        get
        {
            int job = Hero.MyHero.RoleType;
            return PayGiftConfig.dic.Values.Where(c => c.Job == 0 || c.Job == job).OrderBy(c => c.ID).ToList();
        }
    }

    public int GetPayGiftNum()
    {
        return Tiers.Count;
    }

    public GiftStatus GetGiftStatus(int page)
    {
        return page >= 0 && page < m_Status.Length ? m_Status[page] : GiftStatus.Gift_None;
    }

    public int GetGiftNeedGem(int page)
    {
        List<PayGiftConfig> tiers = Tiers;
        return page >= 0 && page < tiers.Count ? tiers[page].NeedGem : 0;
    }

    /// <summary>
    /// The tier's gift items; nGiftId is its gift, which the extra attributes are made from.
    /// </summary>
    public List<InvGameItem> GetGiftItems(int page, out int nGiftId)
    {
        List<PayGiftConfig> tiers = Tiers;
        nGiftId = 0;
        if (page < 0 || page >= tiers.Count)
        {
            return null;
        }
        nGiftId = tiers[page].Gift;
        return GiftManager.MyGiftManager.GetItems(nGiftId);
    }

    /// <summary>
    /// The first tier whose gift can be taken, else 0: the page the recharge frame opens on.
    /// </summary>
    public int m_nPaymentLevel
    {
        get
        {
            for (int i = 0; i < m_Status.Length && i < GetPayGiftNum(); i++)
            {
                if (m_Status[i] == GiftStatus.Gift_CanGet)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// After an update: the first tier to take, else the first not yet reached.
    /// </summary>
    public int m_nJumpPage
    {
        get
        {
            int num = GetPayGiftNum();
            for (int i = 0; i < m_Status.Length && i < num; i++)
            {
                if (m_Status[i] == GiftStatus.Gift_CanGet)
                {
                    return i;
                }
            }
            for (int i = 0; i < m_Status.Length && i < num; i++)
            {
                if (m_Status[i] == GiftStatus.Gift_None)
                {
                    return i;
                }
            }
            return num > 0 ? num - 1 : 0;
        }
    }

    /// <summary>
    /// The pay button shines while a cumulative gift waits to be taken.
    /// </summary>
    public bool m_bShine
    {
        get { return m_Status.Take(GetPayGiftNum()).Any(s => s == GiftStatus.Gift_CanGet); }
    }

    /// <summary>
    /// The gift button shows while some tier's gift is not taken yet.
    /// </summary>
    public bool m_bshow
    {
        get { return m_Status.Take(GetPayGiftNum()).Any(s => s != GiftStatus.Gift_Got); }
    }

    public void ApplyOpenUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CommonGetUIInfoEvent((byte)OperationCmd.OPERATION_REWARDSTATS_TOTALPAY);
        }
    }

    /// <summary>
    /// Only a tier whose state is CanGet is asked for.
    /// </summary>
    public void ApplyGetGift(int page)
    {
        if (GetGiftStatus(page) != GiftStatus.Gift_CanGet)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(14, page, (int)GiftEventType.TYPE_TOTAL_PAY_GIFT);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.PayGift_OnUpdateFirstPayGift:
                if (onUpdateFirstPayState != null)
                    onUpdateFirstPayState();
                break;
            case GameETypes.PayGift_OnUpdateTotalPayGift:
                if (onUpdatePayGift != null)
                    onUpdatePayGift();
                break;
        }
    }
}
