/*
 * Turns activity configuration rows into per-activity state objects and drives the activity
 * screens. `SingleActivity` holds one activity's id, time window, gift statuses and a two-slot
 * counter. It reads everything else live from `ActivityConfig.dic`, falling back to defaults when
 * the id is -1 or not configured, and it checks local conditions before sending gift, purchase and
 * result requests through `NetLogic`. `ActivityManager` is a lazily created singleton. It builds
 * `m_ActivitiesAll` when the `ActivityConfig` CSV loads. On an `Activity_OpenUI` game event it
 * refreshes, sorts and filters `m_Activities`, then raises the UI callbacks. Its `Init` must be
 * called to hook CSV loading, while its constructor already hooks game events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// One activity instance. Nearly every member repeats the same guard (id not -1 and present in
/// `ActivityConfig.dic`) and returns a neutral value such as 0, -1, false or null otherwise, so an
/// unconfigured activity reads as hidden and giftless.
/// </summary>
public class SingleActivity
{	
	/// <summary>
	/// Key into `ActivityConfig.dic`, copied from the row's `nDActiveID`. The value -1 is treated
	/// as no activity.
	/// </summary>
	public int m_nID;
	
	/// <summary>
	/// Filled only for rows whose `nTimeType` is 1. The begin time is set to 00:00:00 of its day,
	/// while the end and pull-off times are set to 23:59:59, so each window covers whole days.
	/// </summary>
	public DateTime? m_BeginTime;
	
	public DateTime? m_EndTime;
	
	public DateTime? m_PullOffTime;//下架时间
	
	/// <summary>
	/// Sized by `Init` to one status per configured gift id. It stays null when the id is -1 or not
	/// configured.
	/// </summary>
	public GiftStatus[] m_GetGift;
	
	public int[]	LotteryCount;

    /// <summary>
    /// Sort key for `SortByType`: higher marks come first. Copied from the row's `nMark`.
    /// </summary>
    public int m_nMark = -1;
	
	/// <summary>
	/// Slot 0 is a count checked against `nCondition` in `ApplyGetGift`, required to be 0 by
	/// `ApplyBuyMonthActivity` and summed into `VipGiftBuyCount`. Slot 1 is derived from it by
	/// `Update`.
	/// </summary>
	public int[] m_TempValue = new int[2];
	
	public void Init()
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			int num = (ActivityConfig.dic[m_nID].nGiftID.Length);
			m_GetGift = new GiftStatus[num];
		}
	}
	
	/// <summary>
	/// Returns -2 for an unknown activity, unlike `ActivitySubType`, which returns -1.
	/// </summary>
	public int ActivityType
    {
        get
        {
            if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nType;
            }
            return -2;
        }
    }

    public int ActivitySubType
    {
        get
        {
            if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nSubType;
            }
            return -1;
        }
    }

    /// <summary>
    /// Counts gift slots whose status is `Gift_CanGet`. For example, {CanGet, other, CanGet} gives
    /// 2.
    /// </summary>
    public int GiftNum
	{
		get{
			int num = 0;
			foreach(GiftStatus status in m_GetGift)
			{
				if(status == GiftStatus.Gift_CanGet)
				{
					++num;
				}
			}
			return num;
		}
	}
	
	public int IsHaveGift
	{
		get
		{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].IsGift;
			}
			return 0;
		}
	}
	
	public int IsGroupbuy
	{
		get
		{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].IsGroupbuy;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// A gift list holding only -1 marks an activity with no gifts. So {-1} gives 0, while {5, 7}
	/// gives 2.
	/// </summary>
	public int GiftCount
	{
		get
		{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
	            if (ActivityConfig.dic[m_nID].nGiftID.Length == 1 && ActivityConfig.dic[m_nID].nGiftID[0] == -1)
	            {
	                return 0;
	            }
	            else
	            {
	                return ActivityConfig.dic[m_nID].nGiftID.Length;
	            }
			}
			return 0;
		}
	}
	
	public string GetActivityIconName
	{
		get
		{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].ActivityIcon;
			}
			return null;
		}
	}
	
	public int GetTableID
	{
		get
		{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].TableID;
			}
			return 0;
		}
	}
	
	public string[] GetRewardIcons
	{
		get{
			// Returns null when there is no config, when the icon array is empty, or when its
			// first entry is the "-1" placeholder.
			if ( ActivityConfig.dic.ContainsKey(m_nID) && ActivityConfig.dic[m_nID].RewardIcon.Length >= 1 && ActivityConfig.dic[m_nID].RewardIcon[0] != "-1")
            {
				return ActivityConfig.dic[m_nID].RewardIcon;
            }
			else
			{
				return null;
			}
			        
		}
	}
	
	public string[] GetRewardDes
	{
		get{
			// Follows the same placeholder rule as `GetRewardIcons`: an empty array or a leading
			// "-1" yields null.
			if (ActivityConfig.dic.ContainsKey(m_nID)&& ActivityConfig.dic[m_nID].RewardDes.Length >= 1 && ActivityConfig.dic[m_nID].RewardDes[0] != "-1")
            {
				return ActivityConfig.dic[m_nID].RewardDes;
            }
			else
			{
				return null;
			}
		}
	}
	
	
	
	/// <summary>
	/// Derives slot 1 as a percentage of slot 0, with `nSubParam` as the percent. For example, 250
	/// with `nSubParam` 10 gives 25.0f, truncated to 25. When slot 0 is 0, slot 1 keeps its
	/// previous value.
	/// </summary>
	public void Update()
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
        {
			if(m_TempValue[0] != 0)
			{
				float fTemp = m_TempValue[0] * (ActivityConfig.dic[m_nID].nSubParam/100.0f);
				m_TempValue[1] = (int)fTemp;
			}
            
		}
	}
	
	public bool m_bIsShow
	{
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
	        {
	            return ActivityConfig.dic[m_nID].IsShow == 1;
	        }
	        return false;
		}
	}

    /// <summary>
    /// This property and the next two compare the same `AboutPayment` field against different enum
    /// members, so at most one of them is true for an activity.
    /// </summary>
    public bool IsAboutPayment {
		get
		{
			if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].AboutPayment == (int)AboutPayment.Payment;
            }
            return false;
		} 
	}
	
	public bool IsShowTimeCount {
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].AboutPayment == (int)AboutPayment.IsShow;
            }
            return false;
		}	
	}
	
	public bool IsBuyMonthCard
	{
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].AboutPayment == (int)AboutPayment.IsMonthCard;
            }
            return false;
		}
	}

    /// <summary>
    /// `nType` 4 shows the player button and, through `IsShowAwardBtn`, hides the award button.
    /// Types 13 and 14 hide the award display.
    /// </summary>
    public bool IsShowPlayerBtn
    {
        get
        {
            if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nType == 4;
            }
            return false;
        }
    }

    public bool IsShowAward
    {
        get
        {
            if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nType != 13 && ActivityConfig.dic[m_nID].nType != 14;
            }
            return false;
        }
    }

    public bool IsShowAwardBtn
    {
        get
        {
            if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nType != 4;
            }
            return false;
        }
    }
	
	/// <summary>
	/// Compares against the same `nSubParam` that `Update` uses as a percentage.
	/// </summary>
	public bool IsAboutPayback
	{
		get
		{
			if (m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
            {
                return ActivityConfig.dic[m_nID].nSubParam >= (int)ActivityCommissional.Back_OnePercent;
            }
			return false;
		}
	}
	
	/// <summary>
	/// Reading this property has a side effect: a failed level check (`LimitType` 0) or mission
	/// check (`LimitType` 1) pops a floating message. Any other limit type passes. An unconfigured
	/// activity returns false with no message.
	/// </summary>
	public bool IsCanOpenUI
	{
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
			{
				if(ActivityConfig.dic[m_nID].LimitType == 0)
				{
					if(Hero.MyHero.Level < ActivityConfig.dic[m_nID].LimitNum)
					{
						UIFontEffectManager.AddFontEffect("LevelLow",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);							
						return false;						
					}
				}
				else if(ActivityConfig.dic[m_nID].LimitType == 1)
				{
					if(Hero.MyHero.myRoleData.currMission < ActivityConfig.dic[m_nID].LimitNum)
					{
						UIFontEffectManager.AddFontEffect("NotActive",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
						return false;
					}
				}
				
				return true;
			}
			return false;
			
		}
	}
	public int OpenUI
	{
		get{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].openUI;
			}
			return -1;
		}
	}
	public string ActivityButtonStr
	{
		get{
			// A `LimitType` of -1 means the activity has no button, so the label is null.
			if(ActivityConfig.dic.ContainsKey(m_nID)&& ActivityConfig.dic[m_nID].LimitType != -1)
			{

				return ActivityConfig.dic[m_nID].ButtonStr;
			}
			return null;
		}
	}
	
	public int LimitType
	{
		get{
			if(ActivityConfig.dic.ContainsKey(m_nID))
			{

				return ActivityConfig.dic[m_nID].LimitType;
			}
			return 0;
		}
	}
	/// <summary>
	/// `IsCanOpenUI` is evaluated first so the player sees why the jump was refused. The config's
	/// `openUI` value is cast directly to an `AssistUIType`.
	/// </summary>
	public void ActivityButtonClick()
	{
		if(IsCanOpenUI && ActivityConfig.dic.ContainsKey(m_nID))
		{
			AssistantManager.MyAssistantManager.AssistGoTo((AssistUIType)(ActivityConfig.dic[m_nID].openUI),ID_FRAME.ID_NONE);
			

		}
	}
	
	/// <summary>
	/// Checks run in order: enough gems for the real cost, the slot-0 count still 0, and the first
	/// gift not waiting to be collected. Only then is a confirmation shown with the cost filled in.
	/// `m_GetGift` must already have been sized by `Init`.
	/// </summary>
	public void ApplyBuyMonthActivity()
    {
		int cost = GiftRealCost;
		if(Hero.mInstance.myRoleData.Gem < GiftRealCost)
		{
			UIFontEffectManager.AddFontEffect("NoGem",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
			return;
		}
		if(m_TempValue[0] != 0)
		{
			UIFontEffectManager.AddFontEffect("OnlyZeroCanBuy",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
			return;
		}
		if(m_GetGift[0] == GiftStatus.Gift_CanGet)
		{
			UIFontEffectManager.AddFontEffect("FirstGainGift",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
			return;
		}
		MessageBox.Show("tip","BuyMonthActivity",
							new string[]{cost.ToString()},null,OnBuyOk,OnCancel);
	}
	
	/// <summary>
	/// Declining the purchase sends nothing.
	/// </summary>
	void OnCancel (params object[] args)
	{
			
	}
	/// <summary>
	/// The purchase request, code 46 with this activity's id, is sent only when `NetWorkOk` reports
	/// success. Otherwise nothing happens.
	/// </summary>
	void OnBuyOk (params object[] args)
	{
		if(Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CostMoneyAndOther(46,m_nID,-1,null,-1);
		}
	} 
	/// <summary>
	/// Builds a localization key from `AboutPayment`, so 3 gives "ActivityStr3". A lookup result
	/// equal to the key itself is taken as no translation and returned as null. An `AboutPayment`
	/// of -1 skips the lookup.
	/// </summary>
	public string ActivityStr()
	{
		if(ActivityConfig.dic.ContainsKey(m_nID))
		{
			int nType = ActivityConfig.dic[m_nID].AboutPayment;
			if(nType != -1)
			{
				 string str = "ActivityStr" + nType.ToString();
				string strOut = Localization.instance.Get(str);
				return (strOut == str ? null : strOut);
			}
			
		}
		return null;
	}
	
	/// <summary>
	/// Exposes the slot-0 count, but only for configured activities.
	/// </summary>
	public int ActivityNum()
	{
		if(ActivityConfig.dic.ContainsKey(m_nID))
		{
			return m_TempValue[0];
		}
		return 0;
	}
	public int VipLevel
	{
		get{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
			{
				return ActivityConfig.dic[m_nID].VipLevel;
			}
			return 0;
		}
	}
	public string GetGiftIcon(int nIndex)
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			return ActivityConfig.dic[m_nID].GiftIcon[nIndex];
		}
		return null;
	}
	/// <summary>
	/// `outGiftID` stays -1 unless the gift id at `nIndex` exists in `GiftConfig`, which is also
	/// the only case returning items.
	/// </summary>
	public List<InvGameItem> GetGiftItem(int nIndex,out int outGiftID)
	{
		outGiftID = -1;
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			int nID = ActivityConfig.dic[m_nID].nGiftID[nIndex];
			if(GiftConfig.dic.ContainsKey(nID))
			{
				outGiftID = nID;
				return GiftManager.MyGiftManager.GetItems(nID);
			} 
				
		}
		return null;
	}
	/// <summary>
	/// Totals item counts across every gift of the activity, not just one index. Ids missing from
	/// `GiftConfig`, such as the -1 placeholder, add nothing.
	/// </summary>
	public int GiftItemNum
	{
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
			{
				int num = 0;
				foreach(int nID in ActivityConfig.dic[m_nID].nGiftID)
				{
					if(GiftConfig.dic.ContainsKey(nID))
					{
						num += GiftManager.MyGiftManager.GetItemNum(nID);
					} 
				}
				return num;
			}
			return 0;
		}
	}
	public bool HaveGiftItem(int nIndex)
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			int nID = ActivityConfig.dic[m_nID].nGiftID[nIndex];
			if(GiftConfig.dic.ContainsKey(nID))
			{
				return true;
			} 
				
		}
		return false;
	}
	public string GetName()
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			return ActivityConfig.dic[m_nID].namekey;
		}
		return null;
	}
	public string GetActivityDesc()
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			return ActivityConfig.dic[m_nID].namedescription;
		}
		return null;
	}
	
	public string GetDesc()
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			return ActivityConfig.dic[m_nID].description;
		}
		return null;
	}
	/// <summary>
	/// Applies the same rule as `GiftCount`: a lone -1 entry means zero gifts.
	/// </summary>
	public int GetGiftNum()
	{
		if(ActivityConfig.dic.ContainsKey(m_nID))
		{
            if (ActivityConfig.dic[m_nID].nGiftID.Length == 1 && ActivityConfig.dic[m_nID].nGiftID[0] == -1)
            {
                return 0;
            }
            else
            {
                return ActivityConfig.dic[m_nID].nGiftID.Length;
            }
		}
		return 0;
	}
	
	/// <summary>
	/// Returns the raw first entry, which may be the -1 placeholder. Returns 0 for an unconfigured
	/// activity.
	/// </summary>
	public int GetFirstGift()
	{
		if(ActivityConfig.dic.ContainsKey(m_nID))
		{
			return ActivityConfig.dic[m_nID].nGiftID[0];
		}
		return 0;
	}
	public string GetGiftName(int nIndex)
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			int nID = ActivityConfig.dic[m_nID].nGiftID[nIndex];
			return GiftManager.MyGiftManager.GetGiftBoxNameKey(nID);
			
			
		}
		return null;
	}
	public string GetGiftDesc(int nIndex)
	{
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			int nID = ActivityConfig.dic[m_nID].nGiftID[nIndex];
			return GiftManager.MyGiftManager.GetGiftDesc(nID);
		}
		return null;
	}
	/// <summary>
	/// The bag check applies to every activity and needs strictly more free slots than the item
	/// total of all its gifts. For example, 3 items with 3 free slots is refused. Further checks
	/// apply only to purchasable gifts, `nType` 10.
	/// </summary>
	public void ApplyGetGift(int nIndex)
	{
		if((Hero.MyHero.HeroBackpack.GetEmptySlotNum()) <= GiftItemNum)
		{
			UIFontEffectManager.AddFontEffect("NotEnoughEmptySlot",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
			return;
		}
		if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
		{
			if(ActivityConfig.dic[m_nID].nType == 10)
			{
                // This compares LimitNum against the hero's level, as IsCanOpenUI does.
                if (ActivityConfig.dic[m_nID].LimitType == 0 && ActivityConfig.dic[m_nID].LimitNum > Hero.MyHero.Level)
                {
                    UIFontEffectManager.AddFontEffect("LevelLow", null, true, 3, 0.2f, 0.0f, 0.3f, 0, false, false, 0, 20, 20);
                    return;
                }

			    // VIP gifts share one purchase limit from the `VipGiftLimit` define.
			    // `VipGiftBuyCount` is the sum that `UpdateGiftActivity` gathers over VIP gift
			    // activities.
			    if(VipLevel > 0)
			    {
					int data = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_VipGiftLimit,0);
			        if( ActivityManager.MyActivityManager.VipGiftBuyCount >= data)
			        {
						 UIFontEffectManager.AddFontEffect("VipActivityBuyNumZero",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
					     return;
			        }
			    }  
				// For example, with `nCondition` 3, a slot-0 count of 3 and a nonzero
				// `GiftBuyType`, the purchase is refused. An `nCondition` of 0 or less means there
				// is no count limit.
				if(m_TempValue[0] >= ActivityConfig.dic[m_nID].nCondition && ActivityConfig.dic[m_nID].nCondition > 0 && GiftBuyType != 0)
				{
					UIFontEffectManager.AddFontEffect("ActivityBuyNumZero",null,true,3,0.2f,0,0.3f,0,false,false,0,20,20);
					return ;
				}				
				// A gem shortfall hands off to the exchange manager instead of showing a message.
				if(GiftRealCost > Hero.MyHero.Gem)
				{
					ExchangeManager.MyExchangeManager.OnGemLack();
					return ;
				}			
			}
 
		}
		
		// Reached by every activity type that passed the checks above. Nothing is sent when
		// `NetWorkOk` reports failure.
		if(Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetDynamicAcitveReward(m_nID,nIndex);
		}	
		
	}
	
	public int GiftMaxNum
	{
		get{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
	        {
	            return ActivityConfig.dic[m_nID].nCondition;
	        }
	        return 0;
		}
	}
	
	/// <summary>
	/// Read from the config's `nwardtime` column. A value of 0 disables the count limit in
	/// `ApplyGetGift`.
	/// </summary>
	public int GiftBuyType
	{
		get{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
	        {
	            return ActivityConfig.dic[m_nID].nwardtime;
	        }
	        return 0;
		}
	}
	
	
	/// <summary>
	/// `nParam` is indexed by `GiftCondition` members, so the real and display prices sit at fixed
	/// positions in that array.
	/// </summary>
	public int GiftRealCost
	{
		get
		{
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
	        {
	            return ActivityConfig.dic[m_nID].nParam[(int)GiftCondition.RealCost];
	        }
	        return 0;
		}
	}
	
	public int GiftFakeCost
	{
		get
		{	
			if(m_nID != -1 && ActivityConfig.dic.ContainsKey(m_nID))
	        {
	            return ActivityConfig.dic[m_nID].nParam[(int)GiftCondition.fakeCost];
	        }
	        return 0;
		}
	}
	
	/// <summary>
	/// Copies the row's `nParam` into the manager's `RankList` before asking for UI info with code
	/// 4. The request is still sent for an unconfigured id, just without updating `RankList`. The
	/// `onShaLou` callback is then invoked with false, if set.
	/// </summary>
	public void ApplySpecialResult()
	{
		
		if(Game.Instance.NetWorkOk())
		{
			if (ActivityConfig.dic.ContainsKey(m_nID))
			{
				ActivityManager.MyActivityManager.RankList = ActivityConfig.dic[m_nID].nParam;
			}
			NetLogic.Instance.CommonGetUIInfoEvent(4 , m_nID);
			if(GlobalTools.Instance.onShaLou != null)GlobalTools.Instance.onShaLou(false);
		}
	}
	
	
}

/// <summary>
/// 活动
/// </summary>
public class ActivityManager
{
	public delegate void voidDelgate();
	
    public delegate void intDelgate(int id);
	
	private static ActivityManager mInstance;
	
	/// <summary>
	/// Working list for the activity screen: `Activity_OpenUI` refreshes and sorts it, and the
	/// shine, gift and notice queries scan it.
	/// </summary>
	public List<SingleActivity> m_Activities = new List<SingleActivity>();
	
	/// <summary>
	/// Built from the CSV and keyed by each row's `nDActiveID`. A reload replaces entries with the
	/// same id.
	/// </summary>
	public Dictionary<int, SingleActivity> m_ActivitiesAll = new Dictionary<int, SingleActivity>();
	
	/// <summary>
	/// Subset of `m_Activities` with `nType` 10, rebuilt from scratch by `UpdateGiftActivity`.
	/// </summary>
	public List<SingleActivity> m_GiftActivity = new List<SingleActivity>();
	
	public bool m_bIsFirstLogin = true;
	
	private int m_nVipGiftBuyCount;
	
	/// <summary>
	/// Every assignment also tells `MainFrame`, if it exists, whether VIP purchases remain: the
	/// flag is true while the count is below the `VipGiftLimit` define.
	/// </summary>
	public int VipGiftBuyCount
	{
		get{ return m_nVipGiftBuyCount; }
		set {
			m_nVipGiftBuyCount = value; 
			int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_VipGiftLimit,0);
			if(MainFrame.MyFrame != null)
			MainFrame.MyFrame.SetStoreSub(m_nVipGiftBuyCount < num? true : false);
		}
	}
	
	public bool IsExchangeCode = false;

	
	/// <summary>
	/// Set by `ClickEnterActivity` before the chosen frame opens.
	/// </summary>
	public SingleActivity m_SelectAc = null;
	
	public int[] RankList;
	
	public voidDelgate onOpenUI;
	
	public voidDelgate onOpenPlayerListUI;
	
	public voidDelgate onRefreshMallBtn;
	
	public intDelgate onRefreshUI;
	
	public DateTime? m_ServerTime= null;
	
	public string[] playerName = new string[20];
	
	/// <summary>
	/// The first access constructs the instance, whose constructor subscribes to game events.
	/// </summary>
	public static ActivityManager 	MyActivityManager
	{
		get{
			CreateInstance();
			return mInstance;
		}
	}
	public static void CreateInstance()
	{
		if(mInstance == null)
		{
			mInstance = new ActivityManager();
		}
	}
	/// <summary>
	/// Must be called for CSV loading to populate `m_ActivitiesAll`. Calling it twice subscribes
	/// the handler twice.
	/// </summary>
	public void Init()
	{
		CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoadeded;
	}
	
	public ActivityManager()
	{
		Game.Instance.onGameEvent += OnGameEventHander;
	}
	/// <summary>
	/// Ignores every CSV except `ActivityConfig`. Dates are parsed with the exact format
	/// `yyyyMMdd`. `ParseExact` throws on a value in any other form, which ends the loop at that
	/// row.
	/// </summary>
	void OnCSVLoadeded(string name)
    {
		if(name != "ActivityConfig")
		{
            return;
		}
		
		foreach(int key in ActivityConfig.dic.Keys)
		{
			SingleActivity SingleActi = new SingleActivity();
		
			SingleActi.m_nID = ActivityConfig.dic[key].nDActiveID;
            SingleActi.m_nMark = ActivityConfig.dic[key].nMark;
			SingleActi.Init();
            if (ActivityConfig.dic[key].nTimeType == 1)
            {
                string str = string.Format("{0} 00:00:00", ActivityConfig.dic[key].starttime);
                SingleActi.m_BeginTime = DateTime.ParseExact(str, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);
				
				str = string.Format("{0} 23:59:59", ActivityConfig.dic[key].continuetime);
				SingleActi.m_EndTime = DateTime.ParseExact(str, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);

			    str = string.Format("{0} 23:59:59", ActivityConfig.dic[key].nStaticTime);
			    SingleActi.m_PullOffTime = DateTime.ParseExact(str, "yyyyMMdd HH:mm:ss", CultureInfo.CurrentCulture);
            }
			
			m_ActivitiesAll[SingleActi.m_nID] = SingleActi;
			
		}
		
	}
	
	
	/// <summary>
	/// Only empties the working list.
	/// </summary>
	public void UpdateActivities()
	{
		m_Activities.Clear();
	}
	
	public void ApplyActivitiesInfo()
	{
		if(Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetDynamicAcitveList();
		}	
	}
	
	public int m_nPayment
	{
		get{
			 return Hero.MyHero.myRoleData.Payment;
		}
	}
	/// <summary>
	/// Sums collectable gifts only over activities whose config marks them shown.
	/// </summary>
	public int GiftNum
	{
		get{
			int num = 0;
			foreach(SingleActivity activity in m_Activities)
			{
				if(activity.m_bIsShow)
				{
					foreach(GiftStatus status in activity.m_GetGift)
					{
						if(status == GiftStatus.Gift_CanGet)
						{
							++num;
						}
					}
				}
			}
			return num;
		}
	}
	
	bool bGiftShine = false;
	/// <summary>
	/// The setter raises `onRefreshMallBtn` on every assignment, even when the value is unchanged.
	/// </summary>
	public bool m_bGiftShine
	{
		get{
			return bGiftShine;
		}
		set{
			bGiftShine = value;
			if (onRefreshMallBtn != null)
			{
				onRefreshMallBtn();
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the gift subset and recomputes the VIP purchase total from each VIP gift's slot-0
	/// count. It flags shine when a timed gift activity began under one day ago; for example, 10
	/// hours ago gives `TotalDays` of about 0.42, which is below 1.
	/// </summary>
	public void UpdateGiftActivity()
	{
		m_GiftActivity.Clear();
		bool ShineTag = false;
		
		// Resetting to 0 before summing keeps totals from earlier calls out. Each later `+=`
		// passes through the setter again.
		VipGiftBuyCount = 0;
		
		foreach(SingleActivity activity in m_Activities)
		{
			if(ActivityConfig.dic[activity.m_nID].nType == 10)
			{
				m_GiftActivity.Add(activity);
				if(activity.VipLevel > 0)
				{
					VipGiftBuyCount += activity.m_TempValue[0];
				}
				if(!m_bGiftShine &&  ActivityConfig.dic[activity.m_nID].nTimeType != -1 && activity.m_BeginTime.HasValue)
				{
					// m_BeginTime is only set when nTimeType is 1; activities without a begin
					// time are skipped here.
					TimeSpan tial = LocalTimeAdjustment.Localtimeadjustment.Now - activity.m_BeginTime.Value;
					if(tial.TotalDays < 1)
					{
						ShineTag = true; 
					}
				}
			}
		}
		m_bGiftShine = ShineTag;
	}
	
	public int GiftActivityNum
	{
		get{
			return m_GiftActivity.Count;
		}
	}

    /// <summary>
    /// Orders by descending `m_nMark`, then ascending `m_nID`. For example, marks 5 and 2 put the 5
    /// first, and equal marks with ids 3 and 7 put 3 first. Equal pairs never return 0.
    /// </summary>
    public static int SortByType(SingleActivity a, SingleActivity b)
    {
        if (a.m_nMark > b.m_nMark)
            return -1;
        else if (a.m_nMark == b.m_nMark)
            return a.m_nID >= b.m_nID ? 1 : -1;
        else
            return 1;
    }
	
	/// <summary>
	/// 
	/// ////////////////////开服活动比拼
	/// 
	/// </summary>
	
	public bool m_bShowSplinterActivity
	{
		// True when any current activity's config type is 14.
		get
		{
			foreach(SingleActivity activity in m_Activities)
			{
				if (ActivityConfig.dic[activity.m_nID].nType == 14)
				{
					return true;
				}
			}
			return false;
		}
	}
	
	public bool m_bShowNotice
	{
		get
		{
			// Unlike the neighbouring scans, `TryGetValue` skips activities missing from the
			// config instead of indexing them directly.
			ActivityConfig activityConfig = null;
			foreach (SingleActivity activity in m_Activities)
			{
				if ( ActivityConfig.dic.TryGetValue(activity.m_nID,out activityConfig) && activityConfig.nType == 13)
				{
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Returns the first current activity whose config type is 14, or null.
	/// </summary>
	public SingleActivity Get_ActivityConfig(int type)
	{
		foreach (SingleActivity activity in m_Activities)
			{
				if (ActivityConfig.dic[activity.m_nID].nType == 14)
				{
					return activity;
				}
			}
			return null;
	}
	
	/// <summary>
	/// For `Activity_OpenUI`: refresh each activity's derived value, sort, rebuild the gift list,
	/// then open either the exchange-code frame or the `onOpenUI` callback. `IsExchangeCode` is a
	/// one-shot flag, cleared when used. `Activity_RefreshActivity` passes `args[0]` on as an int.
	/// </summary>
	private void OnGameEventHander(GameEventArgs args)
	{	
		switch (args.Type) 
		{
		case GameETypes.Activity_OpenUI:
			foreach(SingleActivity activity in m_Activities)
			{
				activity.Update();
			}
				
            m_Activities.Sort(SortByType);
			UpdateGiftActivity();
			if (IsExchangeCode)
			{
				IsExchangeCode = false;
				CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHANGE_CODE_FRAME);
			}
			else
			{
				if (onOpenUI != null)
				{
					onOpenUI();
				}
			}
			break;
		case GameETypes.Activity_RefreshActivity:
			if (onRefreshUI != null)
			{
				onRefreshUI((int)args.args[0]);
			}
			break;
		default:
			break;
		}
	}

    public bool CheckIsWishingTree(SingleActivity selAct)
    {
        if (selAct != null && selAct.ActivityType == 15)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Branch order decides the frame. Id 1 wins regardless of type, then the type checks, then
    /// group-buy, then gift counts. For example, an activity with gifts and ids {4, 9} falls
    /// through to the multi-pack frame. Type 18 opens two frames and sets `Recheck`.
    /// </summary>
    public void ClickEnterActivity(SingleActivity selAct)
    {
        if (selAct == null)
            return;
        MyActivityManager.m_SelectAc = selAct;
        if (selAct.m_nID == 1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_LOGIN_PET_FRAME);
        }
        else if (selAct.ActivityType == 15)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WISHING_TREE_FRAME);
        }
        else if (selAct.ActivityType == 20 && selAct.ActivitySubType == 1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MAKE_RICE_DUMPLING_FRAME);
        }
        else if (selAct.ActivityType == 20 && selAct.ActivitySubType == 2)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WordEXCHANGE_FRAME);
        }
		else if (selAct.ActivityType == 18)
		{
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_CONVERSION_FRAME);
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_BAG_FRAME);
			CommonUIManager.Instance.Recheck = 11;
		}
        else if (selAct.IsGroupbuy == 1)
        {
            //兑换码
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHANGE_CODE_FRAME);
        }
        else if (selAct.ActivityType == 16)
        {
            DailyRegisterManager.MyManager.ApplyOpenDailyRegisterUI();
        }
        else if (selAct.IsHaveGift == 0)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SERVICE_ACTION_FRAME);
        }
        else if(selAct.GiftCount == 1)
        {
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SINGLE_PACKS_FRAME);
        }
        else
        {
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MULTI_PACKS_FRAME);
        }
    }
}
