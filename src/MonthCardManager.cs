using com.ellerix.emp.enums;

/// <summary>
/// The month card, created lazily through Instance: whether the hero bought one, the days left on
/// it and whether today's gems may be taken, as the server's card reply (GlobalTools,
/// GemOpCode.SINGLE_COPY_CHN) sets them. Buying the card is a real-money purchase and is not done
/// here.
/// </summary>
public class MonthCardManager
{
    private static MonthCardManager mInstance;
    public static MonthCardManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MonthCardManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    public voidDelgate OnOpenMonthCards;

    public MonthCardManager()
    {
        OnOpenMonthCards = OpenMonthCards;
    }

    /// <summary>
    /// The month-card screen, drawn anew: the town's and the payment frame's card buttons call
    /// this, and so does the server's card reply once it has set the card's state.
    /// </summary>
    void OpenMonthCards()
    {
        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MonthCards_FRAME);
        if (null != frame)
        {
            frame.Hide();
        }
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MonthCards_FRAME);
    }

    public CardType MonthType = CardType.DAY_MONTH;
    public bool isbuycard;
    public int leftcards;
    public bool iscanobtaincards;

    /// <summary>
    /// Today's card gems: only with a card bought and not yet taken today.
    /// </summary>
    public void ApplyObtainCard()
    {
        if (!isbuycard || !iscanobtaincards)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ObtainCard();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }
}
