/*
 * Keeps shop state behind a single instance created on first access: item counts supplied from
 * outside, the gem cost of the next refresh, and a countdown. SetItems stores incoming counts and
 * notifies listeners through onResetItems, while RefreshTreasureBoxAmazShopItems passes the
 * current NPC id to OnRefreshItems. BranchByNpcId groups the static item config table by NPC id,
 * and that grouping is the input PickUpSixItem expects when it trims each group to six entries.
 * Until SetRemainTime runs, the target time is DateTime's default, so the first GetRemainTime call
 * treats the countdown as expired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AngellShopManager
{
    public delegate void intDelegate(int currentNpcId);
    public delegate void voidDelgate();

    DateTime _tTargetTime;
    DateTime _tBeginTime;


    Dictionary<Int32, Int32> _dictItems;
    public Dictionary<int, Dictionary<int, AngellShopItemConfig>> _pickUpSixItem;

    int _nNextRefreshNeedGemCount;
    public int NextRefreshNeedGemCount { get { return _nNextRefreshNeedGemCount; } }

    public voidDelgate onResetItems;
    public intDelegate OnRefreshItems;
    /// <summary>
    /// 检测是否满足开启商店等级的条件
    /// </summary>
    /// <returns></returns>
    public bool CheckOpenFrameLvLimit()
    {
        // With no numbers in config entry 121 the limit stays 0, so every level passes.
        int lvLimitNum = 0;
        if (GameDefine.dic[121].Num.Length>0)
        {
            lvLimitNum = (int)GameDefine.dic[121].Num[0];
        }
        if (Hero.MyHero.myRoleData.Level < lvLimitNum)
        {
            // The tip text is filled with the required level.
            UIFontEffectManager.AddFontEffect("AngellShopOpenLvLimitTip", new string[] { lvLimitNum.ToString() }, true,3f);
            return false;
        }
        return true;
    }
    public void SetItems(Dictionary<Int32, Int32> dictItems)
    {
        // Only the reference is stored, so later changes the caller makes to the dictionary show
        // up in GetItems.
        _dictItems = dictItems;
        if (onResetItems != null)
            onResetItems();        
    }

    public void RefreshTreasureBoxAmazShopItems()
    {
        if (OnRefreshItems!=null)
        {
            OnRefreshItems(TreasureAmazStoreFrame.currentNpcId);
        }
    }
    public void SetRefreshCount(int nCurCount)
    {
        // Three coefficients are needed for the quadratic; with fewer, the previously computed
        // cost is kept.
        if (GameDefine.dic[118].Num.Length < 3)
            return;

        // The cost is for the next refresh, so the count is advanced first. Example with a=1, b=2,
        // c=10 and nCurCount=2: n becomes 3, giving 9+6+10=25 gems. The cast truncates any
        // fraction.
        ++nCurCount;
        float a = GameDefine.dic[118].Num[0];
        float b = GameDefine.dic[118].Num[1];
        float c = GameDefine.dic[118].Num[2];
        _nNextRefreshNeedGemCount = (int)(a * nCurCount * nCurCount + b * nCurCount + c);
    }

    public void SetRefreshTime()
    {
    }

    public Dictionary<int, int> GetItems()
    {
        return _dictItems;
    }

    /// <summary>
    /// 根据NPCID进行分类
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, AngellShopItemConfig>> BranchByNpcId()
    {
        // Distinct NPC ids are collected first so each group is built once.
        HashSet<int> BranchId = new HashSet<int>();
        foreach (var item in AngellShopItemConfig.dic.Keys)
        {
            BranchId.Add(AngellShopItemConfig.dic[item].nNpcId);
        }
        Dictionary<int, Dictionary<int, AngellShopItemConfig>> DictPickUpOneItem = new Dictionary<int, Dictionary<int, AngellShopItemConfig>>();
        foreach (var idKey in BranchId)
        {
            //-1为无效的NPCID
            if (idKey == -1)
            {
                continue;
            }
            Dictionary<int, AngellShopItemConfig> dictnew = new Dictionary<int, AngellShopItemConfig>();
            // Every NPC id rescans the whole table, so the work grows with NPC count times item
            // count.
            foreach (var itemId in AngellShopItemConfig.dic.Keys)
            {
                if (idKey == AngellShopItemConfig.dic[itemId].nNpcId)
                {
                    dictnew.Add(itemId, AngellShopItemConfig.dic[itemId]);
                }
            }
            DictPickUpOneItem.Add(idKey, dictnew);
        }

        foreach (var item in DictPickUpOneItem)
        {
            Debug.Log("KEY ============" + item.Key);
            foreach (var item2 in item.Value)
            {
                Debug.Log("key########" + item2.Key + "===Npcid" + item2.Value.nNpcId);
            }
        }
        return DictPickUpOneItem;
    }

    /// <summary>
    /// 每个NPC随机挑选六个物品
    /// </summary>
    /// <param name="branchDic"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, AngellShopItemConfig>> PickUpSixItem(Dictionary<int, Dictionary<int, AngellShopItemConfig>> branchDic)
    {
        Dictionary<int, Dictionary<int, AngellShopItemConfig>> Items = new Dictionary<int, Dictionary<int, AngellShopItemConfig>>();
       
        foreach (var item in branchDic.Keys)
        {
            Dictionary<int, AngellShopItemConfig> dictOld = branchDic[item];
            Dictionary<int, AngellShopItemConfig> dicNew = new Dictionary<int, AngellShopItemConfig>();
            // Groups of six or fewer reuse the original inner dictionary rather than a copy, so
            // changes to the result also change branchDic.
            if (dictOld.Count <= 6)
            {
                Items[item] = dictOld;
            }
            else
            {
                int[] array = new int[dictOld.Count];
                HashSet<int> set = new HashSet<int>();

                int a = 0;
                foreach (var item1 in dictOld.Keys)
                {
                    array[a] = item1;
                    ++a;
                }
                // A new generator is seeded on each call.
                System.Random random = new System.Random();
                // Indexes are drawn until six distinct keys are held; repeated draws are absorbed
                // by the set. The loop ends because this branch only runs when there are more than
                // six keys.
                while (set.Count != 6)
                {
                    int a1 = random.Next(0, array.Length);
                    set.Add(array[a1]);
                }
                foreach (var item2 in set)
                {
                    dicNew[item2] = dictOld[item2];
                }
                Items[item] = dicNew;
            }
        }
        foreach (var item in Items)
        {
            Debug.Log("KEY ============" + item.Key);
            foreach (var item2 in item.Value)
            {
                Debug.Log("rdrdrdrdrdrddrdrdrdkey########" + item2.Key + "===Npcid" + item2.Value.nNpcId);
            }
        }
        return Items;
    }

    /// <summary>
    /// Unknown ids give null instead of throwing.
    /// </summary>
    public AngellShopItemConfig GetItemConfig(Int32 nConfigID)
    {
        if (AngellShopItemConfig.dic.ContainsKey(nConfigID))
            return AngellShopItemConfig.dic[nConfigID];

        return null;
    }

    public void SetRemainTime(Int32 nNewTime)
    {     
        _tBeginTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        // Both times come from the same adjusted clock, so the countdown follows that clock rather
        // than raw system time.
        _tTargetTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        _tTargetTime = _tTargetTime.AddSeconds(nNewTime);
    }

    public double GetRemainTime()
    {
        TimeSpan ts = _tTargetTime - LocalTimeAdjustment.Localtimeadjustment.Now;
        // An expired countdown restarts at 60 seconds and requests the shop UI. It returns 0, so
        // callers never see a negative time.
        if (ts.TotalSeconds <= 0)
        {
            SetRemainTime(60);
            ArChangeManager.Instance.ApplyOpenAngellShopUI();
            return 0;
        }
        return ts.TotalSeconds;
    }

    #region 测试
    /// <summary>
    /// Fills five fixed entries, notifies listeners, and starts a 55 second countdown.
    /// </summary>
    public void TestData()
    {
        if (_dictItems == null)
            _dictItems = new Dictionary<int, int>();
        _dictItems.Clear();
        _dictItems.Add(1, 1);
        _dictItems.Add(2, 0);
        _dictItems.Add(3, 1);
        _dictItems.Add(4, 1);
        _dictItems.Add(5, 0);

        if (onResetItems != null)
            onResetItems();
        SetRemainTime(55);
    }
    #endregion

    private static AngellShopManager _instance;
    public static AngellShopManager Instance
    {
        get
        {
            // The instance is created on first access and reused afterwards.
            if (_instance == null)
                _instance = new AngellShopManager();
            return _instance;
        }
    }
}
