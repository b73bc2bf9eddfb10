/*
 * Builds, a single time, the list of exchange offers for the current exchange activity, and opens
 * the buy frame for that activity's gifts. UpdateItem picks the first running activity whose
 * config type is 14 and stores its config in activity. It then turns each matching
 * ItemExchangeActivity row into an ExchangeItems with a product and parallel lists of materials
 * and counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeActManager
{
    
    public delegate void voidDelegate();
    public voidDelegate onRefreshPage;

    private static ExchangeActManager mInstance;
    public ActivityConfig activity;
    public List<ExchangeItems> m_activities;
    public static ExchangeActManager MyManager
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
            mInstance = new ExchangeActManager();
        }
    }

    //buy chest
    public void ApplyBuyChest(int index)
    {
        // Needs activity to have been set by UpdateItem; index selects an entry of its nGiftID
        // array.
        BuyItemFrame.BuyItemID = activity.nGiftID[index];
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME, null, false);
    }

    
    public void UpdateItem()
    {
        // Returns at once when the list already exists, so later calls never rebuild it.
        if (m_activities != null)
            return;

        m_activities = new List<ExchangeItems>();
        // Stays 0 when no type 14 activity is running, in which case only rows with nActivityID 0
        // match and activity keeps its previous value.
        int activeId = 0;
        foreach (SingleActivity act in ActivityManager.MyActivityManager.m_Activities)
        {
            if (ActivityConfig.dic.ContainsKey(act.m_nID) && ActivityConfig.dic[act.m_nID].nType == 14)
            {
                activeId = ActivityConfig.dic[act.m_nID].nDActiveID;
                activity = ActivityConfig.dic[act.m_nID];
                break;
            }
        }
        
        foreach(int key in ItemExchangeActivity.dic.Keys)
        {
            if (ItemExchangeActivity.dic[key].nActivityID == activeId)
            {
                int nGiftId = ItemExchangeActivity.dic[key].nItemID;

                GiftConfig gift;
                // A row whose gift is missing, or whose first award cannot be created, is logged
                // and skipped.
                if(!GiftConfig.dic.TryGetValue(nGiftId, out gift))
                {
                    UTools.__LogWarning("exchangeactive error giftid=" + nGiftId);
                    continue;
                }
                ExchangeItems ei = new ExchangeItems();

                ei.m_Product = InvGameItem.createNewItem(gift.AwardID1[0], gift.AwardNum1);
                if(ei.m_Product == null)
                {
                    UTools.__LogWarning("exchangeactive error giftid=" + gift.AwardID1[0]);
                    continue;
                }
                GlobalTools.MakeItemExattr(ei.m_Product, nGiftId);

                ei.m_Product.ItemSocketGenerate_ForShow();

                List<InvGameItem> materials = new List<InvGameItem>();
                List<int> needNums = new List<int>();

                // Each material is created with count 1 and only identifies the item; the required
                // counts go into needNums at the same index.
                foreach (int m in ItemExchangeActivity.dic[key].nItemNeedID)
                    materials.Add(InvGameItem.createNewItem(m, 1));
                foreach (int m in ItemExchangeActivity.dic[key].nNum )
                    needNums.Add(m);
                ei.m_NeedNum = needNums;
                ei.m_Materials = materials;
                m_activities.Add(ei);                
            }
        }        
    }
}
