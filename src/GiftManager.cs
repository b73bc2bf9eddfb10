/*
 * Keeps one shared instance that turns GiftConfig rows into lists of gifts per box id, checks
 * whether the hero's backpacks have room for a box's items, and hands out gifts. When the network
 * is up, a gift is requested through NetLogic; otherwise the hero's currencies and packs are
 * changed directly. It also tracks two time-windowed rewards fed by game events. The daily
 * game-point reward pushes its availability and next reset time to the hero's controller, and the
 * gem gift's state is read back through nGemGiftGet. The platform members read the
 * PlatformActiveConfig row for the current publish channel to list platform gifts and request
 * them. Boxes are built in the constructor and again whenever the GiftConfig CSV finishes loading.
 */
using System.Collections.Generic;
using System;
public class GiftManager
{
    public delegate void boolDelgate(bool r);
    /// <summary>
    /// Called from the game-event handler with the newly computed game-point availability, after
    /// IsCanGetGP and the controller have been updated.
    /// </summary>
    public boolDelgate onCanGetGPReturn;
    /// <summary>
    /// Set by the GamePoint_CanGet event handler; UpdateDayGamePoint reads it to decide whether to
    /// show the game-point prompt.
    /// </summary>
    public bool IsCanGetGP = false;

    /// <summary>
    /// Created on first access through MyGiftManager or CreateInstance; the check-then-create has
    /// no lock.
    /// </summary>
    static GiftManager mInstance;
    /// <summary>
    /// Box id to the gifts built from that box's nonzero award slots, in slot order 1 to 10.
    /// InitGiftBox adds each id once and skips ids already present, so a reloaded config does not
    /// change an existing box.
    /// </summary>
    public Dictionary<int,List<Gift>> GiftBoxes = new Dictionary<int, List<Gift>>();
    /// <summary>
    /// Bit mask from the last GamePoint_CanGet event: bit 0 set disables the noon-to-19 window, bit
    /// 1 set disables the window from 19 on.
    /// </summary>
    int nGet = 0;

    /// <summary>
    /// Bit mask from the last GemGift_CanGet event; unlike nGet, a set bit here means the gift is
    /// available in its window (bit 0 for the first ActivityConfig window, bit 1 for the second).
    /// </summary>
    public int GemGift = 0;
    /// <summary>
    /// Key of the ActivityConfig row whose nParam[0..3] give the hour bounds of the two gem-gift
    /// windows.
    /// </summary>
    public int GemGiftID = 1000;
    public bool bGemGift = false;
 
    public delegate void voidDelgate();
    /// <summary>
    /// Invoked when a GemGift_Enable event arrives.
    /// </summary>
    public voidDelgate OnRefreshGemGift;
    public voidDelgate OnRefreshPlatformGift;


