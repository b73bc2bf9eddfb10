/*
 * Manages the hero's soul stones: catching new stones from five circles, converting splinters into
 * stones, equipping stones into eight level-gated slots, and merging stones to gain experience.
 * One lazily created instance subscribes to the game event feed in its constructor and reads and
 * writes hero data through Hero.MyHero. In network mode most actions only send a request through
 * NetLogic and return true. Offline mode applies the cost, reward and circle changes locally.
 * Listeners hear of circle or slot changes through the onActiveCircle event and the OnSoulReplace
 * delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UT = System.Text;
public class SoulManager
{
    public delegate void OnActiveCircle();
    /// <summary>
    /// Raised after a catch or a gem activation changes which circles are open, and again on the
    /// UI_SOUL_UPDATE game event.
    /// </summary>
    public event OnActiveCircle onActiveCircle;
    /// <summary>
    /// Level cap for a stone; also the divisor in SoulPower.
    /// </summary>
    public const int MAXLEVEL = 12;
	/// <summary>
	/// Hero level needed to open each of the eight equip slots, read by UpdateSoulEquip; slot 0
	/// opens at 25 and slot 7 at 60.
	/// </summary>
	public int[] mSoulEquipSlotActiveLevel = { 25,30,35,40,45,50,55,60};
	//魂石装备槽开启
    public bool[] mSoulEquipActive = new bool[8];	

	/// <summary>
	/// Each read of MySoulManager calls CreateInstance, so the first access builds the manager and
	/// runs its constructor.
	/// </summary>
	static SoulManager mInstance;
    public static SoulManager MySoulManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    
    /// <summary>
    /// Marks which of the five catch circles are open; auto-catch uses the highest true index. The
    /// constructor opens circle 0, and ActiveSoulCircle does not close it.
    /// </summary>
    public bool[] SoulCircleActive = new bool[5];
    /// <summary>
    /// Stones of quality 3 or higher, gathered in the constructor as candidates for splinter
    /// conversion.
    /// </summary>
    public List<SoulStoneAttr> m_StoneCanConvert;
    /// <summary>
    /// Called after the one-argument Replace places a stone and after HandleEquipStones changes a
    /// slot.
    /// </summary>
    public SoulManager.VoidDelegate OnSoulReplace;
    public void Active()
    {
        if (onActiveCircle != null)
            onActiveCircle();
    }
    /// <summary>
    /// Auto-catch is allowed at hero level 60 or VIP level 2 and above, so a level 45 hero with VIP
    /// 2 qualifies.
    /// </summary>
    public bool m_bIsCanAutoCatch
    {
        get
        {
            return Hero.MyHero.Level >= 60 || Hero.MyHero.myRoleData.mVIPLevel >= 2;
        }
    }
    /// <summary>
    /// Auto-combine is allowed from hero level 20.
    /// </summary>
    public bool m_bIsCanAutoCombine
    {
        get
        {
            return Hero.MyHero.Level >= 20;
        }
    }



    public static void CreateInstance()
    {
        if (mInstance==null)
        {
            mInstance = new SoulManager();
        }
    }

    /// <summary>
    /// Resets the splinter count held in role data to zero, opens only circle 0, builds the
    /// conversion list, sets slot flags from the current level and subscribes to game events. It
    /// reads Hero.MyHero, so the hero and its role data must exist before the first MySoulManager
    /// access.
    /// </summary>
    public SoulManager()
    {
        m_Splinter = 0;
        for (int i = 0; i < 5; i++)
        {
            SoulCircleActive[i] = false;
            
        }
        SoulCircleActive[0] = true;
        m_StoneCanConvert = new List<SoulStoneAttr>();
        foreach (int ID in SoulStoneAttr.dic.Keys)
        {
            if ((int)SoulStoneAttr.dic[ID].Quality >= 3)
            {
                // Inserting at the front leaves the list in reverse dictionary key order.
                m_StoneCanConvert.Insert(0, SoulStoneAttr.dic[ID]);
            }
        }
		UpdateSoulEquip();
		// No code in this class removes this handler.
		Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }


	/// <summary>
	/// Set by AutoCatchSoul(true) and cleared when a catch fails; while it is false, AutoCatchSoul
	/// returns at once.
	/// </summary>
	public bool bAutoCatch = false;
	/// <summary>
	/// Stop flag for the AutoActiveSoulCircle coroutine. Starting the coroutine clears it, and a
	/// failed catch or circle 4 opening sets it. Being public, it can also be set from outside to
	/// end the loop.
	/// </summary>
	public bool bNeedBreak = true;
	public float GemLeftTime = -1;

    #region CatchSoul

    /// <summary>
    /// Adds each equipped stone's stored exp and base Exp, then integer-divides the sum by
    /// MAXLEVEL. Two stones with 100+20 and 50+10 give 180, and 180 / 12 = 15.
    /// </summary>
    public int SoulPower
    {
        get
        {
			int nSoulPower = 0;
			foreach (InvGameItem it in Hero.MyHero.myRoleData.EquippedSoulStones)
			{
				if (it != null)
				{
					nSoulPower += it.mSoulStone.m_nExp;
					nSoulPower += (int)it.mSoulStone.m_SoulAttr.Exp;
				}
			}
			nSoulPower /= MAXLEVEL;
           
			return nSoulPower;
        }
    }
	/// <summary>
	/// Recomputes every slot flag from the hero's current level, so it must run again after a level
	/// change for the flags to follow. At level 37, slots 0 to 2 (25, 30, 35) are open and the rest
	/// are closed.
	/// </summary>
	public void UpdateSoulEquip()
	{
		int curlevel = Hero.MyHero.Level;
		for (int i=0; i<8; ++i)
		{
			if (mSoulEquipSlotActiveLevel[i] <= curlevel)
			{ 
				mSoulEquipActive[i] = true;
			}else
			{
				mSoulEquipActive[i] = false;
			}
		}
	}
    //角色装备的魂石数据
    public InvGameItem[] equippedSouls
    {
        // Returns null when the role data is missing, so callers that index the result need role
        // data to exist.
        get
        {
            if (Hero.MyHero.myRoleData!=null)
            {
                return Hero.MyHero.myRoleData.EquippedSoulStones;
            }
            return null;
        }
    }

    /// <summary>
    /// Searches the eight equipped slots, skipping empty ones, for the stone whose ItemUID matches.
    /// On a hit it sets index to that slot and returns the item; otherwise index stays -1 and the
    /// result is null.
    /// </summary>
    public InvGameItem GetEquipedSoulByGuid( int nGuid,ref int index)
    {
        index = -1;
        if (Hero.MyHero.myRoleData==null)
        {
            return null;
        }
        for (int i = 0; i < 8; i++)
        {
            if (Hero.MyHero.myRoleData.EquippedSoulStones[i]!=null)
            {
                if (Hero.MyHero.myRoleData.EquippedSoulStones[i].ItemUID==nGuid)
                {
                    index = i;
                    return Hero.MyHero.myRoleData.EquippedSoulStones[i];
                }
            }
        }
        return null;
    }
    

    //魂石碎片
    public int m_Splinter
    {
        // The splinter count lives in role data, so this property reads and writes it there and
        // keeps no copy of its own.
        get
        {
            return Hero.MyHero.myRoleData.SoulSplinter;
        }
        set
        {
            Hero.MyHero.myRoleData.SoulSplinter = value;
        }
    }

    /*3
     * 
     * “清理”——消耗魂石碎片，将指定魂石转换为高级别魂石（进入魂石背包）。
     * 
     * 出现条件： 
     *  *背包中拥有碎片达到转换需求。
     *  *魂石背包有空间。
     * */

    public bool ConvertSoulStone(int StoneID)
    {
        // Checks run in this order: free space in the soul pack, enough splinters, then hero level
        // against the stone's NeedLv. Any failure returns false with nothing spent. StoneID must
        // be a key in SoulStoneAttr.dic, or the lookup throws.
        if (Hero.MyHero.HeroSoulPack.GetEmptySlotNum() <= 0)
        {
            return false;
        }
        if (m_Splinter < (int)SoulStoneAttr.dic[StoneID].NeedNum)
        {
            return false;
        }
        if (Hero.MyHero.Level < (int)SoulStoneAttr.dic[StoneID].NeedLv)
        {
           
            //用户等级限制！
            return false;
        }
        // Online, request code 31 is sent for the stone, and true only means it was sent; local
        // splinters and the pack are left as they are.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(31 , StoneID );
            return true;
        }
        // Offline, the new stone goes into the pack and NeedNum splinters are deducted, so 10
        // splinters with NeedNum 6 leave 4.
        InvGameItem newItem = InvGameItem.createNewItem(StoneID, 1);
        Hero.MyHero.HeroSoulPack.AddItem(newItem);

        m_Splinter -= (int)SoulStoneAttr.dic[StoneID].NeedNum;
        return true;
    }
    
    /*4
     * “捕捉”——消耗软妹币，捕捉魂石。
条件：背包有空间
     * */
    public bool ActiveSoulCircle(int nIndex)
    {
        // Only an open circle can be used; nIndex must be 0 to 4 and a key in SoulCircle.dic.
        if (!SoulCircleActive[nIndex])
        {
            return false;
        } 
        // Too little gold is still allowed while free VIP catches remain: with CatchSoul 5 and 3
        // used, 2 remain and the catch goes ahead. With none left it shows a money message, opens
        // the gold exchange and fails.
        if (Hero.MyHero.Gold < SoulCircle.dic[nIndex].NeedMoney01)
        {
            if (VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].CatchSoul - Hero.MyHero.myRoleData.m_VIPActionTimes[5] <= 0)
            {
                object[] tempdata = {"NotEnoughMoney", null, true};
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, tempdata);
                ExchangeManager.MyExchangeManager.OnGoldLack();
                return false;
            }
        }
        // A soul stone list of exactly 80 counts as full.
        if (Hero.MyHero.myRoleData.SoulStones.Count==80)
        {
            object[] tempdata = {"backpackFull", null, true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, tempdata);
            return false;
        }

        // Online, request 6 is sent and the busy indicator is shown; the catch result, costs and
        // circle changes are not applied here.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET)
        {
            NetLogic.Instance.CostMoneyAndOther(6 , nIndex );

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
            return true;
        }
        // CreateSoulStone returns null when no stone has the rolled quality, and that null leads
        // to the splinter-or-fail branch.
        InvGameItem newItem = this.CreateSoulStone(nIndex);
        if (newItem != null)
        {
            Hero.MyHero.HeroSoulPack.AddItem(newItem);
            string n = Localization.instance.Get(newItem.baseItem.name);
           
            string[] p = { "[" + newItem.ItemColorHex + "]" + n + "[-]" };
            UIFontEffectManager.AddFontEffect("GetSoul", p, true, 0.8f, 0.5f, 0, 0.2f, 0, false, false, 0, 20, 20);

            // Free VIP catches counted in action slot 5 are used first, and NeedMoney01 is taken
            // from gold only once that count reaches CatchSoul.
            int nT = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].CatchSoul;
            if (Hero.MyHero.myRoleData.m_VIPActionTimes[5] < nT)
            {
                Hero.MyHero.myRoleData.m_VIPActionTimes[5]++;
            }
            else
            {
                Hero.MyHero.Gold -= SoulCircle.dic[nIndex].NeedMoney01;
            }
        }
        else
        {
            // With no stone, a 0 to 9999 roll minus fragment decides the splinter, so fragment is
            // a chance in ten thousand. With fragment 2500, rolls 0 to 2500 give a splinter.
            int r = UnityEngine.Random.Range(0, 10000);
            r -= SoulCircle.dic[nIndex].fragment;
            if (r <=0)
            {
                m_Splinter++;
                UIFontEffectManager.AddFontEffect("GetSoulSplinter", null, true, 0.8f, 0.5f, 0, 0.2f, 0, false, false, 0, 20, 20);
            }
            else
            {
                // A plain failure shows a third of the circle cost and, without a free VIP catch,
                // charges two thirds. With NeedMoney01 900 it shows 300 and charges 600.
                string[] p = {(SoulCircle.dic[nIndex].NeedMoney01/3).ToString()};
                UIFontEffectManager.AddFontEffect("CatchFailed", p, true, 0.8f, 0.5f, 0, 0.2f, 0, false, false, 0, 20, 20);

                int nT = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].CatchSoul;
                if (Hero.MyHero.myRoleData.m_VIPActionTimes[5] < nT)
                {
                    Hero.MyHero.myRoleData.m_VIPActionTimes[5]++;
                }
                else
                {
                    Hero.MyHero.Gold -= SoulCircle.dic[nIndex].NeedMoney01*2/3;
                }
            }
        }
        // Every offline catch, won or lost, rolls to open the next circle when r1 <= ActiveChance,
        // so ActiveChance 3000 gives 3001 chances in 10000. Circle 4 has no next circle.
        int r1 = UnityEngine.Random.Range(0, 10000);
        if (r1 <= SoulCircle.dic[nIndex].ActiveChance&&nIndex<4)
        {
            SoulCircleActive[nIndex+1] = true;
        }
        // Using a higher circle closes it, while circle 0 stays open as the fallback.
        if (nIndex!=0)
        {
            SoulCircleActive[nIndex] = false;
        }
        if (this.onActiveCircle != null)
        {
            this.onActiveCircle();
        }
        return true;
    }


    //捕捉的魂石随机生成
    private InvGameItem CreateSoulStone(int nCircle)
    {
        // Rolls a quality by subtracting the circle's four chances in turn from a 0 to 9999 roll
        // and stopping at the first result of zero or below. With chances 5000, 3000, 1500, 500
        // and roll 8200: 8200-5000=3200, then 3200-3000=200, then 200-1500<0, so quality 2. If the
        // roll exceeds the sum of the chances, i ends at 4.
        InvGameItem item = null;
        int nRan = UnityEngine.Random.Range(0, 10000);
        int[] array = new int[]
		{
			SoulCircle.dic[nCircle].Chance1,
			SoulCircle.dic[nCircle].Chance2,
			SoulCircle.dic[nCircle].Chance3,
			SoulCircle.dic[nCircle].Chance4
		};
        int i = 0;
        for (; i < 4; i++)
        {
            nRan -= array[i];
            if (nRan <= 0)
            {
                break;
            }
        }
        // Picks uniformly among all stones of that quality and starts the new stone at level 1
        // with no exp; if no stone has that quality, the result is null.
        List<SoulStoneAttr> list = new List<SoulStoneAttr>();
        foreach (int nKey in SoulStoneAttr.dic.Keys)
        {
            if ((int)SoulStoneAttr.dic[nKey].Quality == i)
            {
                list.Add(SoulStoneAttr.dic[nKey]);
            }
        }
        if (list.Count > 0)
        {
            int i2 = UnityEngine.Random.Range(0, list.Count);
            item = InvGameItem.createNewItem((int)list[i2].SoulID);
            item.mSoulStone.m_SoulAttr = list[i2];
            item.mSoulStone.m_nExp = 0;
            item.mSoulStone.m_nLevel = 1;
        }
        return item;
    }
    /*5
     *检查魂石是否可以装备
     * */
    public bool TestToEquipSoul(InvGameItem item)
    {
        // Three rules apply. Quality 0 stones cannot be equipped, no two equipped stones may share
        // an AttrType, and the equipped count must stay below the number of open slots. Each
        // failure shows its own tip and returns false.
        if (item == null)
        {
            return false;
        }
        int num = 0;
        int num2 = 0;
        if (item.mSoulStone.m_SoulAttr.Quality==0)
        {
            UIFontEffectManager.AddFontEffect("SoulTip3",null,true,3f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            return false;
        }
        // The duplicate check returns inside the loop, so the two counts are complete only when no
        // duplicate is found.
        for (int i = 0; i < 8; i++)
        {
            if (equippedSouls[i] != null&&
                (int)equippedSouls[i].mSoulStone.m_SoulAttr.AttrType == (int)item.mSoulStone.m_SoulAttr.AttrType)
            {
                UIFontEffectManager.AddFontEffect("SoulTip1", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                return false;
            }
            if (this.mSoulEquipActive[i]) 
            {
                num++;
            }
            if (equippedSouls[i] != null)
            {
                num2++;
            }
        }
        // At level 32 two slots are open; with two stones equipped, 2 >= 2 and the stone is
        // refused.
        if (num2 >= num)
        {
            UIFontEffectManager.AddFontEffect("SoulTip2", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
            return false;
        }
        return true;
    }
    public int GetSoulActiveNum()
    {
        // Counts open slots the same way TestToEquipSoul does.
        int num = 0;
        for (int i = 0; i < 8; i++)
        {
            if (this.mSoulEquipActive[i])
            {
                num++;
            }
        }
        return num;
    }
    //魂石替换  参数：要替换的魂石
    public bool Replace(InvGameItem item)
    {
        // After the checks, the stone is sent to the first open, empty slot. The three-argument
        // Replace takes a one-based slot number, hence i+1.
        if (!TestToEquipSoul(item))
        {
            return false;
        }
        if (equippedSouls == null)
        {
            UTools.__LogInfo("InvEquipment Error equippedSouls == null");
        }
        for (int i = 0; i < SoulManager.MAXLEVEL; i++)
        {
            if (this.mSoulEquipActive[i] && equippedSouls[i] == null)
            {
                Replace(i+1, item, false);
                if (OnSoulReplace != null)
                {
                    OnSoulReplace();
                }
                return true;
            }
        }
        return false;
    }
    public void Replace(int slot, InvGameItem item, bool drag)
    {

        // slot is one-based, and the request sends slot-1. A null item asks to clear the slot,
        // with uid -1. A request is sent only in network mode when drag is false. The local slot
        // array is left to HandleEquipStones.
        if (item != null)
		{
			if (!TestToEquipSoul (item))
				return;
			
		}
		if (equippedSouls == null)
		{
			UTools.__LogInfo("InvEquipment Error equippedSouls == null");
		}
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && !drag)
        {
            if (item == null)
            {
                NetLogic.Instance.SoulStonePosChange(slot-1, -1, false);
            }
            else
            {
                NetLogic.Instance.SoulStonePosChange(slot-1, item.ItemUID, true);
            }

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }
	//处理装备/卸载魂石
	public void HandleEquipStones( int slot, InvGameItem item)
	{
		// slot here is zero-based. The old stone's attribute callbacks are removed before the slot
		// is overwritten, because afterwards equippedSouls[slot] no longer refers to it. Then the
		// new stone's callbacks are added and the main frame is asked to refresh attributes.
		if (equippedSouls == null)
		{
			UTools.__LogInfo("InvEquipment Error equippedSouls == null");
		}
		InvGameItem oldObj = equippedSouls [slot];
		if (oldObj != null)
		{
			Hero.MyHero.AttrData.onBaseAttrCallback -= equippedSouls[slot].GetBaseAttrData;
			Hero.MyHero.AttrData.onAttrCallback -= equippedSouls[slot].GetAttrData;
		}
		equippedSouls[slot] = item;
		
		// Register the new equipment
		if (item != null)
		{
			Hero.MyHero.AttrData.onBaseAttrCallback += equippedSouls[slot].GetBaseAttrData;
			Hero.MyHero.AttrData.onAttrCallback += equippedSouls[slot].GetAttrData;
		}
		Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
        if (OnSoulReplace != null)
        {
            OnSoulReplace();
        }
	}

    #endregion
    public delegate void VoidDelegate();

    #region CombineSoul
    /// <summary>
    /// Orders the two stones the same way StartCombine does: higher quality wins, then higher
    /// level, and item1 wins ties. It outputs the target, the stone to be consumed and the exp it
    /// would add (its stored exp plus base Exp). It returns false when the target is already at
    /// MAXLEVEL, and it changes nothing.
    /// </summary>
    public bool PrepareCombine(InvGameItem item1, InvGameItem item2, out InvGameItem itemnew1, out InvGameItem itemnew2, out int Exp)
    {
        if ((int)item1.mSoulStone.m_SoulAttr.Quality > (int)item2.mSoulStone.m_SoulAttr.Quality)
        {
            itemnew1 = item1;
            itemnew2 = item2;
            Exp = item2.mSoulStone.m_nExp + (int)item2.mSoulStone.m_SoulAttr.Exp;
            if (item1.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality < (int)item2.mSoulStone.m_SoulAttr.Quality)
        {
            itemnew1 = item2;
            itemnew2 = item1;
            Exp = item1.mSoulStone.m_nExp + (int)item1.mSoulStone.m_SoulAttr.Exp;
            if (item2.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel > item2.mSoulStone.m_nLevel)
        {
            itemnew1 = item1;
            itemnew2 = item2;
            Exp = item2.mSoulStone.m_nExp + (int)item2.mSoulStone.m_SoulAttr.Exp;
            if (item1.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel < item2.mSoulStone.m_nLevel)
        {
            itemnew1 = item2;
            itemnew2 = item1;
            Exp = item1.mSoulStone.m_nExp + (int)item1.mSoulStone.m_SoulAttr.Exp;
            if (item2.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel == item2.mSoulStone.m_nLevel)
        {
            itemnew1 = item1;
            itemnew2 = item2;
            Exp = item2.mSoulStone.m_nExp + (int)item2.mSoulStone.m_SoulAttr.Exp;
            if (item1.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
        else
        {
            itemnew1 = item1;
            itemnew2 = item2;
            Exp = item2.mSoulStone.m_nExp + (int)item2.mSoulStone.m_SoulAttr.Exp;
            if (item1.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Chooses the target by that same order and merges the other stone into it; the return value
    /// is the surviving stone.
    /// </summary>
    public InvGameItem StartCombine(InvGameItem item1, InvGameItem item2)
    {
        if ((int)item1.mSoulStone.m_SoulAttr.Quality > (int)item2.mSoulStone.m_SoulAttr.Quality)
        {
            return Combine(item1, item2);
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality < (int)item2.mSoulStone.m_SoulAttr.Quality)
        {
            return Combine(item2, item1);
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel > item2.mSoulStone.m_nLevel)
        {
            return Combine(item1, item2);
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel < item2.mSoulStone.m_nLevel)
        {
            return Combine(item2, item1);
        }
        else if ((int)item1.mSoulStone.m_SoulAttr.Quality == (int)item2.mSoulStone.m_SoulAttr.Quality
            && item1.mSoulStone.m_nLevel == item2.mSoulStone.m_nLevel)
        {
            return Combine(item1, item2);
        }
        return Combine(item1, item2);
    }

    /// <summary>
    /// A target already at MAXLEVEL is returned unchanged and item2 is kept. Otherwise item2's base
    /// and stored exp are added to item1, and item2 is then deleted from the soul pack by UID.
    /// </summary>
    private InvGameItem Combine(InvGameItem item1, InvGameItem item2)
    {
        if (item1.mSoulStone.m_nLevel>=SoulManager.MAXLEVEL)
        {
            return item1;
        }
        UTools.__LogInfo("soulstone combine  ="+item1.ItemUID.ToString()+" ;item2= "+item2.ItemUID.ToString());
        item1.mSoulStone.m_nExp += (int)item2.mSoulStone.m_SoulAttr.Exp;
        item1.mSoulStone.m_nExp += item2.mSoulStone.m_nExp;
        // Exp is a running total that is not reduced on level-up; the loop stops once the level
        // reaches MAXLEVEL or LvUpExp exceeds the exp.
        while (item1.mSoulStone.m_nExp >= item1.mSoulStone.LvUpExp && item1.mSoulStone.m_nLevel < SoulManager.MAXLEVEL)
        {
            item1.mSoulStone.m_nLevel++;
        }
        // At the level cap, surplus exp is clipped to LvUpExp.
        if (item1.mSoulStone.m_nExp > item1.mSoulStone.LvUpExp && item1.mSoulStone.m_nLevel == SoulManager.MAXLEVEL)
        {
            item1.mSoulStone.m_nExp = item1.mSoulStone.LvUpExp; 
        }
        if (Game.Instance.m_GameMode == GameMode.MODE_NET)
        {
        }
        Hero.MyHero.HeroSoulPack.DeleteItemByUID(item2.ItemUID);
        return item1;
    }
    public void AutoCombine()
    {
        InvGameItem item = null;
        // The first pass looks at the first 16 pack slots that are unlocked, filled and below
        // MAXLEVEL. It picks the best target by quality, then level, and the earlier slot wins
        // ties.
        for (int i = 0; i < 16; i++)
        {
            if (Hero.MyHero.HeroSoulPack.mIsLocked[i])
            {
                continue;
            }
            InvGameItem it= Hero.MyHero.HeroSoulPack.GetItemByIndex(i);
            if (it==null)
            {
                continue;
            }
            if (it.mSoulStone.m_nLevel >=SoulManager.MAXLEVEL)
            {
                continue;
            }
            if (item==null)
            {
                item = it;
            }
            else if ( (int)item.mSoulStone.m_SoulAttr.Quality < (int)it.mSoulStone.m_SoulAttr.Quality)
            {
                item = it;
            }
            else if ((int)item.mSoulStone.m_SoulAttr.Quality == (int)it.mSoulStone.m_SoulAttr.Quality
                && item.mSoulStone.m_nLevel < it.mSoulStone.m_nLevel)
            {
                item = it;
            }
        }
        if (item!=null)
        {
            // The second pass merges every other eligible stone into the target in slot order and
            // stops once the target reaches MAXLEVEL. Each merge deletes the consumed stone from
            // the pack.
            for (int i = 0; i < 16; i++)
            {
                if (item.mSoulStone.m_nLevel>=SoulManager.MAXLEVEL)
                {
                    break;
                }
                if (Hero.MyHero.HeroSoulPack.mIsLocked[i])
                {
                    continue;
                }
                InvGameItem it = Hero.MyHero.HeroSoulPack.GetItemByIndex(i);
                if (it == null)
                {
                    continue;
                }
                if (it.mSoulStone.m_nLevel >= SoulManager.MAXLEVEL)
                {
                    continue;
                }
                if (it!=item)
                {
                    item = StartCombine(item, it);
                }
            }
        }

    }
    #endregion

    #region AutoCatch
    /// <summary>
    /// Coroutine that catches on the highest open circle every 0.15 seconds. It ends when a catch
    /// fails, circle 4 opens, or bNeedBreak is set from outside. The flag is checked at the top of
    /// each pass, so a failed catch still waits once more before the loop ends.
    /// </summary>
    public IEnumerator AutoActiveSoulCircle()
    {
        bNeedBreak = false;
		while (true) 
		{
			if (bNeedBreak) 
			{
				break;	
			}
			int nIndex = 0;
			for (int i =0 ;i<5;++i) 
			{
				if (SoulCircleActive [i]) 
				{
					nIndex = i;
				}
			}
			if (!ActiveSoulCircle (nIndex)) 
			{
				bNeedBreak = true;
			}
			yield return new WaitForSeconds (0.15f);
			if (SoulCircleActive[4])
			{
				bNeedBreak = true;
			}
        }
       
    }
	
	/// <summary>
	/// Runs one auto-catch step: bFirst turns auto mode on, and a failed catch turns it off.
	/// Repeats come from SOUL_AUTOCATCH events, which schedule the controller's AutoCatchSoul half
	/// a second later.
	/// </summary>
	public void AutoCatchSoul(bool bFirst = false)
	{
		if (bFirst)
		{
			bAutoCatch = true;
		}
		if (!bAutoCatch)
		{
			return;
		}
		int nIndex = 0;
		for (int i =0 ;i<5;++i) 
		{
			if (SoulCircleActive [i]) 
			{
				nIndex = i;
			}
		}
		if (!ActiveSoulCircle (nIndex)) 
		{
			bAutoCatch = false;
			return;
		}
	}    	

	public int GetHighestActiveCircle()
	{
		// Returns the highest open circle index, or 0 when none is open, because the loop keeps
		// the last true index.
		int nIndex = 0;
		for (int i =0 ;i<5;++i) 
		{
			if (SoulCircleActive [i]) 
			{
				nIndex = i;
			}
		}
		return nIndex;
	}



    public bool ActiveSoulCircleByGem()
    {
        // Opens circle 3 directly for NeedMoney02 gems, limited by the VIP ActiveSoulCircleTime
        // count kept in action slot 0. Too few gems shows the gem exchange and fails. A used-up
        // limit or an already open circle 3 fails with no message. Offline it also grants one
        // splinter.
        if (Hero.MyHero.Gem<SoulCircle.dic[3].NeedMoney02)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();
            return false;
        }
		if (Hero.MyHero.myRoleData.m_VIPActionTimes[0]>= VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ActiveSoulCircleTime)
        {
            return false;
        }
        if (  SoulCircleActive[3] )
        {
            return false;
        }
        // Online, only request 5 for circle 3 is sent, and nothing local changes.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET)
        {
            NetLogic.Instance.CostMoneyAndOther(5 , 3);
            return true;
        }
        Hero.MyHero.Gem -= SoulCircle.dic[3].NeedMoney02;
		Hero.MyHero.myRoleData.m_VIPActionTimes[0]++;
        SoulCircleActive[3] = true;
        m_Splinter++;
        UIFontEffectManager.AddFontEffect("GetSoulSplinter", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
        if (this.onActiveCircle != null)
        {
            this.onActiveCircle();
        }
        return true;
    }

    #endregion


    public bool m_bIsAutoUpdating = false;
    private SoulSlot m_Slot = SoulSlot.SOUL_MAX;
    /// <summary>
    /// Each call flips auto upgrade. Turning it on upgrades the slot once and remembers it; turning
    /// it off resets to SOUL_MAX, meaning no slot.
    /// </summary>
    public void AutoUpdateSoulEq(SoulSlot slot)
    {
        m_bIsAutoUpdating = !m_bIsAutoUpdating;
        if (m_bIsAutoUpdating)
        {
            Hero.MyHero.myRoleData.SoulUpdate(slot);
            m_Slot = slot;
        }
        else
        {
            m_Slot = SoulSlot.SOUL_MAX;
        }
        
    }
    public void DoAutoUpdateSoulEq()
    {
        // Upgrades the remembered slot again only while auto mode is on and a slot is set.
        if (m_bIsAutoUpdating)
        {
            if (m_Slot!=SoulSlot.SOUL_MAX)
            {
                Hero.MyHero.myRoleData.SoulUpdate(m_Slot);
            }
        }
    }

    /// <summary>
    /// Totals the exp the given stones would give. Each stone adds its base Exp plus its stored
    /// exp, or MaxExp when at MAXLEVEL, so base 20 and stored 150 below the cap give 170. A null
    /// list gives 0, and stones without mSoulStone are skipped.
    /// </summary>
    public int CanGetExp(List<InvGameItem> stones)
    {
        int val = 0;
        if (stones!=null)
        {
            foreach (InvGameItem it in stones)
            {
                if (it.mSoulStone!=null)
                {
                    val += (int)it.mSoulStone.m_SoulAttr.Exp;
                    if (it.mSoulStone.m_nLevel < MAXLEVEL)
                    {
                        val += it.mSoulStone.m_nExp;
                    }
                    else
                    {
                        val += it.mSoulStone.MaxExp;
                    }
                        
                }
            }
        }
        return val;
    }

    public void ApplyUpStone(int stoneuid, int[] uids)
    {
        // The merge request is sent only when the network is up; otherwise nothing happens.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SoulStonesCombine(stoneuid, uids);

            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }

    private void OnGameEventHander(GameEventArgs args)
    {
        // UI_SOUL_UPDATE raises onActiveCircle again. The other two events use Unity's Invoke to
        // call the hero controller's methods by name after 0.5 seconds.
        switch (args.Type)
        {
            case GameETypes.UI_SOUL_UPDATE:
                if (onActiveCircle != null)
                {
                    onActiveCircle();
                }
                break;
            case GameETypes.SOUL_AUTOCATCH:
                Hero.MyHero.m_Controller.Invoke("AutoCatchSoul", 0.5f);
                break;
            case GameETypes.SOUL_LvUp_Return:
                Hero.MyHero.m_Controller.Invoke("AutoUpdateSoul", 0.5f);
                break;
        }
    }

    private void DoNetWork()
    {

    }
}
