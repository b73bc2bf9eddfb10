/*
 * Drives the gamble screen. GambleType selects one of three pools, and that choice fixes the pool
 * ID sent to the server and the cost indices into the Gamble_CostGem coefficient row. Setting
 * GambleType rebuilds three parallel display lists from GambleConfig, filtered by pool and hero
 * role type, then fires onUpdateItem. DoGamble checks slots and costs and only sends a request.
 * Results arrive as game events, which OnGameEventHander turns into UI callbacks. The constructor
 * subscribes to Game.Instance, so the singleton must be created after the game object exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GambleManager
{
    #region 单例
    private static GambleManager mInstance = null;

    /// <summary>
    /// Subscribes once per instance. The handler is private and is never removed in this class, so
    /// it stays attached for the life of the singleton.
    /// </summary>
    public GambleManager()
    {
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    public static GambleManager MyGambleManager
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
            mInstance = new GambleManager();
        }
    }

    #endregion

    /// <summary>
    /// Pool index, normally 0 to 2. Other values make GambleID fall back to 1001, while the cost
    /// properties still read their own indices.
    /// </summary>
    private int m_nGambleType = 0;

    public delegate void voidDelgate();
    public bool m_bOpen = false;
    /// <summary>
    /// Config ID of the last drawn entry, written through FinalIndex's setter.
    /// </summary>
    public int FinalID;
    public List<int> ShowingItemID = new List<int>();
    public List<string> ShowingItem = new List<string>();
    public List<string> TenItem = new List<string>();
    public List<string> ItemDesc = new List<string>();
    public voidDelgate onUpdateItem = null;
    public voidDelgate onGetFinalIndex = null;
    public voidDelgate onGetTenResult = null;
    public voidDelgate onUpdateTime = null;
    public voidDelgate onEnable = null;
    /// <summary>
    /// Draws used today; GambleLeftTime subtracts it from the VIP allowance.
    /// </summary>
    public int TodayGambleTime = 0;

    /// <summary>
    /// Every assignment rebuilds the display lists, even when the type is unchanged.
    /// </summary>
    public int GambleType
    {
        get { return m_nGambleType; }
        set 
        { 
            m_nGambleType = value;
            UpdateItem();
        }
    }

    /// <summary>
    /// Required level per index: 0 needs 20, 1 needs 40, 2 needs 60, and any other index needs 1.
    /// Below that level, a floating message names the required level and the method returns false.
    /// Example: a level-35 hero passes index 0 and fails index 1 with "40".
    /// </summary>
    public bool m_bIsCanOpenGamble(int index)
    {
        int level = 1;
        switch (index)
        {
            case 0:
                level = 20;
                break;
            case 1:
                level = 40;
                break;
            case 2:
                level = 60;
                break;
        }

        if (Hero.MyHero.Level >= level)
        {
            return true;
        }
        else
            UIFontEffectManager.AddFontEffect("GambleLevelLow", new string[]{level.ToString()}, true, 3f, 0.2f, 0, 0.3f, 0, false, false);
            return false;   
    }

    /// <summary>
    /// Maps the pool index to the pool ID used in config filtering and server requests.
    /// </summary>
    private int GambleID
    {
        get 
        {
            switch(m_nGambleType)
            {
                case 0:
                    return 1001; 
                case 1:
                    return 1002; 
                case 2:
                    return 1003;  
                default:
                    return 1001; 
            }            
        }
        
    }


    /// <summary>
    /// Returns false when the hero or its backpack is missing, so callers need no null check of
    /// their own.
    /// </summary>
    public bool bIsItemEnough
    {
        get 
        {
            if(Hero.MyHero != null && Hero.MyHero.HeroBackpack != null)
            {
                return Hero.MyHero.HeroBackpack.CountItemNum(NeedItemID) >= NeedItemNum;
            }

            return false;
        }
    }

    /// <summary>
    /// Coefficient 6 of the cost row holds the item that can pay for a draw. NeedItemNum reads
    /// index 7 + GambleType, so pool 2 reads index 9.
    /// </summary>
    public int NeedItemID
    {
        get 
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gamble_CostGem, 6);              
        }
    }

    public int NeedItemNum
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gamble_CostGem, 7 + GambleType);            
        }
    }

    public int NeedItemNumInPack
    {
        get 
        {
            return Hero.MyHero.HeroBackpack.CountItemNum(NeedItemID);
        }
    }

    /// <summary>
    /// Gem costs sit in pairs per pool: the single draw at 2 × type and the ten draw at 2 × type +
    /// 1. Pool 1 therefore reads indices 2 and 3.
    /// </summary>
    public int OnceNeedGem
    {
        get 
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gamble_CostGem, 2*m_nGambleType);            
        }
    }

    public int TenNeedGem
    {
        get 
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gamble_CostGem, 2 * m_nGambleType + 1);            
        }
    }


    /// <summary>
    /// The getter turns FinalID into its position in ShowingItemID and returns 0 when the ID is
    /// absent, so an unknown ID points at the first slot. The setter stores a config ID, not a
    /// position. Example: setting 5003 while ShowingItemID is [5001, 5003] makes the getter return
    /// 1.
    /// </summary>
    public int FinalIndex
    {
        get 
        {
            int index = 0;
            foreach(int key in ShowingItemID)
            {
                if(key == FinalID)
                {
                    return index;
                }
                index++;
            }
            return 0;
        }
        set
        {
            FinalID = value;
        }
    }
    
    /// <summary>
    /// VIP daily allowance minus today's draws, clamped at 0.
    /// </summary>
    public int GambleLeftTime
    {
        get
        {
            int leftTime = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].Gamble - TodayGambleTime;
            return leftTime <= 0 ? 0 : leftTime;
        }
    }

    /// <summary>
    /// Clears and refills three lists in one pass, so index i in ShowingItem, ItemDesc and
    /// ShowingItemID always refers to the same config entry. FinalIndex depends on that alignment.
    /// </summary>
    public void UpdateItem()
    {
        ShowingItem.Clear();
        ItemDesc.Clear();
        ShowingItemID.Clear();
        GambleConfig mConfig = null;
        foreach (int id in GambleConfig.dic.Keys)
        {
            if (GambleConfig.dic[id].GambleID != GambleID)
            {
                continue;
            }
            
            {
                if (GambleConfig.dic[id].nType == Hero.MyHero.RoleType)
                {
                    ShowingItem.Add(GambleConfig.dic[id].ItemIcon);
                    ItemDesc.Add(GambleConfig.dic[id].ItemDesc);
                    ShowingItemID.Add(id);
                }
            }
        }
        if (onUpdateItem != null)
        {
            onUpdateItem();
        }
    }

    /// <summary>
    /// 获取免费赌博剩余次数
    /// </summary>
    /// <returns></returns>
    public int GetFreeGambleTime()
    {
        // Uses counter 4 of m_VIPActionTimes instead of TodayGambleTime, and the result is not
        // clamped, so it can go negative.
        int maxGambleTime = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].Gamble; 
        return maxGambleTime - Hero.MyHero.myRoleData.m_VIPActionTimes[4];
    }

    //赌博
    public bool DoGamble(bool IsTen = false)
    {
        //针对类型和时间进行判定
        int emptyslot = Hero.MyHero.HeroBackpack.GetEmptySlotNum();
        // Draws per request: 1, or 10 when IsTen is set.
        int gc = 1;
        if (IsTen)
        {
            gc = 10;
        }
        if (gc == 1)
        {
            // A single draw needs one free backpack slot; the ten-draw branch does not check
            // slots.
            if (emptyslot < 1)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughEmptySlot", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false);                
                return false;
            }            
            // Rejected only when both payments fall short, so having enough of either the item or
            // gems lets the request proceed.
            if (NeedItemNumInPack < NeedItemNum && Hero.MyHero.Gem < OnceNeedGem)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false);                
                return false;
            }
            // Raises onShaLou(true) and sends the pool ID; true means only that the request went
            // out. With the network down, control falls through to the check below that returns
            // false.
            if (Game.Instance.NetWorkOk())
            {
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
                NetLogic.Instance.NetWork_Gamble_IndexRequest(GambleID);
                return true;
            }
        }
        else if(gc == 10)
        {
            // Ten draws are checked against gems only; item stock is not considered.
            if (Hero.MyHero.Gem < TenNeedGem)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false);               
                return false;
            }         

            if (Game.Instance.NetWorkOk())
            {
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
                // Cost request with type 19, count 10 and the pool ID. DoGambleOnceReward sends
                // type 19 with count 1 and -1 instead of a pool.
                NetLogic.Instance.CostMoneyAndOther(19, 10, GambleID);
                return true;
            }
        }


        // Reached only when the network is down. A draw needs the server to charge its cost, so it reports failure.
        if (!Game.Instance.NetWorkOk())
        {
            return false;
        }
        List<GambleConfig> mConfig = new List<GambleConfig>();
        foreach (int id in GambleConfig.dic.Keys)
        {
            if (GambleConfig.dic[id].GambleID == GambleID)
            {                
                mConfig.Add(GambleConfig.dic[id]);
            }
        }

        for (int i = 0; i < gc; i++)
        {
            int chanceHit = UnityEngine.Random.Range(1, 10000);
            GambleConfig result = null;
            int lastIndex = 0;
            foreach (GambleConfig item in mConfig)
            {
                chanceHit -= item.TotalChance;
                if (chanceHit <= 0)
                {
                    result = item;
                    lastIndex = item.ID;
                    break;
                }
            }
            
            if (result != null)
            {
                int ItemID = -1;
                chanceHit = UnityEngine.Random.Range(1, 100);
                FinalIndex = lastIndex;                
                int ItemNum = 0;
                for (int j = 0; j < result.ItemChance.Length; j++)
                {          
                    chanceHit -= result.ItemChance[j];
                    if (chanceHit <= 0 && ItemID == -1)
                    {
                        ItemID = result.ItemID[j];
                        ItemNum = result.ItemNum[j];
                        break;
                    }
                }
                if (ItemID != -1 && ItemNum > 0)
                {
                    switch ((GiftType)ItemID)
                    {
                        case GiftType.GiftType_Money:
                            Hero.MyHero.Gold += ItemNum;
                            break;
                        case GiftType.GiftType_Gem:
                            Hero.MyHero.Gem += ItemNum;
                            break;
                        case GiftType.GiftType_SoulSplinter:
                            Hero.MyHero.SoulSplinter += ItemNum;
                            break;
                        case GiftType.GiftType_Spirit:
                            Hero.MyHero.Spirit += ItemNum;
                            break;
                        case GiftType.GiftType_Energy:
                            RefreshManager.MyRefreshManager.m_Energy += ItemNum;
                            break;
                        case GiftType.GiftType_Peerage:
                            Hero.MyHero.myRoleData.AddPeerageExp(ItemNum);
                            break;
                        case GiftType.GiftType_Exp:
                            Hero.MyHero.AddExp(ItemNum, 0);
                            break;

                        default:
                            for (int k = 0; k < ItemNum; k++)
                            {
                                InvGameItem GameItem = InvGameItem.createNewItem(ItemID, 1, 0);
                                if (GameItem != null)
                                {
                                    InvGameItem.AddItemToPack(GameItem);
                                }
                            }
                            break;
                            
                    }
                }
              
            }
            
        }
                
        return true;
    }

    /// <summary>
    /// Same cost request as a ten draw, but with count 1 and no pool ID.
    /// </summary>
    public void DoGambleOnceReward()
    {
        NetLogic.Instance.CostMoneyAndOther(19, 1, -1);
    }


    public void GambleEnd()
    {

    }

    /// <summary>
    /// Both result events call onUpdateItem after their own callback, so listeners see the result
    /// before the list refresh. Event types not listed here are ignored.
    /// </summary>
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.GambleManager_GetFinalIndex:
                if (onGetFinalIndex != null)
                {
                    onGetFinalIndex();
                }
                if (onUpdateItem != null)
                {
                    onUpdateItem();
                }
                break;
            case GameETypes.GambleManager_GetTenResult:
                if (onGetTenResult != null)
                {
                    onGetTenResult();
                }
                if (onUpdateItem != null)
                {
                    onUpdateItem();
                }
                break;
            case GameETypes.Gamble_FreeTime:
                if (onUpdateTime != null)
                {
                    onUpdateTime();
                }                
                break;
            case GameETypes.Gamble_Enable:
                if (onEnable != null)
                {
                    onEnable();
                }
                break;
        }
    }



}
