/*
 * Decodes server replies that arrive as Photon Hashtables keyed by small byte codes, writes their
 * values into shared managers (arena, exchange, VIP, mine, copy, gamble), and then raises Game
 * events so listeners refresh. Two dispatchers, DoHoleBattleWork and ShiLianDo, read a
 * sub-protocol byte from key 1 and pass the whole table to a handler. UpdateLoginInfo spreads one
 * login table across many managers and hands parts of it to GetFuwenOpenInfo and
 * UpdatePlatformReward. The mine handlers share MineManager.m_MineArea and MyMine, and they store
 * the player's own spot in both. Two private helpers read the running Android package's first
 * signing certificate over JNI and cut a substring out of its public key text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Principal;
using Random = UnityEngine.Random;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Object = UnityEngine.Object;
 
public partial class GlobalTools
{
    ///获取apk签名
    private byte[] GetApkSignature()
    {
        // Goes over the JNI bridge from UnityPlayer's current activity to its PackageManager and
        // asks for the running package's info with the GET_SIGNATURES flag. It returns the raw
        // bytes of the first signature, or null when the array is missing or empty. Every step
        // goes through AndroidJavaClass, so it only runs in an Android player.
        AndroidJavaClass cls_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = cls_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject PackageManager = obj_Activity.Call<AndroidJavaObject>("getPackageManager");
        string PackageName = obj_Activity.Call<string>("getPackageName");
        int signatures = PackageManager.GetStatic<int>("GET_SIGNATURES");
        AndroidJavaObject PackageInfo = PackageManager.Call<AndroidJavaObject>("getPackageInfo", PackageName, signatures);
        AndroidJavaObject[] Signatures = PackageInfo.Get<AndroidJavaObject[]>("signatures");
        // Only the first signature is used, and any further signers are ignored.
        if (Signatures != null && Signatures.Length > 0)
            return Signatures[0].Call<byte[]>("toByteArray");
        return null;
    }

    /// <summary>
    /// Parses the bytes from GetApkSignature as an X.509 certificate through
    /// java.security.cert.CertificateFactory, takes the certificate's public key, and returns part
    /// of that key's toString text. It returns null when there is no signature or when either
    /// marker word is missing.
    /// </summary>
    private string GetApkPublicKey()
    {
        byte[] ra = GetApkSignature();
        if (ra != null)
        {
            AndroidJavaClass certificateFactory_cls = new AndroidJavaClass("java.security.cert.CertificateFactory");
            AndroidJavaObject certificateFactory_obj = certificateFactory_cls.CallStatic<AndroidJavaObject>("getInstance", "X.509");
            AndroidJavaObject byteArrayInputStream = new AndroidJavaObject("java.io.ByteArrayInputStream", ra);
            AndroidJavaObject certificate = certificateFactory_obj.Call<AndroidJavaObject>("generateCertificate", byteArrayInputStream);
            AndroidJavaObject publicKey = certificate.Call<AndroidJavaObject>("getPublicKey");
            string tempStr = publicKey.Call<String>("toString");
            // The text is wrapped in a java.lang.String object so that indexOf and substring run
            // with Java semantics on the JVM side.
            AndroidJavaObject toStringObj = new AndroidJavaObject("java/lang/String", tempStr);
            int indexA = toStringObj.Call<int>("indexOf", "modulus");
            int indexB = toStringObj.Call<int>("indexOf", "public");
            if (indexA >= 0 && indexB >= 0)
            {
                // Java substring takes a start index that is included and an end index that is
                // excluded. The start skips the seven letters of the first marker plus one more
                // character, and the end stops before the character just ahead of the second
                // marker. For example, markers found at 10 and 50 give characters 18 through 48.
                return toStringObj.Call<string>("substring", indexA + 8, indexB - 1);
            }
        }
        return null;
    }

    //更新前10排名
    public void GetTop10PkList(Hashtable htList)
    {
        // A null table leaves the ranking untouched and raises no event.
        if (htList == null)
            return;


        // The rank is the zero-based enumeration position plus one, so the nth entry enumerated
        // goes to m_HeroPlayer[n] with m_nRank n+1, following whatever order the table enumerates
        // in.
        int index = 0;
        Hashtable info = (Hashtable)htList[(byte)0];
        foreach (System.Collections.DictionaryEntry de in info)
        {
            Hashtable child = (Hashtable)de.Value;
            // Each entry is a nested table: key 1 is the id (long), 2 the name, 5 fight power, 6
            // level and 7 player type. The direct casts throw if a field holds another type.
            long HeroID = (long)child[(byte)1];
            string HeroName = (string)child[(byte)2];
            int HeroLv = (int)child[(byte)6];
            int HeroPower = (int)child[(byte)5];
            int playerType = (int)child[(byte)7];

            PKPlayerInfo pkPlayerInfo = new PKPlayerInfo();

            pkPlayerInfo.m_nPlayerID = HeroID;
            pkPlayerInfo.m_PlayerName = HeroName;
            pkPlayerInfo.m_nPlayerLevel = HeroLv;
            pkPlayerInfo.m_nFightPower = HeroPower;
            pkPlayerInfo.m_nPlayerType = playerType;
            pkPlayerInfo.m_nRank = index + 1;

            ArenaManager.MyArenaManager.m_HeroPlayer[index] = pkPlayerInfo;
            index++;
        }



        // The event is raised only after every entry has been stored, so handlers see the complete
        // list.
        Game.Instance.AddNewEvent(GameETypes.ArenaManager_GetHeroPlayer, null);
    }

    //登陆信息更新
    public void UpdateLoginInfo(Hashtable htList)
    {
        // Keys 1 and 3 are read without a presence check, while keys 4 to 22 are each optional.
        // Absent integers default to 0. Plain integers are collected first and written to their
        // managers further down. Nested sections (wings, share state, phone, guild button, binding
        // flag, copy purchases) are applied as they are read. UI_LOGINGIFTUI is raised last.
        if (htList == null)
        {
            return;
        }

        int NowLoginGiftNum = (int)htList[(byte)1];
        long nLastTime = (long)htList[(byte)3];

        int TotalPayGiftNum = 0;
        if (htList.ContainsKey((byte)4) == true)
            TotalPayGiftNum = (int)htList[(byte)4];

        int nDailyGift = 0;
        if (htList.ContainsKey((byte)5) == true)
            nDailyGift = (int)htList[(byte)5];

        int nVIPExp = 0;
        if (htList.ContainsKey((byte)6) == true)
            nVIPExp = (int)htList[(byte)6];


        int nAnyMail = 0;
        if (htList.ContainsKey((byte)7) == true)
            nAnyMail = (int)htList[(byte)7];

        int nPayGiftState = 0;
        if (htList.ContainsKey((byte)8) == true)
            nPayGiftState = (int)htList[(byte)8];

        int nTreeTime = 0;
        if (htList.ContainsKey((byte)9) == true)
            nTreeTime = (int)htList[(byte)9];


        int nMultiStatus = 0;
        if (htList.ContainsKey((byte)10) == true)
            nMultiStatus = (int)htList[(byte)10];

        // 添加读取玩家渡劫属性点信息
        int nPureExp = 0;
        if (htList.ContainsKey((byte)11) == true)
            nPureExp = (int)htList[(byte)11];


        int LimitedPureLv = 0;
        if (htList.ContainsKey((byte)12) == true)
            LimitedPureLv = (int)htList[(byte)12];


        Hashtable WingData = null;
        if (htList.ContainsKey((byte)13) == true)
            WingData = (Hashtable)htList[(byte)13];

        // Wing section: key 0 is the wing id, key 1 a visibility byte where any non-zero value
        // means shown, and key 2 an array of item ids. Each id is equipped with count 1, and ids
        // for which createNewItem returns null are skipped.
        if (WingData != null)
        {
            int nWingID = (int)WingData[(byte)0];
            byte bShow = (byte)WingData[(byte)1];
            int[] WingData1 = (int[])WingData[(byte)2];

            WingManager.MyWingManager.m_nWingID = nWingID;
            WingManager.MyWingManager.m_bShow = Convert.ToBoolean(bShow);

            for (byte nSlotIndex = 0; nSlotIndex < WingData1.Length; nSlotIndex++)
            {
                InvGameItem it = InvGameItem.createNewItem(WingData1[nSlotIndex], 1, 0);
                if (it != null)
                    WingManager.MyWingManager.Equip(it, -1);
            }
        }

        // Share state under key 17 reads byte slots 0 to 5. Slot 0 becomes the praise gift status
        // cast to GiftStatus, and the rest go to ShareReceiveState flags and counters.
        if (htList.ContainsKey((byte)17))
        {
            Hashtable htPraiseInfo = (Hashtable)htList[(byte)17];
            byte PraiseStatus = (byte)htPraiseInfo[(byte)0];
            byte bShareSian = (byte)htPraiseInfo[(byte)1];
            ShareReceiveState.Instance.bShareSian = bShareSian;

            byte bShareFB = (byte)htPraiseInfo[(byte)2];
            ShareReceiveState.Instance.bShareFB = bShareFB;

            byte bInviteFB = (byte)htPraiseInfo[(byte)3];
            ShareReceiveState.Instance.bInviteFB = bInviteFB;
            //分享次数
            byte bShareFBCount = (byte)htPraiseInfo[(byte)4];
            ShareReceiveState.Instance.bShareFBCount = bShareFBCount;

            byte bShareSinaCount = (byte)htPraiseInfo[(byte)5];
            ShareReceiveState.Instance.bShareSinaCount = bShareSinaCount;

            ExchangeManager.MyExchangeManager.m_PraiseGift = (GiftStatus)PraiseStatus;
        }

        if (htList.ContainsKey((byte)18))
        {
            string phone = (string)htList[(byte)18];
            ExchangeManager.MyExchangeManager.phone = phone;
        }

        // The bool in key 21 is forwarded only when a guild button callback is subscribed;
        // otherwise it is dropped.
        if (htList.ContainsKey((byte)21))
        {
            // 添加刷新联盟主界面按钮的消息
            if (GuildManager.Instance.onRefreshGuildBtnSub != null)
                GuildManager.Instance.onRefreshGuildBtnSub((bool)htList[(byte)21]);
        }


        if (htList.ContainsKey((byte)22))
        {
            Game.Instance._hasbindfacebook = (byte)htList[(byte)22];
        }

        Hashtable htBuyInfo = null;
        if (htList.ContainsKey((byte)14) == true)
            htBuyInfo = (Hashtable)htList[(byte)14];

        int CopyBuyListCount = 0;
        // Copy purchase section under key 14: sub-tables are looked up by byte keys 0 through
        // Count-1. An entry is skipped when it does not have exactly three fields or when its copy
        // id (field 0) is not in m_SingleCopyStatus. Field 1 is the enter count and field 2 the
        // buy count.
        if (htBuyInfo != null)
        {
            CopyBuyListCount = htBuyInfo.Count;
            if (CopyBuyListCount > 0)
            {
                for (byte key = 0; key < CopyBuyListCount; key++)
                {
                    Hashtable ht = (Hashtable)htBuyInfo[key];
                    if (ht != null)
                    {
                        if (ht.Count != 3)
                            continue;
                        int id = (int)ht[(byte)0];
                        byte times = (byte)ht[(byte)1];
                        byte buytimes = (byte)ht[(byte)2];
                        if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(id))
                        {
                            Hero.MyHero.myRoleData.m_SingleCopyStatus[id].m_nBuyTime = buytimes;
                            Hero.MyHero.myRoleData.m_SingleCopyStatus[id].m_nEnterTime = times;

                            // Refresh runs once for each matched copy, not once after the loop.
                            HotchpotchManager.MyHotchpotchManager.Refresh();
                        }
                    }
                }
            }
        }


        MailBoxManager.MyMailBoxManager.NewMail = nAnyMail;

        // 每日签到奖励初始化
        ExchangeManager.MyExchangeManager.LastGotGiftTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        // The gift time is the current adjusted local time plus nLastTime seconds. For example,
        // nLastTime 3600 puts LastGotGiftTime one hour after now. The first assignment is needed
        // because AddSeconds is called on LastGotGiftTime.Value.
        ExchangeManager.MyExchangeManager.LastGotGiftTime = ExchangeManager.MyExchangeManager.LastGotGiftTime.Value.AddSeconds(nLastTime);
        // Only the low eight bits are kept, so 0x103 (259) becomes 3.
        ExchangeManager.MyExchangeManager.LoginGiftNum = NowLoginGiftNum & 0xff;

        VIPManager.MyVIPManager.m_nGotVIPGift = TotalPayGiftNum;
        // A value of 0, including the default when key 5 is absent, marks the daily VIP gift as
        // available.
        VIPManager.MyVIPManager.m_bIsCanGetDailyGift = (nDailyGift == 0);
        VIPManager.MyVIPManager.m_nVIPEXP = nVIPExp;

        PayGiftManager.MyPayGiftManager.m_FirstPayState = (GiftStatus)nPayGiftState;

        Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateFirstPayGift, null);

        ExchangeManager.MyExchangeManager.m_nWorldTreeTime = nTreeTime;
        // 添加玩家渡劫属性点数据 
        RefreshManager.MyRefreshManager.m_nPureExp = nPureExp;
        RefreshManager.MyRefreshManager.m_nPureLevel = LimitedPureLv;

        CopyManager.MyCopyManager.mMultiCopyBuyTime = nMultiStatus;

        // 加载累积活动
        Hashtable htTotalGift = null;
        if (htList.ContainsKey((byte)16))
        {
            htTotalGift = (Hashtable)htList[(byte)16];

            // Status values are read by byte keys 0 through Count-1 into m_Status at the same
            // index, so m_Status has to be at least as long as the table.
            for (byte i = 0; i < htTotalGift.Count; i++)
            {
                PayGiftManager.MyPayGiftManager.m_Status[i] = (GiftStatus)(int)htTotalGift[i];
            }
            Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateTotalPayGift, null);
        }

        if (htList.ContainsKey((byte)19))
        {
            Hashtable htPlatform = (Hashtable)htList[(byte)19];
            UpdatePlatformReward(htPlatform);
        }

        // Key 20 is handed to GetFuwenOpenInfo, which rebuilds the seal slot array from it.
        if (htList.ContainsKey((byte)20) == true)
        { 
            // 添加忘义印信息的读取
            Hashtable htFuwentop = (Hashtable)htList[(byte)20];
            GetFuwenOpenInfo(htFuwentop);
        }

        Game.Instance.AddNewEvent(GameETypes.UI_LOGINGIFTUI, null);
    }
    //更新符文槽开启状态
    public void GetFuwenOpenInfo(Hashtable htList)
    {
        // Rebuilds SealSlot with one bool per entry. Entries are keyed from 1 while slots are
        // indexed from 0, so key 1 fills SealSlot[0]; a table keyed 1, 2, 3 gives three slots.
        int listCount = htList.Count;

        RefreshManager.MyRefreshManager.SealSlot = new bool[listCount];
        for (byte key = 0; key < listCount; key++)
        {
            bool bOpenState  = (bool)htList[(byte)(key + 1)];

            RefreshManager.MyRefreshManager.SealSlot[key] = bOpenState;
        }
    }
    /// <summary>
    /// 更新登陆人数奖励
    /// </summary>
    /// <param name="htList"></param>
    public void UpdateLoginGiftInfo(Hashtable htList)
    {
        // A lighter form of the login-gift part of UpdateLoginInfo. Here key 1 is read as a byte
        // instead of an int and stored without masking, and LastGotGiftTime follows the same
        // now-plus-seconds rule.
        if (htList == null)
        {
            return;
        }

        byte NowLoginGiftNum = (byte)htList[(byte)1];
        long nLastTime = (long)htList[(byte)3];



        // 每日签到奖励初始化
        ExchangeManager.MyExchangeManager.LastGotGiftTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        ExchangeManager.MyExchangeManager.LastGotGiftTime = ExchangeManager.MyExchangeManager.LastGotGiftTime.Value.AddSeconds(nLastTime);
        ExchangeManager.MyExchangeManager.LoginGiftNum = NowLoginGiftNum;
     

        Game.Instance.AddNewEvent(GameETypes.UI_LOGINGIFTUI, null);
    }


    // 刷新活动霍乱之地信息
    public void DoHoleBattleWork(Hashtable htList)
    {
        // Key 1 holds the sub-protocol byte. 1 rebuilds the mine list, 4 confirms that the player
        // took a spot, 6 delivers a fight reward, 7 updates fight power and 8 answers a rob
        // request. Any other value is ignored.
        if (htList == null)
        {
            return;
        }

        byte protocol = (byte)htList[(byte)1];


        switch (protocol)
        {
            case 1:
                HoleBattle_MD_OpenUI(htList);
                break;
            case 8:
                HoleBattle_TakeMyHole(htList);
                break;
            case 4:
                HoleBattle_AskOwnHole(htList);
                break;
            case 7:
                HoleBattle_ShowBattlePow(htList);
                break;
            case 6:
                HoleBattle_MD_PKGetReward(htList);
                break;
        }
    }


    //请求抢夺霍乱之地
    public void HoleBattle_TakeMyHole(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }

        // Key 2 is the target player's id and key 8 the RobMineReturnCode. Only ROB_SUCCESS and
        // START_TO_ROB lead to further calls; the other listed codes do nothing here.
        long nPlayerID = (long)htList[(byte)2];
        int ml = (int)htList[(byte)8];

        RobMineReturnCode mlType = (RobMineReturnCode)ml;

        switch (mlType)
        {
            case RobMineReturnCode.ROB_SUCCESS:
                NetLogic.Instance.NetWork_HoleBattle_OpenUI();
                break;
            case RobMineReturnCode.START_TO_ROB:
                //发起抢夺霍乱之地的挑战.
                NetLogic.Instance.RobMine_Challenge(PKType.PK_Mine, nPlayerID);
                break;
            case RobMineReturnCode.MINE_NOT_EXIST:
                break;
            case RobMineReturnCode.MINE_IN_FIGHTING:
                break;
            case RobMineReturnCode.STILL_IN_PROTECTING:
                break;
            case RobMineReturnCode.COUNT_NOT_ENOUGH:
                break;
        }
    }

    /// <summary>
    /// 抢矿战斗奖励返回
    /// </summary>
    /// <param name="htList"></param>
    public void HoleBattle_MD_PKGetReward(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }

        
        // Key 12 is a result byte and key 13 the reward amount. They reach OnMinePkRewardHandle
        // only when the current arena PK type is PK_Mine and a handler is attached; otherwise they
        // are discarded.
        byte ml = (byte)htList[(byte)12];
        int rewmoney = (int)htList[(byte)13];

        if (ArenaManager.MyArenaManager.m_PkType == PKType.PK_Mine && ArenaManager.MyArenaManager.OnMinePkRewardHandle != null)
        {
            ArenaManager.MyArenaManager.OnMinePkRewardHandle((byte)ml, rewmoney);
        }
    }

    ///开结界
    public void HoleBattle_MD_OpenUI(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }
        // Reads the page id (key 4), the table of occupied spots (key 2), the level bounds (keys 9
        // and 10) and a seconds total (key 11) before the area is rebuilt.
        int nPageID = (int)htList[(byte)4];
        Hashtable htMineInfo = (Hashtable)htList[(byte)2];

        int lowLvl = (int)htList[(byte)9];
        int highLvl = (int)htList[(byte)10];
        int totalSeconds = (int)htList[(byte)11];
        MineManager.MyMineManager.minLv = lowLvl;
        MineManager.MyMineManager.maxLv = highLvl;
        MineManager.MyMineManager.totalseconds = totalSeconds;


        //创建十个空对象
        for (int i = 0; i < MineManager.MyMineManager.m_MineArea.Length; i++)
        {
            if (MineManager.MyMineManager.m_MineArea[i] == null)
            {
                MineManager.MyMineManager.m_MineArea[i] = new SingleMine();
                MineManager.MyMineManager.m_MineArea[i].Init();
                MineManager.MyMineManager.m_MineArea[i].nPageID = nPageID;
            }
            else
            {
                MineManager.MyMineManager.m_MineArea[i].Init();
                MineManager.MyMineManager.m_MineArea[i].nPageID = nPageID;
            }

        }

        //为空对象赋值
        MineManager.MyMineManager.MyMine = null;

        // MyMine has just been cleared, so if the player's id is absent from the reply, the player
        // owns no spot afterwards.
        foreach (System.Collections.DictionaryEntry de in htMineInfo)
        {
            Hashtable singleMine = (Hashtable)de.Value;
            // In each entry, key 2 is the cell index into m_MineArea, 3 the owner id, 4 the name,
            // 12 the money type, 14 the reward, 16 and 18 time strings, and 20 the remaining
            // protection seconds.
            int cell = (int)singleMine[(byte)2];
            byte type = (byte)singleMine[(byte)10];
            byte moneyType = (byte)singleMine[(byte)12];
            int rewardMoney = (int)singleMine[(byte)14];
            long nPlayerID = (long)singleMine[(byte)3];
            string name = (string)singleMine[(byte)4];
            string batStTimeStr = (string)singleMine[(byte)16];
            string rewStTimeStr = (string)singleMine[(byte)18];
            int leftProtectTime = (int)singleMine[(byte)20];

            // The player's own entry becomes MyMine, and the same object is placed in
            // m_MineArea[cell], so changes made through either reference show in both.
            if (Hero.MyHero.myRoleData.RoleID == nPlayerID)
            {
                //自己的位置
                MineManager.MyMineManager.MyMine = new SingleMine();
                MineManager.MyMineManager.MyMine.nID = cell;
                MineManager.MyMineManager.MyMine.nPageID = nPageID;
                MineManager.MyMineManager.MyMine.PlayerName = name;
                MineManager.MyMineManager.MyMine.nPlayerID = Hero.MyHero.myRoleData.RoleID;
                MineManager.MyMineManager.MyMine.battleStartTimeStr = batStTimeStr;
                MineManager.MyMineManager.MyMine.rewardStartTimeStr = rewStTimeStr;
                MineManager.MyMineManager.MyMine.leftProtectedTimeInSeconds = leftProtectTime;
                // A value of -1 leaves ProtectedOverTime as construction set it. Any other value
                // counts from now, so 120 puts the end two minutes ahead.
                if (leftProtectTime != -1)
                {
                    MineManager.MyMineManager.MyMine.ProtectedOverTime = LocalTimeAdjustment.Localtimeadjustment.Now.AddSeconds(leftProtectTime);
                }
                MineManager.MyMineManager.MyMine.moneyType = (MoneyType)moneyType;
                MineManager.MyMineManager.MyMine.rewardMoney = rewardMoney;
                // Cell 0 is the high tier, cells 1 and 2 are medium, and every other cell is low;
                // for example, cell 2 gives Mine_Medium.
                if (cell == 0)
                {
                    MineManager.MyMineManager.MyMine.type = MineType.Mine_High;
                }
                else if (cell > 0 && cell < 3)
                {
                    MineManager.MyMineManager.MyMine.type = MineType.Mine_Medium;
                }
                else
                {
                    MineManager.MyMineManager.MyMine.type = MineType.Mine_Low;
                }

                MineManager.MyMineManager.m_MineArea[cell] = MineManager.MyMineManager.MyMine;
            }
            else
            {
                // Other owners get a fresh SingleMine that replaces the reset one, filled with the
                // same fields and the same tier rule.
                MineManager.MyMineManager.m_MineArea[cell] = new SingleMine();
                MineManager.MyMineManager.m_MineArea[cell].nPageID = nPageID;
                MineManager.MyMineManager.m_MineArea[cell].nPlayerID = nPlayerID;
                MineManager.MyMineManager.m_MineArea[cell].nID = cell;
                MineManager.MyMineManager.m_MineArea[cell].PlayerName = name;
                MineManager.MyMineManager.m_MineArea[cell].battleStartTimeStr = batStTimeStr;
                MineManager.MyMineManager.m_MineArea[cell].rewardStartTimeStr = rewStTimeStr;
                MineManager.MyMineManager.m_MineArea[cell].leftProtectedTimeInSeconds = leftProtectTime;
                if (leftProtectTime != -1)
                {
                    MineManager.MyMineManager.m_MineArea[cell].ProtectedOverTime = LocalTimeAdjustment.Localtimeadjustment.Now.AddSeconds(leftProtectTime);
                }
                MineManager.MyMineManager.m_MineArea[cell].moneyType = (MoneyType)moneyType;
                MineManager.MyMineManager.m_MineArea[cell].rewardMoney = rewardMoney;

                if (cell == 0)
                {
                    MineManager.MyMineManager.m_MineArea[cell].type = MineType.Mine_High;
                }
                else if (cell > 0 && cell < 3)
                {
                    MineManager.MyMineManager.m_MineArea[cell].type = MineType.Mine_Medium;
                }
                else
                {
                    MineManager.MyMineManager.m_MineArea[cell].type = MineType.Mine_Low;
                }
            }
        }

        Game.Instance.AddNewEvent(GameETypes.UI_MineInfo, null);


    }

    //请求结界成功
    public void HoleBattle_AskOwnHole(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }

        // Key 3 packs three values into one int: bits 16 and up are the key, bits 4 to 15 the page
        // id (mask 4095), and bits 0 to 3 the cell, since (2 << 3) - 1 is 15. For 0x50123 this
        // gives key 5, page 18 and cell 3, which is a Mine_Low spot.
        int temp = (int)htList[(byte)3];
        int key = temp >> 16;
        int nPageID = (temp >> 4) & ((1 << 12) - 1);
        int nCell = temp & ((2 << 3) - 1);


        // The spot the player held before is reset first so the player does not appear in two
        // cells. This relies on MyMine.nID being a valid index.
        if (MineManager.MyMineManager.MyMine != null)
        {
            MineManager.MyMineManager.m_MineArea[MineManager.MyMineManager.MyMine.nID].Init();
        }
        SingleMine MyMine = new SingleMine();
        MyMine.nKey = key;
        MyMine.nPageID = nPageID;
        MyMine.nID = nCell;
        MyMine.PlayerName = Hero.MyHero.Name;

        // BeginTime is the adjusted local time at the moment the reply is handled, not a server
        // value.
        MyMine.BeginTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        MyMine.nPlayerID = Hero.MyHero.myRoleData.RoleID;
        if (nCell == 0)
        {
            MyMine.type = MineType.Mine_High;
        }
        else if (nCell > 0 && nCell < 3)
        {
            MyMine.type = MineType.Mine_Medium;
        }
        else
        {
            MyMine.type = MineType.Mine_Low;
        }

        // The EmptyMineOccupied text effect is queued before the new spot is stored and
        // UI_MineInfo is raised.
        object[] param = { "EmptyMineOccupied", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);

        MineManager.MyMineManager.MyMine = MyMine;
        MineManager.MyMineManager.m_MineArea[nCell] = MyMine;
        Game.Instance.AddNewEvent(GameETypes.UI_MineInfo, null);


    }

    public void HoleBattle_ShowBattlePow(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }

        // Key 2 holds entries with a cell byte (key 1) and a fight power (key 2). Powers for cells
        // whose slot is still null are dropped, so they only take effect after
        // HoleBattle_MD_OpenUI has filled the area.
        Hashtable htMinePow = (Hashtable)htList[(byte)2];

        foreach (System.Collections.DictionaryEntry de in htMinePow)
        {
            Hashtable MinePow = (Hashtable)de.Value;
            int cell = (byte)MinePow[(byte)1];
            int pow = (int)MinePow[(byte)2];

            if (MineManager.MyMineManager.m_MineArea[cell] != null)
            {
                MineManager.MyMineManager.m_MineArea[cell].FightPower = pow;
            }

        }

        Game.Instance.AddNewEvent(GameETypes.UI_MineInfo, null);
    }


    //大转盘信息
    public void UpdateGambleIndex(Hashtable htList)
    {
        if (htList == null)
        {
            return;
        }

        // Key 1 maps byte positions 0 through Count-1 to wheel indices. A single entry is a single
        // draw: it is stored as FinalIndex and the loop stops. Several entries are a multi draw,
        // and each index found in GambleConfig.dic adds its item icon to TenItem while unknown
        // indices are skipped.
        Hashtable htGABleIndex = (Hashtable)htList[(byte)1];
        int count = htGABleIndex.Count;

        // TenItem is cleared even for a single draw, so a previous multi result does not remain.
        GambleManager.MyGambleManager.TenItem.Clear();
        for (byte i = 0; i < count; i++)
        {
            byte nIndex = (byte)htGABleIndex[(byte)i];
            if (count == 1)
            {
                //单抽
                GambleManager.MyGambleManager.FinalIndex = nIndex;
                break;
            }
            if (GambleConfig.dic.ContainsKey(nIndex))
                GambleManager.MyGambleManager.TenItem.Add(GambleConfig.dic[nIndex].ItemIcon);
        }

        // The event follows the branch taken above, so single and multi results go out under
        // different event types.
        if (count == 1)
        {
            Game.Instance.AddNewEvent(GameETypes.GambleManager_GetFinalIndex, null);
        }
        else
        {
            Game.Instance.AddNewEvent(GameETypes.GambleManager_GetTenResult, null);
        }
    }

    //返回当前联盟戒指数量
    public void UpdateGuildCurrencyInfo(Hashtable htList)
    {
        int nCount = (int)htList[(byte)0];
    }

    // 更新单个副本挑战信息
    /** 更新渡劫转升信息 */
    public void UpdateShiLianUiInfo(Hashtable htList)
    {
        // Key 1 is the current challenge index, and a negative value means no challenge is active.
        // The usage counts below are read without presence checks.
        int nCurrentChallenge = (int)htList[(byte)1];

        int nMultiRwardState = (int)htList[(byte)3];
        int nReviveTimeFree = (int)htList[(byte)7];
        int nRestartTimeFree = (int)htList[(byte)8];
        int Revive = (int)htList[(byte)9];
        int nRestartTime = (int)htList[(byte)10];
        int nTodayCoount = (int)htList[(byte)12];

        int RecoverTime = (int)htList[(byte)13];

        int isDoubleChargeOpen = (int)htList[(byte)14];

        CopyManager.MyCopyManager.IsOpenMultiRward = isDoubleChargeOpen == 1 ? true : false;

        // Remaining counts are the maximum minus the number used. Total restarts add the remaining
        // free ones to the maximum paid minus the paid used. With a maximum of 3, 1 paid used and
        // 2 free remaining, m_nRestartTime is 4. Revives follow the same pattern.
        CopyManager.MyCopyManager.m_nRestartTimeFree = CopyManager.m_nMaxRestartTimeFree - nRestartTimeFree;
        CopyManager.MyCopyManager.m_nRestartTime = CopyManager.m_nMaxRestartTime - nRestartTime + CopyManager.MyCopyManager.m_nRestartTimeFree;
        CopyManager.MyCopyManager.m_nChallengeReviveTimeFree = CopyManager.m_nMaxReviveTimeFree - nReviveTimeFree;
        CopyManager.MyCopyManager.m_nChallengeReviveTime = CopyManager.m_nMaxReviveTime - Revive + CopyManager.MyCopyManager.m_nChallengeReviveTimeFree;

        // Costs grow by a fixed step per use: 2 for a restart and 5 for a revive. After two
        // restarts the next one costs (2 + 1) * 2 = 6, and the first revive costs 5.
        CopyManager.MyCopyManager.m_nChallengeRestartCost = (nRestartTime + 1) * 2;
        CopyManager.MyCopyManager.m_nChallengeReviveCost = (Revive + 1) * 5;
        CopyManager.MyCopyManager.m_nBuyStrategyTime = RecoverTime;

        // MaxToday is the server count plus one.
        CopyManager.MyCopyManager.MaxToday = nTodayCoount + 1;

        // Reward values are read by byte keys from 0 and copied into MyChallengeReward. The loop
        // stops at that array's length, so extra entries are ignored.
        Hashtable htReward = (Hashtable)htList[(byte)15];
        int[] nReward = new int[htReward.Count];
        for (int i = 0; i < htReward.Count; i++)
        {
            if (i >= CopyManager.MyCopyManager.MyChallengeReward.Length)
                break;

            nReward[i] = (int)htReward[(byte)i];
            CopyManager.MyCopyManager.MyChallengeReward[i] = nReward[i];
        }

        // With an active challenge, only that challenge's row is updated from keys 5, 6 and 11,
        // jumping is turned off and TodayChallengeLeftTime is 0. Otherwise key 2 holds one row per
        // challenge, jumping is turned on and TodayChallengeLeftTime is 1.
        if (nCurrentChallenge >= 0)
        {
            int nChallengeLvl = (int)htList[(byte)6];
            int nRank = (int)htList[(byte)5];
            int nRank1 = (int)htList[(byte)11];


            CopyManager.MyCopyManager.m_nCurrentChallenge = nCurrentChallenge;
            // Ranks of 0 or above are shifted up by one, so 0 becomes 1; negative values are kept
            // unchanged.
            if (nRank >= 0)
                nRank++;

            if (nRank1 >= 0)
                nRank1++;

            // nCurrentChallenge indexes the rank, jump and level arrays directly, so it has to be
            // below their lengths.
            CopyManager.MyCopyManager.MyChallengeRank[nCurrentChallenge] = nRank;
            CopyManager.MyCopyManager.MyChallengeJump[nCurrentChallenge] = nRank1;
            CopyManager.MyCopyManager.MyChallengeLevel[nCurrentChallenge] = nChallengeLvl;

            CopyManager.MyCopyManager.m_bIsCanJump = false;

            CopyManager.MyCopyManager.TodayChallengeLeftTime = 0;

        }
        else
        {
            Hashtable htRank = (Hashtable)htList[(byte)2];
            byte index = 0;
            CopyManager.MyCopyManager.m_nCurrentChallenge = -1;
            CopyManager.MyCopyManager.m_bIsCanJump = true;
            CopyManager.MyCopyManager.TodayChallengeLeftTime = 1;
            // Rows are read by byte keys from 0 and the loop stops at MyChallengeRank's length.
            // MyChallengeJump and MyChallengeLevel are indexed the same way, so they need at least
            // that length.
            for (index = 0; index < htRank.Count; index++)
            {
                if (index >= CopyManager.MyCopyManager.MyChallengeRank.Length)
                    break;

                Hashtable ht = (Hashtable)htRank[(byte)index];

                int nRank = (int)ht[(byte)5];
                int nChallengeLvl = (int)ht[(byte)6];
                int nRank1 = (int)ht[(byte)11];
                if (nRank >= 0)
                    nRank++;

                if (nRank1 >= 0)
                    nRank1++;


                CopyManager.MyCopyManager.MyChallengeRank[index] = nRank;
                CopyManager.MyCopyManager.MyChallengeJump[index] = nRank1;
                CopyManager.MyCopyManager.MyChallengeLevel[index] = nChallengeLvl;
            }
        }

        Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
    }


    /** 渡劫转升 */
    public void ShiLianDo(Hashtable htList)
    {
        // Key 1 is read at once, so htList has to be non-null. Values with no case fall through
        // without any effect.
        byte protocol = (byte)htList[(byte)1];
        switch (protocol)
        {
            case 1:
                ShiLian_Start(htList);
                break;
            case 2:
                ShiLian_StartRound(htList);
                break;
            case 5:
                ShiLian_RestartRound(htList);
                break;
            case 6:
                ShiLian_Revive(htList);
                break;
            case 7:
                ShiLian_CostCeLue(htList);
                break;
            case 3:
                ShiLian_EndRound(htList);
                break;
            case 8:
                ShiLianTopList(htList);
                break;
            case 9:
                ShiLian_SkipReturn(htList);
                break;
            case 10:
                ShiLian_BuyCelue(htList);
                break;
            case 11:
                ShiLian_DoubleCharge(htList);
                break;
        }
    }

    private void ShiLian_DoubleCharge(Hashtable htList)
    {

        // Key 21 equal to 1 turns the multi reward on, and any other value turns it off. The text
        // effect, the refresh callback and onShaLou(false) follow in that order.
        int isDoubleChargeOpen = (int)htList[(byte)21];

        CopyManager.MyCopyManager.IsOpenMultiRward = isDoubleChargeOpen == 1 ? true : false;

        UIFontEffectManager.AddFontEffect("MultiRewardOpened", null, true);

        if (CopyManager.MyCopyManager.onRefreshChallengeInfo != null)
            CopyManager.MyCopyManager.onRefreshChallengeInfo();

        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }

    /// <summary>
    /// 渡劫返回消息
    /// </summary>
    /// <param name="htList"></param>
    private void ShiLian_SkipReturn(Hashtable htList)
    {

        // Key 19 is a RShilianReturn code; the state update below runs whatever the code is.
        int nResult = (int)htList[(byte)19];
        switch ((RShilianReturn)nResult)
        {
            case RShilianReturn.OPEN:
                break;
            case RShilianReturn.PASS:
                break;
            case RShilianReturn.NOT_OPEN:
                break;
            case RShilianReturn.SUCCESS:
                break;
        }

        // Key 2 is the challenge index and key 3 the turn. Both overwrite CopyManager state before
        // the refresh callback runs.
        int curChallenge = (int)htList[(byte)2];
        int curTurn = (int)htList[(byte)3];

        CopyManager.MyCopyManager.m_nCurrentChallenge = curChallenge;
        CopyManager.MyCopyManager.m_nCurrentTurn = curTurn;

        if (onShaLou != null)
        {
            onShaLou(false);
        }

        if (CopyManager.MyCopyManager.onRefreshChallengeInfo != null)
            CopyManager.MyCopyManager.onRefreshChallengeInfo();
    }

    /// <summary>
    /// 购买行动力返回
    /// </summary>
    /// <param name="htList"></param>
    private void ShiLian_BuyCelue(Hashtable htList)
    {
        // Key 8 is a ResultRecover code, and the two failure codes show a text effect. The
        // strategy points and recover time from keys 10 and 20 are applied for every code.
        int nResult = (int)htList[(byte)8];

        switch ((ResultRecover)nResult)
        {
            case ResultRecover.TIME_MAX:
                UIFontEffectManager.AddFontEffect("NotEnoughTime", null, true);
                break;
            case ResultRecover.GEM_NOT_ENOUGH:
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true);
                break;
            case ResultRecover.SUCCESS:
                break;

        }

        int curStrategyPoint = (int)htList[(byte)10];
        int NowRecoverTime = (int)htList[(byte)20];

        // Holds the gain, which is the new total minus the stored total. A stored 3 and a new 8
        // give 5, which goes into the ChallengeBuySp text. It has to be computed before
        // m_nStrategyPoint is overwritten.
        int oldStrategyPoint = curStrategyPoint - CopyManager.MyCopyManager.m_nStrategyPoint;
        CopyManager.MyCopyManager.m_nStrategyPoint = curStrategyPoint;

        CopyManager.MyCopyManager.m_nBuyStrategyTime = NowRecoverTime;


        string[] args2 = new string[] { oldStrategyPoint.ToString() };
        UIFontEffectManager.AddFontEffect("ChallengeBuySp", args2, true);


        //刷新渡劫次数和行动力

        Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }
}
