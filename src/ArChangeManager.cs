using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Lite.Angell;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The angel altar (archangel trial) and its shops, created lazily through Instance: the fights
/// left today, the fights bought, the cooldown in seconds, the item won by the last fight and the
/// treasure-shop items bought. Requests go through NetLogic (OpCode.Raise_Angell_CustomOpCode);
/// Game hands the reply to OnAngellResponse on the network thread, which queues it as Angell_Combat
/// (Angell_Error when refused) for the main loop. Keys are AngellParameters.
/// </summary>
public class ArChangeManager
{
    private static ArChangeManager mInstance;
    public static ArChangeManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ArChangeManager();
            }
            return mInstance;
        }
    }

    public int nUseCombatCount;
    public int nBuyCombatCount;
    public int nCoolingTime;
    public int nGetItemID = -1;
    public HashSet<int> boughtItemIdSet = new HashSet<int>();

    public ArChangeManager()
    {
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }

    void ShowShaLou()
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
    }

    public void ApplyOpenAngellUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyOpenAngellUI();
            ShowShaLou();
        }
    }

    /// <summary>
    /// Looks for an opponent, which starts the fight (the frame has checked the fights, the
    /// cooldown and the gems).
    /// </summary>
    public void ApplyGetRoleID()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplySearchRoleID();
            ShowShaLou();
        }
    }

    public void ApplyClearCombatTime()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyClearAngellCombatTime();
            ShowShaLou();
        }
    }

    public void ApplyOpenAngellShopUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyOpenAngellShopUI();
        }
    }

    /// <summary>
    /// A refresh costs AngellShopManager.NextRefreshNeedGemCount gems.
    /// </summary>
    public void ApplyAngellShopRefresh()
    {
        if (Hero.MyHero.Gem < AngellShopManager.Instance.NextRefreshNeedGemCount)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyAngellShopRefresh();
            ShowShaLou();
        }
    }

    public void ApplyAngellShopBuyItem(int nItemID)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyAngellShopBuyItem(nItemID);
            ShowShaLou();
        }
    }

    /// <summary>
    /// Each treasure-shop item may be bought once.
    /// </summary>
    public void ApplyTreasureAmazShopBuyItem(int nItemID)
    {
        if (boughtItemIdSet.Contains(nItemID))
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ApplyTreasureAmazShopBuyItem(nItemID);
            ShowShaLou();
        }
    }

    /// <summary>
    /// Game's handler for the altar operation's reply (network thread).
    /// </summary>
    public void OnAngellResponse(OperationResponse r)
    {
        object code;
        bool ok = r.Parameters != null && r.Parameters.TryGetValue((byte)AngellParameters.ReturnCode, out code)
            && code != null && Convert.ToByte(code) == (byte)AngellReturnCode.succeed;
        Game.Instance.AddNewEvent(ok ? GameETypes.Angell_Combat : GameETypes.Angell_Error, new object[] { r.Parameters });
    }

    static int ToInt(Dictionary<byte, object> reply, AngellParameters key, int missing)
    {
        object value;
        return reply.TryGetValue((byte)key, out value) && value != null ? Convert.ToInt32(value) : missing;
    }

    void OnGameEventHander(GameEventArgs args)
    {
        if (args.Type != GameETypes.Angell_Combat && args.Type != GameETypes.Angell_Error)
        {
            return;
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        Dictionary<byte, object> reply = (Dictionary<byte, object>)args.args[0] ?? new Dictionary<byte, object>();
        if (args.Type == GameETypes.Angell_Error)
        {
            // The refusal's text is keyed on its name, e.g. "NoCombatCount".
            UIFontEffectManager.AddFontEffect(((AngellReturnCode)ToInt(reply, AngellParameters.ReturnCode, 0)).ToString(), null, true);
            return;
        }
        switch ((AngellRequestCode)ToInt(reply, AngellParameters.RequestCodeType, 0))
        {
            case AngellRequestCode.Angell_OpenUI:
            case AngellRequestCode.Angell_ResetTime:
            case AngellRequestCode.Angell_BuyCount:
            case AngellRequestCode.Angell_GetCount:
                {
                    nUseCombatCount = ToInt(reply, AngellParameters.CombatCount, nUseCombatCount);
                    nBuyCombatCount = ToInt(reply, AngellParameters.BuyCombatCount, nBuyCombatCount);
                    nCoolingTime = ToInt(reply, AngellParameters.ResidueSeconds, nCoolingTime);
                    ArchangelFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ARCHANGE_FRAME) as ArchangelFrame;
                    if (frame == null || !frame.bActive)
                    {
                        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ARCHANGE_FRAME);
                        frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ARCHANGE_FRAME) as ArchangelFrame;
                    }
                    if (frame != null)
                    {
                        frame.SetArChangeFrame();
                    }
                }
                break;
            case AngellRequestCode.Angell_GetRole:
                // The opponent found is fought.
                ArenaManager.MyArenaManager.ApplyDuel(Convert.ToInt64(reply[(byte)AngellParameters.RoleID]), PKType.PK_Angell);
                break;
            case AngellRequestCode.Angell_CombatEnd:
                // The fight's record is kept: its result shows, with the item it won.
                nGetItemID = ToInt(reply, AngellParameters.GiftID, -1);
                if (ArenaManager.MyArenaManager.onEndBattle != null)
                {
                    ArenaManager.MyArenaManager.onEndBattle(ToInt(reply, AngellParameters.IsWin, 0) == 1 ? PkResult.Result_Win : PkResult.Result_Lost);
                }
                break;
            case AngellRequestCode.AngellShop_OpenUI:
            case AngellRequestCode.AngellShop_Refresh:
            case AngellRequestCode.AngellShop_Buy:
                // the buy's answer, as the opening's, carries the shop's list: a bought item at 0
                {
                    Dictionary<int, int> items = new Dictionary<int, int>();
                    object list;
                    if (reply.TryGetValue((byte)AngellParameters.ShopItemList, out list) && list is Hashtable)
                    {
                        foreach (System.Collections.DictionaryEntry e in (Hashtable)list)
                        {
                            items[Convert.ToInt32(e.Key)] = Convert.ToInt32(e.Value);
                        }
                    }
                    AngellShopManager.Instance.SetItems(items);
                    AngellShopManager.Instance.SetRefreshCount(ToInt(reply, AngellParameters.ShopRefreshCount, 0));
                    AngellShopManager.Instance.SetRemainTime(ToInt(reply, AngellParameters.ResidueSeconds, 60));
                }
                break;
            case AngellRequestCode.BaoXiangShop_Buy:
                boughtItemIdSet.Add(ToInt(reply, AngellParameters.BuyItemID, -1));
                AngellShopManager.Instance.RefreshTreasureBoxAmazShopItems();
                break;
        }
    }
}
