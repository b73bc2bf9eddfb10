/*
 * Groups the gem-for-gold exchange, world-tree purchase, login gift, treasure-god roll, login
 * chest, invite and praise features behind one lazily created singleton. Most actions first check
 * local limits. When the network is up, they send a NetLogic request and show a tip or call
 * onShaLou(true). OnGameEventHander is subscribed once in Init and turns game events into the
 * public voidDelgate callbacks that other code assigns. Offline, the exchange and login gift paths
 * change Hero.MyHero directly and post the UI event themselves. Several counts live on
 * Hero.MyHero, and both gain formulas write the shared Num1–Num4 fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ExitGames.Client.Photon;

public class ExchangeManager
{
    public delegate void voidDelgate();

    const int ExchangeNeedGem = 2;
    const int ExchangeAddGem = 2;
    /// <summary>
    /// Exchange count at which the cost row stops following the count; it is also the minimum hero
    /// level for the gold and gem lack prompts.
    /// </summary>
    const int ExchangeBaseTime = 10;

    /// <summary>
    /// Scratch coefficients that ExchangeGainThisTime and WorldTreeGainThisTime overwrite on every
    /// read, so these initial values never reach either formula.
    /// </summary>
    private float Num1 = 0;
    private float Num2 = 0;
    private float Num3 = 2000;
    private float Num4 = 40000;

    /// <summary>
    /// Invoked by OnGameEventHander on UI_EXCHANGEUI; onFinishWorldTree and onFirstExchange fire on
    /// the same event.
    /// </summary>
    public voidDelgate onFinishExchange;
    public voidDelgate onFinishWorldTree;
    public voidDelgate onGetLoginGift;
    public voidDelgate onExchangeCritical;
    public voidDelgate onFirstExchange;
    public List<ExchangeCriticalInfo> m_CriInfo = new List<ExchangeCriticalInfo>();

    public const int LoginGiftID = 2001;
    /// <summary>
    /// A count at or above this hides the gift, except that a count of zero is always claimable.
    /// </summary>
    public const int LoginGiftMaxNum = 5;

    public int LoginGiftNum
    {
        get { return Hero.MyHero.LoginGiftNum; }
        set { Hero.MyHero.LoginGiftNum = value; }
    }

    /// <summary>
    /// Moment when the next login gift becomes claimable: the adjusted local now is subtracted from
    /// it, so a future value means waiting. Null hides the gift unless the count is zero.
    /// </summary>
    public DateTime? LastGotGiftTime;

    /// <summary>
    /// Decision order: a count of zero is claimable without any time check. Otherwise a null time,
    /// a count missing from LoginGift.dic, or a count of LoginGiftMaxNum or more hides it.
    /// Otherwise it is claimable once now reaches LastGotGiftTime and shown before that. Example:
    /// count 2 with the time 30 s ahead gives loginGift_Show.
    /// </summary>
    public LoginGiftStatus LoginGiftState
    {
        get
        {
            if(LoginGiftNum == 0)
                return LoginGiftStatus.loginGift_CanGet;
            if ( LastGotGiftTime != null )
            {
                if (LoginGift.dic.ContainsKey(LoginGiftNum) && LoginGiftNum < LoginGiftMaxNum)
                {
                    TimeSpan timeSpan = (DateTime)LastGotGiftTime - LocalTimeAdjustment.Localtimeadjustment.Now;
                    if (timeSpan.TotalSeconds <= 0)
                    {
                        return LoginGiftStatus.loginGift_CanGet;
                    }
                    else
                    {
                        return LoginGiftStatus.loginGift_Show;
                    }
                }   
                else
                {
                    return LoginGiftStatus.loginGift_Hide;
                }
            }
            else
            {
                return LoginGiftStatus.loginGift_Hide;
            }
        }
    }

    /// <summary>
    /// Resets only the login gift count and time, the treasure-god open flag and PublishTime;
    /// exchange, world-tree, chest and invite state keep their values.
    /// </summary>
    public void Clean()
    {
        LoginGiftNum = 0;
        LastGotGiftTime = null;

        m_bTreasureGodOpen = false;
        PublishTime = null;
    }


    /// <summary>
    /// The VIP level's allowance from VIP.dic minus the count already used on Hero.MyHero. Example:
    /// allowance 10 with 3 used gives 7.
    /// </summary>
    public int ExchangeLeftTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ExchangeTime - Hero.MyHero.ExchangeTime;
        }
    }
    public int ExchangeMaxTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ExchangeTime;
        }
    }
    public int ExchangeTime
    {
        get { return Hero.MyHero.ExchangeTime; }
    }

    /// <summary>
    /// Gem cost of the next exchange, read from the Exchange_Cost row. Counts 0 to 9 use their own
    /// index, 10 to 18 share index 10, and 19 or more use index 11. Example: with 12 exchanges
    /// done, index 10 is used. A negative count matches no branch and costs 0.
    /// </summary>
    public int ExchangeNeedGemThisTime
    {
        get
        {
            int iNum = 0;
            int iTime = Hero.MyHero.ExchangeTime;
            if (iTime <= 9)
            {
                iNum = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Cost, iTime);
            }
            else if (iTime >= ExchangeBaseTime && iTime <= (ExchangeBaseTime + 8))
            {
                iNum = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Cost, ExchangeBaseTime);
            }
            else if (iTime >= (ExchangeBaseTime + 9))
            {
                iNum = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Cost,
                    (ExchangeBaseTime + 1));
            }
            return iNum;
        }
    }
    /// <summary>
    /// Gold per exchange: a cubic in hero level with coefficients 0 to 3 of Exchange_Conf,
    /// truncated down to a multiple of 100. Example: a raw 12345 becomes 123.45, then 123, then
    /// 12300. It does not depend on the exchange count.
    /// </summary>
    public int ExchangeGainThisTime
    {
        get
        {
            Num1 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Conf, 0);
            Num2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Conf, 1);
            Num3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Conf, 2);
            Num4 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Exchange_Conf, 3);
            float lvl = Hero.MyHero.Level;

            float num = Num1 * lvl * lvl * lvl + Num2 * lvl * lvl + Num3 * lvl + Num4;
            num /= 100.0f;
            num = ((int)num) * 100;

            return (int)num;
        }
    }

    /// <summary>
    /// Called once from CreateInstance; another call would add the handler to the event a second
    /// time.
    /// </summary>
    public void Init()
    {
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    private static ExchangeManager mInstance;
    /// <summary>
    /// Every read goes through CreateInstance, so the first access builds and initialises the
    /// singleton.
    /// </summary>
    public static ExchangeManager MyExchangeManager
    {
        get
        {
            ExchangeManager.CreateInstance();
            return mInstance;
        }
    }
    
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ExchangeManager();
            mInstance.Init();
        }
    }

    /// <summary>
    /// Checks the remaining allowance first, then whether gems cover the next cost; a gem shortfall
    /// opens the gem prompt instead. Online, it sends request 17, shows the cost and increments the
    /// local count, without touching gems or gold here. Offline, it applies cost and gain to the
    /// hero and posts UI_EXCHANGEUI so the callbacks fire.
    /// </summary>
    public void Exchange()
    {
        if (ExchangeLeftTime <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughtExchangeTime", null, true);
            return;
        }

        if (Hero.MyHero.Gem - ExchangeNeedGemThisTime < 0)
        {
            MyExchangeManager.OnGemLack();
        }
        else
        {
            if (Game.Instance.NetWorkOk())
            {
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
                NetLogic.Instance.CostMoneyAndOther(17);
                UIFontEffectManager.AddFontEffect("ExchangeTip",
                    new string[] { ExchangeNeedGemThisTime.ToString() }, true);

                // Incremented after the tip so the tip shows this exchange's cost rather than the
                // next one.
                Hero.MyHero.ExchangeTime++;
                Hero.PlaySound(218);
            }
            else
            {
                UIFontEffectManager.AddFontEffect("ExchangeTip", 
                    new string[] { ExchangeNeedGemThisTime.ToString() }, true);

                // Cost is read before the increment below, so the deduction uses this exchange's
                // tier.
                Hero.MyHero.Gem -= ExchangeNeedGemThisTime;
                Hero.MyHero.Gold += ExchangeGainThisTime;

                Hero.MyHero.ExchangeTime++;

                Game.Instance.AddNewEvent(GameETypes.UI_EXCHANGEUI, null);
            }
        }
    }

    /// <summary>
    /// Heroes below level ExchangeBaseTime (10) get no prompt; otherwise an OK message box is shown
    /// with ShowExchangeFrame as its callback.
    /// </summary>
    public void OnGoldLack()
    {
        if (Hero.MyHero.Level < ExchangeBaseTime)
        {
            return;
        }

        MessageBox.Show(
            "GoldLackTitle",
            "GoldLackTip",
            null,
            null,
            ShowExchangeFrame,
            null,
            true,
            MessageBox.MESSAGE_BOX_TYPE.OK,
            MessageBox.MESSAGE_TYPE.TIP);
    }

    public void ShowExchangeFrame(System.Object[] args)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHAGE_FRAME, null);
    }

    /// <summary>
    /// Same level gate as OnGoldLack, with ShowPaymentFrame as the callback.
    /// </summary>
    public void OnGemLack()
    {
        if (Hero.MyHero.Level < ExchangeBaseTime)
        {
            return;
        }

        MessageBox.Show(
            "GemLackTitle",
            "GemLackTip",
            null,
            null,
            ShowPaymentFrame,
            null,
            true,
            MessageBox.MESSAGE_BOX_TYPE.OK,
            MessageBox.MESSAGE_TYPE.TIP);
    }

    public void ShowPaymentFrame(System.Object[] args)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PAYMENT_FRAME, null);
    }
    
    /// <summary>
    /// Online with a non-negative count, it plays a sound and sends request 14 with arguments 0 and
    /// 4. Otherwise it grants LoginGiftID once per counted gift, passing the loop index to GetGift.
    /// It then resets the count to 0 and posts UI_LOGINGIFTUI so onGetLoginGift fires.
    /// </summary>
    public void GetLoginGift()
    {
        if(LoginGiftNum>=0 && Game.Instance.NetWorkOk())
        {
            Hero.PlaySound(217);
            NetLogic.Instance.CostMoneyAndOther(14, 0, 4);
        }
        else
        {
            for (int i = 0; i < LoginGiftNum; i++)
            {
                GiftManager.MyGiftManager.GetGift(i, LoginGiftID, 4);
            }
            LoginGiftNum = 0;
            Game.Instance.AddNewEvent(GameETypes.UI_LOGINGIFTUI, null);
        }
    }

    /// <summary>
    /// Countdown built with the same checks as LoginGiftState; it returns TimeSpan.Zero when the
    /// gift is claimable, hidden, or has no time set.
    /// </summary>
    public TimeSpan GetGiftLeftTime()
    {
        if (LastGotGiftTime != null)
        {
            if (LoginGift.dic.ContainsKey(LoginGiftNum) && LoginGiftNum < LoginGiftMaxNum)
            {
                TimeSpan timeSpan = (DateTime)LastGotGiftTime - LocalTimeAdjustment.Localtimeadjustment.Now;
                if (timeSpan.TotalSeconds > 0)
                {
                    return timeSpan;
                }
            }
        }
                    
        return TimeSpan.Zero;
    }

    /// <summary>
    /// Looks up the gift for the current count and gets its text from GiftManager. The result stays
    /// empty when the count has no entry or has reached LoginGiftMaxNum.
    /// </summary>
    public string GetLoginGiftDesc()
    {
        string desc = string.Empty;
        if (LoginGift.dic.ContainsKey(LoginGiftNum) && LoginGiftNum < LoginGiftMaxNum)
        {
            int giftid = LoginGift.dic[LoginGiftNum].GiftID;
            desc = GiftManager.MyGiftManager.GetGiftDesc(giftid);

            // Each listed activity whose config has type 13 and subtype 2 appends "ex" once, so
            // two such activities give "exex".
            foreach (SingleActivity activity in ActivityManager.MyActivityManager.m_Activities)
            {
                if (ActivityConfig.dic.ContainsKey(activity.m_nID) && ActivityConfig.dic[activity.m_nID].nType == 13 && ActivityConfig.dic[activity.m_nID].nSubType == 2)
                {
                    desc = desc + "ex";
                }
            }
        }
        return desc;
    }

    #region WorldTree
    /// <summary>
    /// Uses so far; m_nWorldTreeLeftTime subtracts it from the fixed maximum of 5, and
    /// ExchangeWorldTree reads it without updating it.
    /// </summary>
    public int m_nWorldTreeTime = 0;
    /// <summary>
    /// Time.time when the cooldown began, where 0 means no cooldown. m_fWorldTreeCDTime is the
    /// cooldown length in seconds, 600 by default.
    /// </summary>
    public float m_fWorldTreeCDBegin = 0;
    public float m_fWorldTreeCDTime = 10 * 60;

    public int m_nWorldTreeMaxTime
    {
        get
        {
            return 5;
        }
    }

    public int m_nWorldTreeLeftTime
    {
        get { return m_nWorldTreeMaxTime - m_nWorldTreeTime; }
    }

    public int m_nWorldTreeNeedMoney
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WorldTree_Nums, 0);
        }
    }

    /// <summary>
    /// Seconds of cooldown left. Example: begin 100, length 600 and now 400 give 300; at 700 or
    /// later the result is 0.
    /// </summary>
    public float m_WorldTreeCD
    {
        get
        {
            if (m_fWorldTreeCDBegin == 0)
            {
                return 0;
            }
            else if (UnityEngine.Time.time - m_fWorldTreeCDBegin < m_fWorldTreeCDTime)
            {
                return m_fWorldTreeCDTime - (UnityEngine.Time.time - m_fWorldTreeCDBegin);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// A cubic in hero level with coefficients 1 to 4 of WorldTree_Nums (coefficient 0 is the
    /// cost), truncated to int without rounding to hundreds. It overwrites the Num fields shared
    /// with ExchangeGainThisTime.
    /// </summary>
    public int WorldTreeGainThisTime
    {
        get
        {
            Num1 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WorldTree_Nums, 1);
            Num2 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WorldTree_Nums, 2);
            Num3 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WorldTree_Nums, 3);
            Num4 = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_WorldTree_Nums, 4);

            float lvl = Hero.MyHero.Level;
            float num = Num1 * lvl * lvl * lvl + Num2 * lvl * lvl + Num3 * lvl + Num4;

            return (int)num;
        }
    }

    /// <summary>
    /// Checks cooldown, then remaining uses, then gold against the cost, showing a tip and stopping
    /// at the first failure. Online, it sends request 38 and shows the cost. Offline, nothing
    /// happens, and this method changes no counters itself.
    /// </summary>
    public void ExchangeWorldTree()
    {
        if (m_WorldTreeCD > 0)
        {
            UIFontEffectManager.AddFontEffect("WTCooldownTime", null, true);
            return;
        }

        if (m_nWorldTreeLeftTime <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughtWTTime", null, true);
            return;
        }

        if (Hero.MyHero.Gold < m_nWorldTreeNeedMoney)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true);
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(38);
            UIFontEffectManager.AddFontEffect("WTTip", new string[] {m_nWorldTreeNeedMoney.ToString()},
                true);
            Hero.PlaySound(218);
        }
        else
        {
            return ;
        }
    }

    #endregion

    #region TreasureGod
    /// <summary>
    /// Length of nParam on the config with id m_nTreasureGodID, or 0 if that config is absent.
    /// </summary>
    public int m_nMaxTreasureLevel
    {
        get
        {
            if (ActivityConfig.dic.ContainsKey(m_nTreasureGodID))
            {
                return ActivityConfig.dic[m_nTreasureGodID].nParam.Length;
            }
            return 0;
        }
    }

    public int m_nTreasurLeftTime
    {
        get
        {
            return m_nMaxTreasureLevel - m_nTreasureLevel;
        }
    }

    public static int m_nTreasureGodID = 999;

    public bool m_bTreasureGodOpen = false;

    public int m_nTreasureLevel = 0;
    /// <summary>
    /// Read on TreasureGod_GetResult: above 0 fires onGotTreasureResult, otherwise
    /// onResreshTreasure.
    /// </summary>
    public int m_nTreasurResult = 0;

    public voidDelgate onOpenTreasureGodUI;
    public voidDelgate onGotTreasureResult;

    public voidDelgate onResreshTreasure;
    public voidDelgate onResreshTreasureInfo;
    public voidDelgate onTreasureOpenOrNot;

    /// <summary>
    /// Online, it requests UI info with arguments 2 and -1 and calls onShaLou(true) if set. The
    /// open and refresh callbacks run when TreasureGod_GetPlayerInfo arrives.
    /// </summary>
    public void OpenTreasureGodUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CommonGetUIInfoEvent(2, -1);

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    /// <summary>
    /// Time until the activity's m_EndTime by the adjusted clock; it can be negative after the end
    /// and is zero when the activity is not listed.
    /// </summary>
    public TimeSpan GetTreasureGodLeftTime()
    {
        if (ActivityManager.MyActivityManager.m_ActivitiesAll.ContainsKey(m_nTreasureGodID))
        {
            return (DateTime)ActivityManager.MyActivityManager.m_ActivitiesAll[m_nTreasureGodID].m_EndTime - LocalTimeAdjustment.Localtimeadjustment.Now;
        }
        return TimeSpan.Zero;
    }

    /// <summary>
    /// Returns the nParam entry for the current level from the first type-7 config met while
    /// enumerating ActivityConfig.dic. It gives 0 with no type-7 config or once the level reaches
    /// m_nMaxTreasureLevel.
    /// </summary>
    public int GetTreasureNeedGem()
    {
        foreach (int id in ActivityConfig.dic.Keys)
        {
            if (ActivityConfig.dic[id].nType == 7 && m_nTreasureLevel < m_nMaxTreasureLevel)
            {
                return ActivityConfig.dic[id].nParam[m_nTreasureLevel];
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as GetTreasureNeedGem but reads nGiftID at twice the level, so levels 0, 1 and 2
    /// map to entries 0, 2 and 4.
    /// </summary>
    public int GetTreasureGetGem()
    {
        foreach (int id in ActivityConfig.dic.Keys)
        {
            if (ActivityConfig.dic[id].nType == 7 && m_nTreasureLevel < m_nMaxTreasureLevel)
            {
                return ActivityConfig.dic[id].nGiftID[m_nTreasureLevel * 2];
            }
        }

        return 0;
    }

    /// <summary>
    /// The gem check runs first, and once all levels are used the cost reads as 0, so the level
    /// check is what stops the roll. The roll-start request is sent only when online.
    /// </summary>
    public void TreasureRollBegin()
    {
        if (Hero.MyHero.Gem < GetTreasureNeedGem())
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true);
            return;
        }

        if (m_nTreasureLevel >= m_nMaxTreasureLevel)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughTreasureGodTime", null, true);
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetTreasureReward(true);
        }
    }

    /// <summary>
    /// Sends the roll-end request, then asks for fresh UI info with the same arguments as
    /// OpenTreasureGodUI.
    /// </summary>
    public void TreasureRollEnd()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetTreasureReward(false);
            NetLogic.Instance.CommonGetUIInfoEvent(2, -1);

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public List<TreasurePlayerInfo> m_Info = new List<TreasurePlayerInfo>();

    /// <summary>
    /// Writes m_Info to a per-role file under persistentDataPath, deleting any existing file first,
    /// one serialized entry per line. LoadTreasureInfo reads it back line by line, so each
    /// serialized entry has to fit on one line.
    /// </summary>
    public void SaveTreasureInfo()
    {
        string path = Application.persistentDataPath + "//" + Hero.MyHero.myRoleData.RoleID.ToString() + "TreasureInfo";
        FileInfo fileinfo = new FileInfo(path);
        if (fileinfo.Exists)//存在
        {
            File.Delete(path);
        }

        StreamWriter sw = fileinfo.CreateText();
        foreach (TreasurePlayerInfo info in m_Info)
        {
            TreasurePlayerInfo temInfo = info;
            string data = XMLController.m_Instance.SerializeObject(temInfo, typeof(TreasurePlayerInfo));
            sw.WriteLine(data);
        }
        sw.Close();
    }

    public void LoadTreasureInfo()
    {
        string path = Application.persistentDataPath + "//" + Hero.MyHero.myRoleData.RoleID.ToString() + "TreasureInfo";
        if (!File.Exists(path))
            return;

        StreamReader sr = File.OpenText(path);

        // Reached only when the file exists, so a missing file keeps the current list.
        m_Info.Clear();
        while (true)
        {
            string data = sr.ReadLine();
            if (data == null)
                break;

            // If the result is not a TreasurePlayerInfo, the as cast adds null.
            TreasurePlayerInfo tmpInfo = XMLController.m_Instance.DeserializeObject(data, typeof(TreasurePlayerInfo)) as TreasurePlayerInfo;
            m_Info.Add(tmpInfo);
        }
        sr.Close();
    }

    #endregion

    #region LoginGamble
    public int m_nLoginContinueDays = 1;
    public int m_nLoginGambleLeftTime = 0;
    public int m_nOpenedChest = 0;
    public int m_nTodayGotChest = 0;

    /// <summary>
    /// Nine slots; m_nOpenedChest and m_nTodayGotChest hold one bit per slot index.
    /// </summary>
    public InvGameItem[] ItemInChest = new InvGameItem[9];

    public bool IsDouleItem
    {
        get
        {
            return Hero.MyHero.myRoleData.mVIPLevel >= 4;
        }
    }

    /// <summary>
    /// Tests bit index of the opened mask. Example: a mask of 5 (binary 101) marks chests 0 and 2.
    /// </summary>
    public bool Opened(int index)
    {
        return ((m_nOpenedChest >> index) & 1) == 1;
    }

    public bool TodayGot(int index)
    {
        return ((m_nTodayGotChest >> index) & 1) == 1;
    }

    public voidDelgate onOpenLoginGambleFrame;
    public void ApplyOpenLGUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.OpenDayGiftUI();
        }
    }

    public voidDelgate onGotLoginGambleItem;
    public voidDelgate onGotAllAwardItem;
    public intDelgate onGotAwardItem;
    public delegate void intDelgate(int index);
    /// <summary>
    /// Stops with a tip when no attempts are left and sends the index as a byte when online.
    /// onShaLou(true) is called whether or not the request was sent.
    /// </summary>
    public void ApplyGetLGAward(int index)
    {
        if (m_nLoginGambleLeftTime <= 0)
        {
            UIFontEffectManager.AddFontEffect("LoginGambleTimeNull", null, true);
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetDayGift((byte)index);
        }

        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
    }
    #endregion

    #region Invite
    public string InviteCode = string.Empty;
    public string useKey = string.Empty;
    public byte wardstatus = 0;
    public string phone = string.Empty;

    public GiftStatus m_BeInviteGift = GiftStatus.Gift_CanGet;
    public int[] m_nInvitedPlayer = new int[5] { 0, 0, 0 ,0, 0};

    public int[] m_nMobileInPlayer = new int[3] { 0, 0, 0 };

    /// <summary>
    /// Indexed by ApplyUseOtherKey(int, int) when invite is 1, so index must be 0 to 4.
    /// </summary>
    public GiftStatus[] m_InviteGift = new GiftStatus[5] {GiftStatus.Gift_CanGet, GiftStatus.Gift_CanGet, GiftStatus.Gift_CanGet, GiftStatus.Gift_CanGet, GiftStatus.Gift_CanGet };

    public voidDelgate onOpenInviteUI;
    public voidDelgate onRefreshInviteUI;
    public void ApplyOpenInviteUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetAskKeyInfo();
        }
    }

    /// <summary>
    /// Enforces the inclusive level range Num[1] to Num[2] only when GameDefine 49 exists. It also
    /// refuses once m_BeInviteGift is past Gift_CanGet in enum order.
    /// </summary>
    public void ApplyUseOtherKey(string key)
    {
        if (GameDefine.dic.ContainsKey(49))
        {
            if (Hero.MyHero.Level < (int)GameDefine.dic[49].Num[1] || Hero.MyHero.Level > (int)GameDefine.dic[49].Num[2])
            {
                UIFontEffectManager.AddFontEffect(string.Format(Localization.Localize("levelIsNotEnough"), GameDefine.dic[49].Num[1].ToString(), GameDefine.dic[49].Num[2].ToString()), null, true);
                return;
            }
        }

        if (m_BeInviteGift > GiftStatus.Gift_CanGet)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.UseAskKey(key);
        }
    }

    public void ApplyUsePhoneNum(string key)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.UpdatePhoneAskKey(key);
        }
    }

    /// <summary>
    /// With invite 0, m_BeInviteGift must be Gift_CanGet; with invite 1, m_InviteGift[index] must
    /// be. Any other invite value skips both checks, and both arguments are sent as bytes.
    /// </summary>
    public void ApplyUseOtherKey(int invite, int index=0)
    {
        if(invite == 0 && m_BeInviteGift != GiftStatus.Gift_CanGet)
        {
            return;
        }

        if(invite == 1 && m_InviteGift[index] != GiftStatus.Gift_CanGet)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetAskKeyWard((byte)invite, (byte)index);
        }
    }

    /// <summary>
    /// Online, stores the adjusted now in PlayerPrefs under PublishTime, then posts the localized
    /// PublishCode text with InviteCode on chat channel type 1. The sender mark carries a VIP tag
    /// only above VIP level 0, followed by the hero name in markup.
    /// </summary>
    public void ApplyPublish()
    {
        if (Game.Instance.NetWorkOk())
        {
            PlayerPrefs.SetString("PublishTime", LocalTimeAdjustment.Localtimeadjustment.Now.ToString());

            byte ChanelType = 1;

            string strChatContext = string.Format(Localization.instance.Get("PublishCode"), InviteCode);

            //标记V
            string playerMark = string.Empty;
            if (Hero.MyHero.myRoleData.mVIPLevel > 0)
            {
                playerMark = "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel.ToString() + "[-]";
            }
            playerMark += "#2<1," + Hero.MyHero.Name + ">" + "[00d2ff]" + Hero.MyHero.Name + "[-]" + "#";

            NetLogic.Instance.Chat(ChanelType, strChatContext, playerMark, string.Empty, null, true);
        }
    }
    #endregion


    #region Praise

    public GiftStatus m_PraiseGift = GiftStatus.Gift_CanGet;

    /// <summary>
    /// Rolled anew on each read, so two reads can disagree. It is false once the gift is past
    /// Gift_CanGet or the level is outside coefficients 0 and 1 inclusive; otherwise coefficient 2
    /// sets the chance. Example: 30 passes for 30 of the values 0 to 99 that Random.Range(0, 100)
    /// returns.
    /// </summary>
    public bool m_bShowPraiseUI
    {
        get
        {
            if (m_PraiseGift > GiftStatus.Gift_CanGet)
            {
                return false;
            }
            int Min = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 0);
            int Max = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 1);
            if (Hero.MyHero.Level >= Min && Hero.MyHero.Level <= Max)
            {
                float rand = UnityEngine.Random.Range(0, 100);
                int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 2);
                if (rand < num)
                {
                    return true;
                }
            }
            return false;
        }
    }


    public voidDelgate onShowPraiseBtn;
    public voidDelgate onOpenPraiseUI;
    public voidDelgate onRefreshPraiseUI;

    /// <summary>
    /// Sends PublicDataUpdate(1, 0) only while the gift is Gift_CanGet and the network is up.
    /// </summary>
    public void ApplyGetPraiseGift()
    {
        if(m_PraiseGift != GiftStatus.Gift_CanGet)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PublicDataUpdate(1, 0);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    /// <summary>
    /// Online, it first sends PublicDataUpdate(0, 0) if the gift is still claimable. It then opens
    /// the URL LoginInfo holds under a key built from m_Publish and ClientType, opening nothing
    /// when the lookup is null.
    /// </summary>
    public void DoPraise()
    {
        if (Game.Instance.NetWorkOk())
        {
            if (m_PraiseGift == GiftStatus.Gift_CanGet)
            {
                NetLogic.Instance.PublicDataUpdate(0, 0);

                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
            }
            string key = "PraiseOpenUrl" + Game.Instance.m_Publish.ToString() + Game.Instance.ClientType.ToString();
            string toOpenURL = LoginInfo.Instance.Get(key);
            if (toOpenURL != null)
            {
                Application.OpenURL(toOpenURL);
            }
        }
    }

    #endregion



    /// <summary>
    /// Cleared by Clean; ApplyPublish stores its time in PlayerPrefs, not here.
    /// </summary>
    private DateTime? PublishTime = null;


    /// <summary>
    /// Routes game events to the callbacks, skipping null ones and ignoring unlisted types;
    /// UI_EXCHANGEUI fires three callbacks in a fixed order.
    /// </summary>
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.UI_EXCHANGEUI:
                if (onFinishExchange != null)
                {
                    onFinishExchange();
                }
                if (onFinishWorldTree != null)
                {
                    onFinishWorldTree();
                }

                if (onFirstExchange != null)
                {
                    onFirstExchange();
                }
                break;
            case GameETypes.UI_LOGINGIFTUI:
                if (onGetLoginGift != null)
                {
                    onGetLoginGift();
                }
                break;
            #region TreasureGod 
            case GameETypes.TreasureGod_GetResult:
                {
                    if (m_nTreasurResult > 0)
                    {
                        if (onGotTreasureResult != null)
                        {
                            onGotTreasureResult();
                        }
                    }
                    else
                    {
                        if (onResreshTreasure != null)
                        {
                            onResreshTreasure();
                        }
                    }
                    break;
                }
            case GameETypes.TreasureGod_GetPlayerInfo:
                {
                    if (onOpenTreasureGodUI != null)
                    {
                        onOpenTreasureGodUI();
                    }
                    if (onResreshTreasureInfo != null)
                    {
                        onResreshTreasureInfo();
                    }
                    break;
                }
            case GameETypes.TreasureGod_GetStatus:
                {
                    if (onTreasureOpenOrNot != null)
                    {
                        onTreasureOpenOrNot();
                    }
                    break;
                }
            #endregion
            default:
                break;
        }
    }
}
