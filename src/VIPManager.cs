/*
 * Lazily created singleton that answers VIP questions from the hero's role data and the static VIP
 * and GiftConfig tables, and sends gift claims and game-point purchases through
 * NetLogic.CostMoneyAndOther. Which VIP gifts have been claimed is held as a bitmask. Buying game
 * points is a chain of message boxes. ApplyBuyGamePoint first offers any game-point item already
 * in the backpack. Declining falls through to ClickAddGamePoint, which offers a gem purchase, and
 * OnBuyGamePoint confirms it. Two game event types are forwarded to the refresh delegates, so UI
 * code subscribes to those delegates rather than to Game directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VIPManager
{
	public delegate void voidDelgate();

	/// <summary>
	/// When false, ApplyDailyGift shows the "VIPDailyGiftNextDay" font effect instead of sending a
	/// request; nothing in this class sets it.
	/// </summary>
	public bool m_bIsCanGetDailyGift;

	public bool m_bIsCanGetVIPGift;

	public int m_nVIPEXP;

	/// <summary>
	/// Bit ID is 1 once gift ID has been claimed; for example 5 (binary 101) marks gifts 0 and 2 as
	/// claimed.
	/// </summary>
	public int m_nGotVIPGift;

	public const int VIPMax = 12;

	public VIPManager.voidDelgate onRefreshDailyGift;

	public VIPManager.voidDelgate onRefreshVIPGiftStatus;

	private static VIPManager mInstance;

	public GiftStatus[] m_VIPGiftStatus = new GiftStatus[12];

	/// <summary>
	/// Only shown in the purchase tip as the amount gained per purchase.
	/// </summary>
	public int BuyGamePoint = 100;

	/// <summary>
	/// Checked against the current level's BuyGamePoint limit and passed to the cost formula; this
	/// class never changes it.
	/// </summary>
	public int BuyGamePointTime;

	/// <summary>
	/// Cached by ApplyBuyGamePoint so the OnUseGamePoint callback can pick from the same list
	/// later.
	/// </summary>
	private List<InvGameItem> items;

	/// <summary>
	/// Subscribes to Game.Instance, so Game must exist before the first MyVIPManager access.
	/// </summary>
	public VIPManager()
	{
		Game.Instance.onGameEvent += new Game.OnGameEventHandler(this.OnGameEventHander);
	}

	/// <summary>
	/// Creates the instance on first read, so callers never see null.
	/// </summary>
	public static VIPManager MyVIPManager
	{
		get
		{
			VIPManager.CreateInstance();
			return VIPManager.mInstance;
		}
	}

	public static void CreateInstance()
	{
		if (VIPManager.mInstance == null)
		{
			VIPManager.mInstance = new VIPManager();
		}
	}

	public int GetVIPGiftCanGetNum()
	{
		int num = 0;
		for (int i = 0; i < 12; i++)
		{
			if (this.GetVIPGiftStatus(i) == GiftStatus.Gift_CanGet)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// IDs are zero-based, and gift ID belongs to VIP level ID+1, using mVIPRealLevel rather than
	/// mVIPLevel. With real level 3 and m_nGotVIPGift 2 (binary 010), IDs 0 and 2 are CanGet, ID 1
	/// is Got and ID 3 is None.
	/// </summary>
	public GiftStatus GetVIPGiftStatus(int ID)
	{
		if (Hero.MyHero.myRoleData == null)
		{
			return GiftStatus.Gift_None;
		}
		int num = this.m_nGotVIPGift >> ID & 1;
		if (ID <= Hero.MyHero.myRoleData.mVIPRealLevel - 1)
		{
			if (num == 0)
			{
				return GiftStatus.Gift_CanGet;
			}
			return GiftStatus.Gift_Got;
		}
		else
		{
			return GiftStatus.Gift_None;
		}
	}

	public int VIPLevel
	{
		get
		{
			return Hero.MyHero.myRoleData.mVIPLevel;
		}
	}

	/// <summary>
	/// Always 0, so GetVipNeedChargeNext returns the same value as GetVipNeedCharge.
	/// </summary>
	public int ChargedGems
	{
		get
		{
			return 0;
		}
	}

	public string GetVipDesc(int nLevel)
	{
		if (VIP.dic.ContainsKey(nLevel))
		{
			return VIP.dic[nLevel].Desc;
		}
		return null;
	}

	/// <summary>
	/// Returns the NeedGem of the next level. At level 12, the top level, it returns level 12's own
	/// value. It returns 0 when the current level has no table entry.
	/// </summary>
	public int GetVipNeedCharge()
	{
		if (VIP.dic.ContainsKey(Hero.MyHero.myRoleData.mVIPLevel))
		{
			if (Hero.MyHero.myRoleData.mVIPLevel < 12)
			{
				return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel + 1].NeedGem;
			}
			return VIP.dic[12].NeedGem;
		}
		return 0;
	}

	public int GetVipNeedChargeNext()
	{
		return this.GetVipNeedCharge() - this.ChargedGems;
	}

	public void ApplyVIPGift()
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CostMoneyAndOther(14, 0, 6, null, -1);
		}
	}

	/// <summary>
	/// The gem check happens locally before any request. ID+1 is sent to match the level-based keys
	/// used by VipGiftGemNow.
	/// </summary>
	public void ApplyVIPGift(int ID)
	{
		int num = this.VipGiftGemNow(ID);
		if (Hero.MyHero.Gem < num)
		{
			UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			return;
		}
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CostMoneyAndOther(14, ID + 1, 6, null, -1);
		}
	}

	/// <summary>
	/// Index 1 of GiftGem is the price that ApplyVIPGift checks; VipGiftGemOrigin reads index 0
	/// instead. Both are keyed by nLevel+1.
	/// </summary>
	public int VipGiftGemNow(int nLevel)
	{
		if (VIP.dic.ContainsKey(nLevel + 1))
		{
			return VIP.dic[nLevel + 1].GiftGem[1];
		}
		return 0;
	}

	public int VipGiftGemOrigin(int nLevel)
	{
		if (VIP.dic.ContainsKey(nLevel + 1))
		{
			return VIP.dic[nLevel + 1].GiftGem[0];
		}
		return 0;
	}

	public void ApplyDailyGift()
	{
		if (!this.m_bIsCanGetDailyGift)
		{
			object[] args = new object[]
			{
				"VIPDailyGiftNextDay",
				null,
				true
			};
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
			return;
		}
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CostMoneyAndOther(14, 0, 7, null, -1);
		}
	}

	/// <summary>
	/// Unlike the gem lookups, this is keyed by ID itself, not ID+1. It returns null when the level
	/// is missing. It returns an empty list with giftid -1 when the gift config is missing. Each of
	/// the ten award slots is added only when the first element of its AwardID array is nonzero.
	/// </summary>
	public List<InvGameItem> GetVIPGiftItems(int ID, out int giftid)
	{
		giftid = -1;
		if (!VIP.dic.ContainsKey(ID))
		{
			return null;
		}
		List<InvGameItem> list = new List<InvGameItem>();
		int giftID = VIP.dic[ID].GiftID;
		if (GiftConfig.dic.ContainsKey(giftID))
		{
			if (GiftConfig.dic[giftID].AwardID1[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID1[0], GiftConfig.dic[giftID].AwardNum1, 0));
			}
			if (GiftConfig.dic[giftID].AwardID2[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID2[0], GiftConfig.dic[giftID].AwardNum2, 0));
			}
			if (GiftConfig.dic[giftID].AwardID3[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID3[0], GiftConfig.dic[giftID].AwardNum3, 0));
			}
			if (GiftConfig.dic[giftID].AwardID4[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID4[0], GiftConfig.dic[giftID].AwardNum4, 0));
			}
			if (GiftConfig.dic[giftID].AwardID5[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID5[0], GiftConfig.dic[giftID].AwardNum5, 0));
			}
			if (GiftConfig.dic[giftID].AwardID6[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID6[0], GiftConfig.dic[giftID].AwardNum6, 0));
			}
			if (GiftConfig.dic[giftID].AwardID7[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID7[0], GiftConfig.dic[giftID].AwardNum7, 0));
			}
			if (GiftConfig.dic[giftID].AwardID8[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID8[0], GiftConfig.dic[giftID].AwardNum8, 0));
			}
			if (GiftConfig.dic[giftID].AwardID9[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID9[0], GiftConfig.dic[giftID].AwardNum9, 0));
			}
			if (GiftConfig.dic[giftID].AwardID10[0] != 0)
			{
				list.Add(InvGameItem.createNewItem(GiftConfig.dic[giftID].AwardID10[0], GiftConfig.dic[giftID].AwardNum10, 0));
			}
			giftid = giftID;
		}
		return list;
	}

	/// <summary>
	/// The game-point purchase entry is shown from VIP level 1 up.
	/// </summary>
	public bool m_bIsBuyGPShow
	{
		get
		{
			return Hero.MyHero.myRoleData.mVIPLevel >= 1;
		}
	}

	/// <summary>
	/// Stops at the level's purchase limit. Otherwise it shows the cost, the amount, the purchases
	/// so far and the limit, and OK calls OnBuyGamePoint.
	/// </summary>
	public void ClickAddGamePoint()
	{
		if (this.BuyGamePointTime >= VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].BuyGamePoint)
		{
			UIFontEffectManager.AddFontEffect("NotEnoughBuyTime", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			return;
		}
		int buyGamePoint = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].BuyGamePoint;
		// The price comes from the shared coefficient table and grows with BuyGamePointTime, so
		// each further purchase can cost a different amount.
		int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyGP_Cost, this.BuyGamePointTime);
		string[] msgInfo = new string[]
		{
			num.ToString(),
			this.BuyGamePoint.ToString(),
			this.BuyGamePointTime.ToString(),
			buyGamePoint.ToString()
		};
		MessageBox.Show("tip", "BuyGPTip", msgInfo, null, new MessageBox.MessageBoxCallBack(this.OnBuyGamePoint), null, false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
	}

	public void ApplyBuyGamePoint()
	{
		this.items = new List<InvGameItem>();
		this.items = Hero.MyHero.HeroBackpack.FindGPItemById(new int[]
		{
			328001,
			328002,
			328003,
			328004,
			328005,
			328006,
			328007,
			328008,
			328009,
			328010
		});
		if (this.items != null && this.items.Count != 0)
		{
			// Picks the item with the smallest BuyItemId; on ties the earliest in the list wins.
			int num = this.items[0].BuyItemId;
			int index = 0;
			for (int i = 0; i < this.items.Count; i++)
			{
				if (num > this.items[i].BuyItemId)
				{
					num = this.items[i].BuyItemId;
					index = i;
				}
			}
			string[] msgInfo = new string[]
			{
				this.items[index].name
			};
			MessageBox.Show("tip", "UseGpTip", msgInfo, null, new MessageBox.MessageBoxCallBack(this.OnUseGamePoint), new MessageBox.MessageBoxCallBack(this.OnCancleUseGP), false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
		}
		else
		{
			// Same limit check and tip as ClickAddGamePoint, used when the backpack holds no
			// game-point item.
			if (this.BuyGamePointTime >= VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].BuyGamePoint)
			{
				UIFontEffectManager.AddFontEffect("NotEnoughBuyTime", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
				return;
			}
			int buyGamePoint = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].BuyGamePoint;
			int num2 = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyGP_Cost, this.BuyGamePointTime);
			string[] msgInfo2 = new string[]
			{
				num2.ToString(),
				this.BuyGamePoint.ToString(),
				this.BuyGamePointTime.ToString(),
				buyGamePoint.ToString()
			};
			MessageBox.Show("tip", "BuyGPTip", msgInfo2, null, new MessageBox.MessageBoxCallBack(this.OnBuyGamePoint), null, false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
		}
	}

	/// <summary>
	/// Repeats the smallest-BuyItemId selection on the cached list, so it offers the same item
	/// named in the tip. It then hands that item to UseItemFrame through its static field before
	/// opening the frame.
	/// </summary>
	private void OnUseGamePoint(object[] p)
	{
		if (this.items != null && this.items.Count != 0)
		{
			int num = this.items[0].BuyItemId;
			int index = 0;
			for (int i = 0; i < this.items.Count; i++)
			{
				if (num > this.items[i].BuyItemId)
				{
					num = this.items[i].BuyItemId;
					index = i;
				}
			}
			UseItemFrame.m_UseItem = this.items[index];
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_USE_ITEM_FRAME, null, false);
		}
	}

	/// <summary>
	/// Declining to use an item moves on to the gem purchase offer.
	/// </summary>
	private void OnCancleUseGP(object[] p)
	{
		this.ClickAddGamePoint();
	}

	/// <summary>
	/// The cost is recomputed at confirmation time. A gem shortage is handed to ExchangeManager
	/// instead of sending the request.
	/// </summary>
	public void OnBuyGamePoint(object[] p)
	{
		int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyGP_Cost, this.BuyGamePointTime);
		if (Hero.MyHero.Gem < num)
		{
			ExchangeManager.MyExchangeManager.OnGemLack();
			return;
		}
		NetLogic.Instance.CostMoneyAndOther(15, 0, 1, null, -1);
	}

	/// <summary>
	/// Other event types are ignored. Each delegate is invoked only if something has subscribed to
	/// it.
	/// </summary>
	private void OnGameEventHander(GameEventArgs args)
	{
		switch (args.Type)
		{
		case GameETypes.VIP_RefreshGift:
			if (this.onRefreshVIPGiftStatus != null)
			{
				this.onRefreshVIPGiftStatus();
			}
			break;
		case GameETypes.VIP_RefreshDailyGift:
			if (this.onRefreshDailyGift != null)
			{
				this.onRefreshDailyGift();
			}
			break;
		}
	}
}