    /// <summary>
    /// Building boxes here and again on each later GiftConfig load is harmless because InitGiftBox
    /// skips ids it already has. Game.Instance must exist when the singleton is first touched,
    /// since its event is subscribed here.
    /// </summary>
    public GiftManager()
    {
        Init();
        // Made before the config arrived (the main frame asks for it while loading), it builds the boxes when GiftConfig comes.
        CSVHelper.CsvHelper.onCSVLoaded += delegate(string name) { if (name.Contains("GiftConfig")) Init(); };
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    /// <summary>
    /// Any read creates the instance if needed, so this getter does not return null.
    /// </summary>
    public static GiftManager MyGiftManager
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
            mInstance = new GiftManager();
        }
    }

    /// <summary>
    /// Builds boxes for every id currently in GiftConfig.dic; ids added by a later load are picked
    /// up on the next call.
    /// </summary>
    void Init()
    {
        foreach (int id in GiftConfig.dic.Keys)
        {
            InitGiftBox(id);
        }
    }
    /// <summary>
    /// Does nothing when the id is missing from the config or already has a box. Each of the ten
    /// award slots adds one Gift when the first entry of its id array is nonzero, using that entry
    /// as the gift type and the slot's AwardNum as its count. Entries past the first are ignored
    /// here, unlike in GetItems.
    /// </summary>
    private void InitGiftBox(int nBoxID)
    {
        if (GiftConfig.dic.ContainsKey(nBoxID) && !GiftBoxes.ContainsKey(nBoxID))
        {
            List<Gift> newBox = new List<Gift>();
            if (GiftConfig.dic[nBoxID].AwardID1[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID1[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum1;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID2[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID2[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum2;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID3[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID3[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum3;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID4[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID4[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum4;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID5[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID5[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum5;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID6[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID6[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum6;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID7[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID7[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum7;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID8[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID8[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum8;
                newBox.Add(newGift);
            }

            if (GiftConfig.dic[nBoxID].AwardID9[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID9[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum9;
                newBox.Add(newGift);
            }
            if (GiftConfig.dic[nBoxID].AwardID10[0] != 0)
            {
                Gift newGift = new Gift();
                newGift.m_GType = (GiftType)GiftConfig.dic[nBoxID].AwardID10[0];
                newGift.m_GNum = GiftConfig.dic[nBoxID].AwardNum10;
                newBox.Add(newGift);
            }
            // Added even when empty, so a box whose ten slots are all zero still counts as known
            // to IsCanGetGiftBox.
            GiftBoxes.Add(nBoxID, newBox);
        }
    }

    //得到礼包名字已本地化
    public string GetGiftBoxNameKey(int nBoxid)
    {
        // Empty string when the box id is not configured.
        string sName = string.Empty;
        if (GiftConfig.dic.ContainsKey(nBoxid))
        {
            sName = GiftConfig.dic[nBoxid].Name;
        }
        return sName;
    }

    //检查领取物品是否可行
    public bool IsCanGetGiftBox(int nBoxid, int nBoxNum = 1)
    {
        // Unknown boxes fail quietly, without the on-screen notice.
        if (!GiftBoxes.ContainsKey(nBoxid))
        {
            return false;
        }
        int nItemType = 0;
        // Three parallel lists indexed together: slots needed, one item type that stands for the
        // backpack, and how many gifts landed in that backpack.
        List<int> NeedSlotbox = new List<int>();
        List<int> ItemTypebox = new List<int>();
        List<int> GiftCountbox = new List<int>();

        foreach (Gift giftItem in GiftBoxes[nBoxid])
        {
            // Types above GamePoint are treated as item ids; currency gifts need no slot, and item
            // ids missing from itemconfig are ignored too.
            if (giftItem.m_GType > GiftType.GiftType_GamePoint)
            {
                if (itemconfig.dic.ContainsKey(((int)giftItem.m_GType)))
                {

                    itemconfig itemCfg = itemconfig.dic[(int)giftItem.m_GType];
                    int nItemSlot = 0;
                    if (itemCfg.numberOfStack > 1)
                    {
                        // Stackable items need the units of all boxes divided by the stack size,
                        // rounded up. Example: 5 units, stack 99 and 10 boxes gives 50 units in 1 slot.
                        nItemSlot = (giftItem.m_GNum * nBoxNum + itemCfg.numberOfStack - 1) / itemCfg.numberOfStack;
                    }
                    else
                    {
                        // Non-stacking items need one slot per unit in every box.
                        nItemSlot = giftItem.m_GNum * nBoxNum;
                    }
                    // Slots are kept per backpack, and each backpack is checked against its own room.
                    nItemType = itemCfg.type;
                    // Two item types share an entry when BackpackType maps them to the same
                    // backpack; the first type seen is the one passed to EmptySlot later.
                    int nPackIndex = ItemTypebox.FindIndex(t => Hero.MyHero.BackpackType(t) == Hero.MyHero.BackpackType(nItemType));
                    if (nPackIndex < 0)
                    {
                        NeedSlotbox.Add(0);
                        GiftCountbox.Add(0);
                        ItemTypebox.Add(nItemType);
                        nPackIndex = ItemTypebox.Count - 1;
                    }
                    NeedSlotbox[nPackIndex] += nItemSlot;
                    GiftCountbox[nPackIndex]++;
                }
            }
        }
        // A random box yields one item per box opened, so each backpack needs min(nBoxNum, number
        // of its gifts), which replaces the sums above.
        if (GiftConfig.dic[nBoxid].isRandom == 1)
        {
            for (int j = 0; j < NeedSlotbox.Count; j++)
            {
                // Example: 3 gifts going to one backpack need 3 slots when opening 10 boxes, and 2
                // slots when opening 2.
                NeedSlotbox[j] = Math.Min(nBoxNum, GiftCountbox[j]);
            }
        }
        for (int j = 0; j < ItemTypebox.Count; j++)
        {
            // Fails on the first backpack that lacks room and shows the NotEnoughEmptySlot text;
            // with no item gifts the lists are empty and the check passes.
            if (NeedSlotbox[j] > Hero.MyHero.EmptySlot(ItemTypebox[j]))
            {
                //不能领取，没有剩余道具栏空间
                UIFontEffectManager.AddFontEffect("NotEnoughEmptySlot", null, true, 3, 0.2f, 0, 0.3f, 0, false);
                return false;
            }
        }
        return true;
    }

    //检查领取多个礼包是否够道具栏
    public bool IsCanGetGiftBox(int nBoxid1,int nBoxid2,int nBoxid3,int nBoxNum = 1)
    {
        // Up to three box ids, each opened nBoxNum times; ids of 0 or below are skipped.
        int[] aBox = new int[3];
        aBox[0] = nBoxid1;
        aBox[1] = nBoxid2;
        aBox[2] = nBoxid3;

        List<int> NeedSlotbox = new List<int>();
        List<int> ItemTypebox = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            if (aBox[i] <= 0)
            {
                continue;
            }
            if (GiftBoxes.ContainsKey(aBox[i]))
            {
                int nBoxID = aBox[i];
                foreach (Gift giftItem in GiftBoxes[nBoxID])
                {
                    if (giftItem.m_GType > GiftType.GiftType_GamePoint)
                    {
                        int nNeedSlot = 0;
                        int nItemType = 0;
                        if (itemconfig.dic.ContainsKey(((int)giftItem.m_GType)))
                        {

                            itemconfig itemCfg = itemconfig.dic[(int)giftItem.m_GType];
                            if(Hero.MyHero.BackpackType(itemCfg.type) == 0)
                            {
                                //道具不进包裹，跳过
                                continue;
                            }
                            if (itemCfg.numberOfStack > 1)
                            {
                                // Same rounding as the single-box check; example: 120 units of a
                                // stack-50 item for 1 box need (120 + 49) / 50 = 3 slots.
                                nNeedSlot += (giftItem.m_GNum * nBoxNum + itemCfg.numberOfStack - 1) / itemCfg.numberOfStack;
                            }
                            else
                            {
                                // Non-stacking items need units per box times nBoxNum, so 2 units
                                // over 3 boxes need 6 slots.
                                nNeedSlot += giftItem.m_GNum;
                                nNeedSlot *= nBoxNum;
                            }
                            nItemType = itemCfg.type;
                        }

                        // A random box reserves nBoxNum slots once per backpack, however many of
                        // its gifts go there; later gifts that reach an already recorded backpack
                        // add nothing.
                        if (GiftConfig.dic[nBoxID].isRandom == 1)
                        {
                            int nItemTypeIndex = -1;
                            int nPackType = Hero.MyHero.BackpackType(nItemType);
                            for (int j = 0; j < ItemTypebox.Count; j++)
                            {
                                int nPackType1 = Hero.MyHero.BackpackType(ItemTypebox[j]);
                                if(nPackType == nPackType1)
                                {
                                    nItemTypeIndex = j;
                                    break;
                                }
                            }
                            if (nItemTypeIndex < 0)
                            {
                                //插入随机包栏位数
                                NeedSlotbox.Add(nBoxNum);
                                ItemTypebox.Add(nItemType);
                            }
                        }
                        else
                        {
                            // Fixed boxes merge entries by exact item type, not by backpack, so
                            // two types bound for the same backpack are checked as separate
                            // entries.
                            int nItemTypeIndex = -1;
                            for (int j = 0; j < ItemTypebox.Count; j++)
                            {
                                if (ItemTypebox[j] == nItemType)
                                {
                                    nItemTypeIndex = j;
                                }
                            }
                            if (nItemTypeIndex >= 0)
                            {
                                NeedSlotbox[nItemTypeIndex] += nNeedSlot;
                            }
                            else
                            {
                                NeedSlotbox.Add(nNeedSlot);
                                ItemTypebox.Add(nItemType);
                            }
                        }
                       
                    }
                }
            }
        }

        // Any shortfall shows the same notice as the single-box check and rejects the whole set.
        for (int i = 0; i < ItemTypebox.Count; i++)
        {
            if (NeedSlotbox[i] > Hero.MyHero.EmptySlot(ItemTypebox[i]))
            {
                //不能领取，没有剩余道具栏空间
                UIFontEffectManager.AddFontEffect("NotEnoughEmptySlot", null, true, 3, 0.2f, 0, 0.3f, 0, false);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks room for one box first, so a full backpack fails here even when online. When the
    /// network is up, the request goes to NetLogic with nID and Type passed through, and true is
    /// returned without changing anything locally. Otherwise the gifts are granted on the spot.
    /// </summary>
    public bool GetGift(int nID,int nBoxid,byte Type)
    {
        if (!IsCanGetGiftBox(nBoxid,1))
        {
            return false;
        }
        if (!GiftConfig.dic.ContainsKey(nBoxid))
        {
            return false;
        }

        if (Game.Instance.NetWorkOk() )
        {
            // On this path true only means the request was issued.
            NetLogic.Instance.CostMoneyAndOther(14, nID, Type);
            return true;
        }

        if (GiftConfig.dic[nBoxid].isRandom == 1)
        {
            //随机一个物品
            int rand = UnityEngine.Random.Range(0, 10000);
            foreach (Gift giftItem in GiftBoxes[nBoxid])
            {
                rand -= giftItem.m_GNum;
                if (rand <= 0)
                {
                    // A random box gives a single item of count 1 for the winning gift's type.
                    InvGameItem tempItem = InvGameItem.createNewItem((int)giftItem.m_GType, 1);
                    InvGameItem.AddItemToPack(tempItem);
                    break;
                }
            }
        }
        else
        {
            //不随机
            foreach (Gift giftItem in GiftBoxes[nBoxid])
            {
                // Currency types raise the hero's totals by m_GNum; GamePoint goes through
                // ChangeGamePoint rather than a field.
                switch (giftItem.m_GType)
                {
                    case GiftType.GiftType_Money:
                        {
                            Hero.MyHero.Gold += giftItem.m_GNum;
                        }
                        break;
                    case GiftType.GiftType_Gem:
                        {
                            Hero.MyHero.Gem += giftItem.m_GNum;
                        }
                        break;
                    case GiftType.GiftType_SoulSplinter:
                        {
                            Hero.MyHero.SoulSplinter += giftItem.m_GNum;
                        }
                        break;
                    case GiftType.GiftType_Spirit:
                        {
                            Hero.MyHero.Spirit += giftItem.m_GNum;
                        }
                        break;
                    case GiftType.GiftType_GamePoint:
                        {
                            Hero.MyHero.ChangeGamePoint(giftItem.m_GNum);
                        }
                        break;
                    default:
                        {
                            //是物品类型
                            for (int nNum = 0; nNum < giftItem.m_GNum; nNum++)
                            {
                                // Each unit is created and added as its own count-1 item, so 5
                                // units make five AddItemToPack calls.
                                InvGameItem tempItem = InvGameItem.createNewItem((int)giftItem.m_GType, 1);
                                InvGameItem.AddItemToPack(tempItem);
                            }
                        }
                        break;
                }
            }
        }
        return true;
    }

    //得到礼包描述已本地化
    public string GetGiftDesc(int nBoxid)
    {
        // Empty string for an unknown box id.
        string sDesc = string.Empty;
        if (GiftConfig.dic.ContainsKey(nBoxid))
        {
            sDesc = GiftConfig.dic[nBoxid].Desc;
        }
        return sDesc;
    }

    /// <summary>
    /// Only requests when online; offline nothing happens.
    /// </summary>
    public void GetDayGamePoint()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetDayGamePoint();
        }
    }

    /// <summary>
    /// Shows the game-point prompt when it is available, then hands the controller the next reset
    /// time. Before noon that is today 12:00, from 12 to 18 today 19:00, and from 19 on tomorrow
    /// 12:00. Example: at 15:30 the target is 19:00 the same day.
    /// </summary>
    public void UpdateDayGamePoint()
    {
        // Without a hero controller there is nothing to update, so no time is computed.
        if (Hero.MyHero.m_Controller == null)
        {
            return;
        }
        if (IsCanGetGP)
        {
            Hero.MyHero.m_Controller.ShowDayGamePoint();
        }
        DateTime dt1 = LocalTimeAdjustment.Localtimeadjustment.Now;
        DateTime dt2 = LocalTimeAdjustment.Localtimeadjustment.Now;
        if (dt1.Hour < 12)
        {
            // The target is rebuilt by formatting today's date and parsing it with a fixed time of
            // day, which leaves minutes and seconds at zero.
            string strTime = dt2.Year.ToString() + "-" + dt2.Month.ToString() + "-" + dt2.Day.ToString();
            strTime += " 12:00:00 PM";
            dt2 = DateTime.Parse(strTime);
        }
        if (dt1.Hour >= 12 && dt1.Hour < 19)
        {
            string strTime = dt2.Year.ToString() + "-" + dt2.Month.ToString() + "-" + dt2.Day.ToString();
            strTime += " 19:00:00 PM";
            dt2 = DateTime.Parse(strTime);
        }
        if (dt1.Hour >= 19)
        {
            string strTime = dt2.Year.ToString() + "-" + dt2.Month.ToString() + "-" + dt2.Day.ToString();
            strTime += " 12:00:00 PM";
            dt2 = DateTime.Parse(strTime);
            // From 19:00 on, the target moves to noon of the next day.
            dt2 = dt2.AddDays(1);
        }
        System.TimeSpan sp = dt2 - dt1;
        // The target is passed on only when it lies ahead of now.
        if (sp.TotalSeconds > 0)
        {
            Hero.MyHero.m_Controller.UpdateDayGamePoint(dt2);
        }
        return;
    }

     /// <summary>
     /// Reacts to three event types; any other type has no effect.
     /// </summary>
     private void OnGameEventHander(GameEventArgs args)
    {
        DateTime dt = LocalTimeAdjustment.Localtimeadjustment.Now;
        bool bEnEable = false;
        switch (args.Type)
        {
            case GameETypes.GamePoint_CanGet:
                {
                    // Before noon neither branch runs, so the reward stays unavailable. Example:
                    // nGet = 1 at 20:00 reads bit 1 as 0 and enables the reward; the same mask at
                    // 13:00 reads bit 0 as 1 and disables it.
                    nGet = (int)args.args[0];
                    if (dt.Hour >= 12 && dt.Hour < 19)
                    {
                        if ((nGet & 1) == 1)
                        {
                            bEnEable = false;
                        }
                        else
                            bEnEable = true;
                    }
                    else if (dt.Hour >= 19)
                    {
                        // Shift binds tighter than &, so this reads bit 1.
                        if ((nGet >> 1 & 1) == 1)
                        {
                            bEnEable = false;
                        }
                        else
                            bEnEable = true;

                    }
                    // Stored before UpdateDayGamePoint, which reads IsCanGetGP to decide whether
                    // to show the prompt.
                    IsCanGetGP = bEnEable;
                    UpdateDayGamePoint();
                    if (onCanGetGPReturn != null)
                    {

                        onCanGetGPReturn(bEnEable);
                    }
                    break;
                }
            case GameETypes.GemGift_CanGet:
                {
                    // Both windows are checked independently; in each, a cleared bit queues a
                    // GemGiftFail font effect through the game's event queue.
                    GemGift = (int)args.args[0];
                    object[] Newargs = null;
                    // ActivityConfig.dic is indexed directly, so the GemGiftID row must be loaded
                    // before this event arrives.
                    if (dt.Hour >= ActivityConfig.dic[GemGiftID].nParam[0] && dt.Hour < ActivityConfig.dic[GemGiftID].nParam[1])
                    {
                        if ((GemGift & 1) == 0)
                        {
                            Newargs = new object[3];
                            Newargs[0] = "GemGiftFail";
                            Newargs[1] = null;
                            Newargs[2] = true;
                            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, Newargs); //在屏幕中间显示此条Msg
                        }
                    }
                    if (dt.Hour >= ActivityConfig.dic[GemGiftID].nParam[2] && dt.Hour < ActivityConfig.dic[GemGiftID].nParam[3])
                    {
                        if ((GemGift >> 1 & 1) == 0)
                        {
                            Newargs = new object[3];
                            Newargs[0] = "GemGiftFail";
                            Newargs[1] = null;
                            Newargs[2] = true;
                            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, Newargs); //在屏幕中间显示此条Msg
                        }
                    }
                    break;
                }
            case GameETypes.GemGift_Enable:
                {
                    if (OnRefreshGemGift != null)
                    {
                        OnRefreshGemGift();
                    }
                    break;
                }
        }
    }

    //得到钻石礼包状态
    public GiftStatus nGemGiftGet
    {
        get
        {
            // Gives Gift_CanGet only when the current hour falls in a window whose bit is set. A
            // missing ActivityConfig row or an hour outside both windows gives Gift_None, and the
            // first window wins where they overlap. Example: GemGift = 2 gives Gift_CanGet inside
            // the second window and Gift_None inside the first.
            DateTime dt = LocalTimeAdjustment.Localtimeadjustment.Now;
            bool bEnEable = false;
            if (!ActivityConfig.dic.ContainsKey(GemGiftID))
            {
                return GiftStatus.Gift_None;
            }
            if (dt.Hour >= ActivityConfig.dic[GemGiftID].nParam[0] && dt.Hour < ActivityConfig.dic[GemGiftID].nParam[1])
            {
                if ((GemGift & 1) == 0)
                {
                    bEnEable = false;
                }
                else
                    bEnEable = true;
            }
            else if (dt.Hour >= ActivityConfig.dic[GemGiftID].nParam[2] && dt.Hour < ActivityConfig.dic[GemGiftID].nParam[3])
            {
                if ((GemGift >> 1 & 1) == 0)
                {
                    bEnEable = false;
                }
                else
                    bEnEable = true;

            }
            if (!bEnEable)
            {
                return GiftStatus.Gift_None;
            }
            return GiftStatus.Gift_CanGet;
        }
    }

    /// <summary>
    /// Builds display items from the ten award slots. A slot whose id array has more than one entry
    /// takes entry RoleType - 1 without the zero check; for example, RoleType 2 picks the second
    /// entry. A single-entry slot is added only when that entry is nonzero, and an unknown id gives
    /// an empty list.
    /// </summary>
    public List<InvGameItem> GetItems(int GiftID)
    {
        List<InvGameItem> CheckItems = new List<InvGameItem>();
        if (GiftConfig.dic.ContainsKey(GiftID))
        {
            if (GiftConfig.dic[GiftID].AwardID1.Length > 1)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID1[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum1));
            }
            else if (GiftConfig.dic[GiftID].AwardID1[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID1[0], GiftConfig.dic[GiftID].AwardNum1));
            }

            if (GiftConfig.dic[GiftID].AwardID2.Length > 1)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID2[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum2));
            }
            else if (GiftConfig.dic[GiftID].AwardID2[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID2[0], GiftConfig.dic[GiftID].AwardNum2));
            }

            if (GiftConfig.dic[GiftID].AwardID3.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID3[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum3));
            }
            else if (GiftConfig.dic[GiftID].AwardID3[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID3[0], GiftConfig.dic[GiftID].AwardNum3));
            }

            if (GiftConfig.dic[GiftID].AwardID4.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID4[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum4));
            }
            else if (GiftConfig.dic[GiftID].AwardID4[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID4[0], GiftConfig.dic[GiftID].AwardNum4));
            }

            if (GiftConfig.dic[GiftID].AwardID5.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID5[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum5));
            }
            else if (GiftConfig.dic[GiftID].AwardID5[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID5[0], GiftConfig.dic[GiftID].AwardNum5));
            }

            if (GiftConfig.dic[GiftID].AwardID6.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID6[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum6));
            }
            else if (GiftConfig.dic[GiftID].AwardID6[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID6[0], GiftConfig.dic[GiftID].AwardNum6));
            }

            if (GiftConfig.dic[GiftID].AwardID7.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID7[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum7));
            }
            else if (GiftConfig.dic[GiftID].AwardID7[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID7[0], GiftConfig.dic[GiftID].AwardNum7));
            }

            if (GiftConfig.dic[GiftID].AwardID8.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID8[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum8));
            }
            else if (GiftConfig.dic[GiftID].AwardID8[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID8[0], GiftConfig.dic[GiftID].AwardNum8));
            }

            if (GiftConfig.dic[GiftID].AwardID9.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID9[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum9));
            }
            else if (GiftConfig.dic[GiftID].AwardID9[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID9[0], GiftConfig.dic[GiftID].AwardNum9));
            }

            if (GiftConfig.dic[GiftID].AwardID10.Length > 1)
            {
                CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID10[Hero.MyHero.RoleType - 1], GiftConfig.dic[GiftID].AwardNum10));
            }
            else if (GiftConfig.dic[GiftID].AwardID10[0] != 0)
            {
                 CheckItems.Add(InvGameItem.createNewItem(GiftConfig.dic[GiftID].AwardID10[0], GiftConfig.dic[GiftID].AwardNum10));
            }
        }
        return CheckItems;
    }

    /// <summary>
    /// Counts slots whose first id is nonzero, the same rule InitGiftBox uses to build the box.
    /// </summary>
    public int  GetItemNum(int GiftID)
    {
        int num=0;
        if (GiftConfig.dic.ContainsKey(GiftID))
        {
            if (GiftConfig.dic[GiftID].AwardID1[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID2[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID3[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID4[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID5[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID6[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID7[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID8[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID9[0] != 0)
            {
                num++;
            }
            if (GiftConfig.dic[GiftID].AwardID10[0] != 0)
            {
                num++;
            }
        }
        return num;
    }

    #region 平台礼包
    /// <summary>
    /// One status per platform gift, sized from PlatFormGiftNum when the instance is made, so it
    /// has length 0 if the platform config was not loaded by then. ApplyGetPlatformGift uses this
    /// length as its bound.
    /// </summary>
    public GiftStatus[] m_PlatformGiftStatus = new GiftStatus[PlatFormGiftNum];

    //总开关
    public static bool IsHavePlatFormGift
    {
        get
        {
            // True when the current publish channel has a row in PlatformActiveConfig; without it,
            // the platform members return 0 or null.
            return PlatformActiveConfig.dic.ContainsKey((byte)Game.Instance.m_Publish);
        }
    }

    //特效开关
    public bool PlatFormGiftEffect
    {
        get
        {
            // True as soon as any platform gift is claimable.
            foreach (var item in m_PlatformGiftStatus)
            {
                if (item == GiftStatus.Gift_CanGet)
                {
                    return true;
                }
            }
            return false;
        }
    }

    //礼包数量
    public static int PlatFormGiftNum
    {
        get
        {
            if (IsHavePlatFormGift)
            {
                return PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].GiftType.Length;
            }
            return 0;
        }
    }

    //平台图标
    public static string PlatFormIcon
    {
        get
        {
            if (IsHavePlatFormGift)
            {
                return PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].Icon;
            }
            return null;
        }
    }

    //平台名字
    public static string PlatFormName
    {
        get
        {
            if (IsHavePlatFormGift)
            {
                return PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].PlatformName;
            }
            return null;
        }
    }

    //平台礼包道具集合
    public List<InvGameItem> PlatFormGiftItems(int id)
    {
        if (IsHavePlatFormGift)
        {
            // Only the upper bound is checked; the id indexes GiftType to get the GiftConfig box
            // id handed to GetItems.
            if (id < PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].GiftType.Length)
            {
                return GetItems(PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].GiftType[id]);
            }
        }
        return null;
    }

    //平台礼包名字
    public string PlatFormGiftName(int id)
    {
        if (IsHavePlatFormGift)
        {
            // Bounded by the Name array, which is separate from GiftType.
            if (id < PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].Name.Length)
            {
                return PlatformActiveConfig.dic[(int)Game.Instance.m_Publish].Name[id];
            }
        }
        return null;
    }

    /// <summary>
    /// Sends the claim request when online; the onShaLou callback, if set, is called with true
    /// whether or not the request went out. The status array is not changed here.
    /// </summary>
    public void ApplyGetPlatformGift(int id)
    {
        if (IsHavePlatFormGift)
        {
            if (id < m_PlatformGiftStatus.Length)
            {
                if (Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.GetPlatformReward((byte)Game.Instance.m_Publish, id);
                }
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
            }
        }
    }
    #endregion
}
