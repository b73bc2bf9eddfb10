/*
 * Opens the NPC store for npcId together with the package frame. Each click rebuilds the sell
 * lists from the NpcStore table, grouping the rows for this NPC by PageId. Rows with CostType 5
 * are kept apart in OrangeSellList. Once the store frame is shown, the ShowUI callback fills it
 * from page 0 of SellList.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBtnOpenStore : MonoBehaviour
{
    public int npcId;
    public string m_StoreName = "StoreOpen";
    [HideInInspector]
    public Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>>();
    public Dictionary<int, List<SellItem>> OrangeSellList = new Dictionary<int, List<SellItem>>();
    //橙装显示

    void OnClick()
    {
        // Loading runs before the frames open, so the callback reads the current lists.
        LoadSellItem();
        OnStoreOpen();
    }

    private void OnStoreOpenCallBack()
    {
        StoreFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME) as StoreFrame;
        if (frame != null)
        {
            //首先默认显示最新商品页
            List<SellItem> items;
            // Uses an empty list when there is no page 0 entry, so the frame is still updated.
            if (!SellList.TryGetValue(0, out items))
            {
                items = new List<SellItem>();
            }
            frame.UpdateItems(items, StoreFrame.STORE_TYPE.MY_LEVEL, npcId);
        }
    }

    private void OnStoreOpen()
    {
        //反正背包总是在打开的，在这都加上打开背包
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STORE_FRAME, OnStoreOpenCallBack, false);

    }
    public void LoadSellItem()
    {
        // Both lists are cleared first, so repeated clicks do not add the same rows twice.
        SellList.Clear();
        OrangeSellList.Clear();
        foreach (int i in NpcStore.dic.Keys)
        {
            if (NpcStore.dic[i].NPCID == npcId)
            {
                NpcStore store = NpcStore.dic[i];
                SellItem item = new SellItem();
                item.CostType = store.CostType;
                // Only the first CostNum value is used as the price.
                item.ItemCost = store.CostNum[0];
                //读表时候出错，CostNum里面好像有多个值，是因为CostType的原因，但是CostType只有一个值才对，
                //所以开始读表时候只取第一个值
                item.ItemID = store.ItemId;
                // CostType 5 rows go only to OrangeSellList; continue skips the rest of the loop
                // body.
                if (item.CostType == 5)
                {
                    if (OrangeSellList.ContainsKey(store.PageId))
                    {
                        // A key that holds a null list gets a new list before the item is added.
                        if (OrangeSellList[store.PageId] == null)
                        {
                            OrangeSellList[store.PageId] = new List<SellItem>();
                        }
                        OrangeSellList[store.PageId].Add(item);
                    }
                    else
                    {
                        OrangeSellList.Add(store.PageId, new List<SellItem>());
                        OrangeSellList[store.PageId].Add(item);
                    }
                    continue;
                }
                else
                {
                    if (SellList.ContainsKey(store.PageId))
                    {
                        if (SellList[store.PageId] == null)
                        {
                            SellList[store.PageId] = new List<SellItem>();
                        }
                        SellList[store.PageId].Add(item);
                    }
                    else
                    {
                        SellList.Add(store.PageId, new List<SellItem>());
                        SellList[store.PageId].Add(item);
                    }
                }

            }
        }
    }
}
