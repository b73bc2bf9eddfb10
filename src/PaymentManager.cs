/// <summary>
/// The gem packs of the payment frame (PayConfig) and the purchase of one, created lazily through
/// MyPayManager. A purchase asks the account server for an order (PlatAccountPeer, op 6 PayFor);
/// its reply hands the order to the publisher SDK's recharge (SKCameraController). The gems are
/// credited by the server only; nothing here grants them. IsPay marks a purchase waiting for its
/// answer and is cleared by the replies and by the hourglass time-out.
/// </summary>
public class PaymentManager
{
    private static PaymentManager mInstance;
    public static PaymentManager MyPayManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PaymentManager();
            }
            return mInstance;
        }
    }

    public static bool IsPay = false;

    PayConfig Get(int nPayID)
    {
        PayConfig config;
        PayConfig.dic.TryGetValue(nPayID, out config);
        return config;
    }

    /// <summary>
    /// The price as the player pays it: MoneyCost is kept in hundredths (499 is 4.99).
    /// </summary>
    public float GetMoneyCost(int nPayID)
    {
        PayConfig config = Get(nPayID);
        return config != null ? config.MoneyCost / 100f : 0f;
    }

    public int GetGemGet(int nPayID)
    {
        PayConfig config = Get(nPayID);
        return config != null ? config.GemGet : 0;
    }

    public string GetIconName(int nPayID)
    {
        PayConfig config = Get(nPayID);
        return config != null ? config.Icon : string.Empty;
    }

    /// <summary>
    /// The currency's name, localized by its MoneyType ("PayMoneyType" + type).
    /// </summary>
    public string GetPayTypeTag(int nPayID)
    {
        PayConfig config = Get(nPayID);
        return config != null ? Localization.Localize("PayMoneyType" + config.MoneyType) : string.Empty;
    }

    /// <summary>
    /// One purchase at a time: while one waits for its answer a second tap does nothing.
    /// </summary>
    public void ApplyPay(int nPayID)
    {
        if (IsPay || Get(nPayID) == null)
        {
            return;
        }
        PlatAccountPeer.Instance.nPayfor = nPayID;
        if (PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR))
        {
            IsPay = true;
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }
}
