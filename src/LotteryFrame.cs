/*
 * Runs a lottery wheel of twelve slots for single and ten-item draws, driven by GambleManager
 * events. A single draw blocks closing. The server's final index then starts three chained
 * coroutines that step a highlight around the wheel until it lands on that slot and grants the
 * reward. A ten draw fills ten bag icons one by one and opens the bag after a fixed delay.
 * canClose and canCloseBag block closing, tier switching and new draws while an animation runs.
 * The recasting button builds store lists from the NpcStore table for the orange store frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 抽奖Frame
/// </summary>
public class LotteryFrame : IFrame
{
    [HideInInspector]
    public Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>>(); // 道具表

    /// <summary>
    /// Store items grouped by page ID, for entries with cost type 5; the orange store reads page 0.
    /// </summary>
    public Dictionary<int, List<SellItem>> OrangeSellList = new Dictionary<int, List<SellItem>>(); // 橙色道具表


    public UILabel lb_Once;
    public UILabel lb_ten;
    public UILabel lb_dailyDraw;
    public UILocalize lb_Tip;
    public UIEventListener btn_once;
    public UIEventListener btn_Recasting;
    public UIEventListener btn_ten;
    public UIEventListener btn_close;
    public UILotterySlot[] Slots;
    public UILotterySlot[] bagSlots;
    public UIEventListener btn_closeBag;
    public UIEventListener btn_PickAll;
    public UIEventListener btn_primary;
    public UIEventListener btn_middleClass;
    public UIEventListener btn_highClass;
    public UISprite sp_Primary;
    public UISprite sp_middleClass;
    public UISprite sp_highClass;
    public UICheckbox cb_primary;
    public UICheckbox cb_middleClass;
    public UICheckbox cb_highClass;
    public GameObject go_Bag;
    public GameObject go_once;
    /// <summary>
    /// Wheel position from 0 to 11; it is reset only on activation, so each single draw starts
    /// where the last one stopped.
    /// </summary>
    int currenIndex;
    public GameObject go_Fx;      //格子动画

    [HideInInspector]
    public object[] m_args;
    int npcId;

    /// <summary>
    /// canClose is false while a draw is pending or animating; canCloseBag is false while ten
    /// results are being revealed.
    /// </summary>
    bool canClose = true;
    bool canCloseBag = true;
    /// <summary>
    /// Target slot copied from GambleManager.FinalIndex; -1 until the first result arrives.
    /// </summary>
    int Result = -1;

    protected override void Start()
    {
        base.Start();
        go_Fx.SetActive(false);

        // 打开洗练装备存储也买你
        btn_Recasting.onClick += delegate(GameObject go)
        {
            // npcId must be set before LoadSellItem, which filters NpcStore by it.
            npcId = 1006;
            LoadSellItem(); // 加载道具信息列表

            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORANGLE_STORE_FRAME, OnStoreOpenCallBack, false);
        };
    }

    void OnStoreOpenCallBack()
    {
        OrangeStoreFrame _store = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGLE_STORE_FRAME) as OrangeStoreFrame;
        if (_store != null)
        {
            // Needs a page 0 in OrangeSellList; if this NPC has no cost-type-5 entry on page 0,
            // the dictionary lookup throws.
            _store.UpdateItems(OrangeSellList[0], OrangeStoreFrame.STORE_TYPE.ALL_LEVEL, npcId);
        }
    }

    public void LoadSellItem()
    {
        // Both lists are rebuilt from scratch on each load, so opening the store again does not
        // duplicate items.
        SellList.Clear();
        OrangeSellList.Clear();

        //表的遍历
        foreach (int nKey in NpcStore.dic.Keys)
        {
            if (NpcStore.dic[nKey].NPCID == npcId)
            {
                NpcStore _config = NpcStore.dic[nKey]; // 取出道具见下

                SellItem _sellItem = new SellItem();
                _sellItem.CostType = _config.CostType;
                // Only the first CostNum entry is used as the price.
                _sellItem.ItemCost = _config.CostNum[0];
                _sellItem.ItemID = _config.ItemId;

                if (_sellItem.CostType == 5)
                {
                    if (OrangeSellList.ContainsKey(_config.PageId))
                    {
                        // A key that is present with a null list gets a new list before the add.
                        if (OrangeSellList[_config.PageId] == null)
                        {
                            OrangeSellList[_config.PageId] = new List<SellItem>();
                        }
                        OrangeSellList[_config.PageId].Add(_sellItem);
                    }
                    else
                    {
                        OrangeSellList.Add(_config.PageId, new List<SellItem>());
                        OrangeSellList[_config.PageId].Add(_sellItem);
                    }
                }
                else
                {
                    if (SellList.ContainsKey(_config.PageId))
                    {
                        if (SellList[_config.PageId] == null)
                        {
                            SellList[_config.PageId] = new List<SellItem>();
                        }
                        SellList[_config.PageId].Add(_sellItem);
                    }
                    else
                    {
                        SellList.Add(_config.PageId, new List<SellItem>());
                        SellList[_config.PageId].Add(_sellItem);
                    }
                }
            }
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            GambleManager.MyGambleManager.UpdateItem();
            go_Bag.SetActive(false);
            RefreshIcon();
            canClose = true;
            canCloseBag = true;

            // Reopening resets the wheel to slot 0, both close flags, the tip key and go_once
            // before the labels refresh.
            currenIndex = 0;
            StopCoroutine("Roll");
            StopCoroutine("UpdateResult");
            StopCoroutine("LastRoll");
            StopCoroutine("UpdateTenResult");
            go_Fx.SetActive(false);

            lb_Tip.key = "btn_Once_Lot";
            go_once.SetActive(true);
            Refresh();
        }
    }

    void OnOnce(GameObject go)
    {
        if (!canClose)
        {
            return;
        }
			
	        	//前台判断

        bool isSucceed = GambleManager.MyGambleManager.DoGamble();
        // A failed DoGamble leaves canClose true; a successful one blocks closing until
        // UpdateResult grants the reward.
        canClose = !isSucceed;
    }

    IEnumerator Roll()
    {
        // Random.Range with int bounds excludes the maximum, so this gives 1 or 2 laps, that is 12
        // or 24 steps at 0.1 s each.
        int number = UnityEngine.Random.Range(1, 3);
        for (int i = 0; i < number; i++)
        {
            for (int j = 0; j < 12; j++)
            {
                Hero.PlaySound(219);
                Slots[currenIndex].BeginDisapear();
                yield return new WaitForSeconds(0.1f);
                currenIndex++;
                if (currenIndex > 11)
                {
                    currenIndex = 0;
                }
            }
        }
        StopCoroutine("Roll");
        StartCoroutine(LastRoll());
    }


    IEnumerator LastRoll()
    {
        // One more full lap at 0.2 s per step; since each lap is 12 steps, currenIndex ends where
        // Roll started.
        for (int j = 0; j < 12; j++)
        {
            Hero.PlaySound(219);
            Slots[currenIndex].BeginDisapear();
            yield return new WaitForSeconds(0.2f);
            currenIndex++;
            if (currenIndex > 11)
            {
                currenIndex = 0;
            }
        }
        StopCoroutine("LastRoll");
        StartCoroutine(UpdateResult());
    }

    IEnumerator UpdateResult()
    {
        while (true)
        {
            // Example: starting at slot 0 with Result 3, slots 0, 1 and 2 fade 0.6 s apart and
            // slot 3 is shown about 1.8 s after LastRoll ends.
            if (Result >= 0 && Result == currenIndex)    //要抽那个
            {
                Hero.PlaySound(219);
                Slots[currenIndex].Transparent = false;
                // The reward is granted only once the highlight lands, and canClose is released in
                // the same step.
                GambleManager.MyGambleManager.DoGambleOnceReward(); //物品加入包裹
                canClose = true;
                break;
            }
            else
            {
                Hero.PlaySound(219);
                Slots[currenIndex].BeginDisapear();
                currenIndex++;
                if (currenIndex > 11)
                {
                    currenIndex = 0;
                }
                yield return new WaitForSeconds(0.6f);
            }
        }
    }

    void OnResult()
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        Result = GambleManager.MyGambleManager.FinalIndex;
        canClose = false;
        // Refresh runs right after the roll starts, so costs update while the wheel is still
        // spinning.
        StartCoroutine(Roll());

        Refresh();
    }

    void OnUpdateTime()
    {
        if (lb_Tip != null)
        {
            if (GambleManager.MyGambleManager.GambleLeftTime > 0)
            {
                // While free draws remain, the tip shows how many are left and go_once is hidden.
                lb_Tip.Key = "btn_Once_Lot_Free";
                lb_Tip.RepacleText = new string[] { GambleManager.MyGambleManager.GambleLeftTime.ToString() };
                go_once.SetActive(false);
            }
            else
            {
                lb_Tip.Key = "btn_Once_Lot";
                go_once.SetActive(true);
            }
        }
    }

	void OnTen(GameObject go)
	{		
		// A ten draw is refused while the bag is revealing results or any draw is pending.
		if(!canCloseBag || !canClose){
			UTools.__LogInfo("stop");
			return;
		}
		//前台判断
		UTools.__LogInfo("dogem");
		bool isSucceed = GambleManager.MyGambleManager.DoGamble(true);
		canClose = !isSucceed;
	}

	void ShowTen()
	{
		go_Bag.SetActive(true);
		foreach (UILotterySlot tempSlot in bagSlots){
			tempSlot.sp_h.atlas = null;
		}		
		// Both locks are released here, 4 s after OnTenReuslt.
		canClose = true;
		canCloseBag = true;
		Refresh();
	}

	void OnTenReuslt()
	{
		canClose = false;
		canCloseBag = false;
		if (GlobalTools.Instance.onShaLou != null)
		{
			GlobalTools.Instance.onShaLou(false);
		}

        NGUITools.ResetGameObject(go_Fx);
		// The bag opens 4.0 s after the result; UpdateTenResult sets its last icon at 3.6 s, after
		// nine 0.4 s waits.
		Invoke("ShowTen", 4.0f);

		StartCoroutine(UpdateTenResult());
		Hero.PlaySound(220);
		Refresh();
	}

	
	
	IEnumerator UpdateTenResult()
	{
		// Reads TenItem[0] to TenItem[9], so TenItem and bagSlots each need at least ten entries.
		for (int i = 0; i < 10; i++)
		{
			bagSlots[i].SpName = GambleManager.MyGambleManager.TenItem[i];
			
			yield return new WaitForSeconds(0.4f);
		}
	}

    public override void OnLoad()
    {
        base.OnLoad();
        btn_once.onClick += OnOnce;
        btn_ten.onClick += OnTen;
        btn_close.onClick += delegate(GameObject go)
        {
            // Closing is ignored while canClose is false, that is, while a draw is pending or the
            // wheel is spinning.
            if (canClose)
            {
                CommonUIManager.Instance.HideAll();
            }
        };
        btn_closeBag.onClick += delegate(GameObject go)
        {
            if (canCloseBag)
            {
                go_Bag.SetActive(false);
            }
        };
        btn_PickAll.onClick += delegate(GameObject go)
        {
            if (canCloseBag)
            {
                go_Bag.SetActive(false);
            }
        };
        btn_primary.onClick += delegate(GameObject go) 
        {
            UTools.__LogInfo("btn_primaryOK");
            if (canClose)
            {
                // Tier buttons change GambleType only when no draw is running and the manager
                // allows that tier (0, 1 or 2).
                if (GambleManager.MyGambleManager.m_bIsCanOpenGamble(0))
                {
                    GambleManager.MyGambleManager.GambleType = 0;
                    RefreshIcon();
                }
            }           
        };
        btn_middleClass.onClick += delegate(GameObject go)
        {
            UTools.__LogInfo("btn_middleClasOK");
            if (canClose)
            {
                if (GambleManager.MyGambleManager.m_bIsCanOpenGamble(1))
                {
                    GambleManager.MyGambleManager.GambleType = 1;
                    RefreshIcon();
                }
            }           
        };
        btn_highClass.onClick += delegate(GameObject go)
        {
            UTools.__LogInfo("btn_highClassOK");
            if (canClose)
            {
                if (GambleManager.MyGambleManager.m_bIsCanOpenGamble(2))
                {
                    GambleManager.MyGambleManager.GambleType = 2;
                    RefreshIcon();
                }
            }
        };

        // Seeds the tip text with the current free count; OnUpdateTime keeps it up to date
        // afterwards.
        if (lb_Tip != null)
        {
            lb_Tip.RepacleText = new string[] { GambleManager.MyGambleManager.GambleLeftTime.ToString() };
        }

        GambleManager.MyGambleManager.onGetFinalIndex += OnResult;
        GambleManager.MyGambleManager.onGetTenResult += OnTenReuslt;
        GambleManager.MyGambleManager.onUpdateTime += OnUpdateTime;
        GambleManager.MyGambleManager.onUpdateItem += Refresh;
        // Any bag change redraws costs and labels; Refresh returns early while the frame is
        // inactive.
        Hero.onBagChanged += Refresh;
    }

    void OnDestroy()
    {
        Hero.onBagChanged -= Refresh;
        GambleManager.MyGambleManager.onGetFinalIndex -= OnResult;
        GambleManager.MyGambleManager.onGetTenResult -= OnTenReuslt;
        GambleManager.MyGambleManager.onUpdateTime -= OnUpdateTime;
        GambleManager.MyGambleManager.onUpdateItem -= Refresh;

    }

    void RefreshIcon()
    {
        for (int i = 0; i < Slots.Length; i++)
        {			
            string str = GambleManager.MyGambleManager.ShowingItem[i];
            // Slots whose sprite already matches are skipped, so their description is not
            // rewritten either; ShowingItem and ItemDesc need an entry for each slot.
            if (Slots[i].icon.spriteName != str)
            {
                Slots[i].SpName = str;
                Slots[i].des = GambleManager.MyGambleManager.ItemDesc[i];
            }
        }
    }

    void Refresh()
    {
        if (!bActive)
            return;

        lb_Once.text = GambleManager.MyGambleManager.OnceNeedGem.ToString();
        lb_ten.text = GambleManager.MyGambleManager.TenNeedGem.ToString();
        // With enough draw items the label shows NeedItemNum and NeedItemNumInPack and hides
        // go_once; otherwise it shows the gem price and shows go_once.
        if (GambleManager.MyGambleManager.bIsItemEnough)
        {
            lb_dailyDraw.text = string.Format(Localization.instance.Get("Daily Draw"), GambleManager.MyGambleManager.NeedItemNum, GambleManager.MyGambleManager.NeedItemNumInPack);
            go_once.SetActive(false);
        }
        else
        {
            lb_dailyDraw.text = string.Format(Localization.instance.Get("InsufficientDrawCall"), GambleManager.MyGambleManager.OnceNeedGem);
            go_once.SetActive(true);
        }

        // The selected tier's button gets the "buttonhover" sprite and the other two get
        // "buttonbg".
        if (GambleManager.MyGambleManager.GambleType == 0)
        {
            sp_Primary.spriteName = "buttonhover";
        }
        else
        {
            sp_Primary.spriteName = "buttonbg";
        }

        if (GambleManager.MyGambleManager.GambleType == 1)
        {
            sp_middleClass.spriteName = "buttonhover";
        }
        else
        {
            sp_middleClass.spriteName = "buttonbg";
        }

        if (GambleManager.MyGambleManager.GambleType == 2)
        {
            sp_highClass.spriteName = "buttonhover";
        }
        else
        {
            sp_highClass.spriteName = "buttonbg";
        }
    }
}
