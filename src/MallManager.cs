/*
 * Builds the gem mall as a lazily created singleton from NpcStore config. Init groups store
 * entries of StoreType 8 by PageId into m_AllItems when the singleton is constructed. Setting
 * m_CurrentPage resets the inner page to 0 and rebuilds two views: m_ShowItems holds the store
 * rows, and m_CurrentPageItems holds the item instances, both filtered by the hero's role.
 * ItemCost and BuyItem address m_ShowItems as nItemPage * 6 + index, and BuyItem passes the chosen
 * store id to the buy frame through a static field.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class MallManager
{
    private static MallManager mInstance;

    public static MallManager MyMallManager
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
            mInstance = new MallManager();
        }

    }

    public MallManager()
    {

        Init();
    }


      /// <summary>
      /// The key is the config PageId, so page numbers are whatever ids the config uses and need
      /// not be contiguous.
      /// </summary>
      public Dictionary<int, List<NpcStore>> m_AllItems = new Dictionary<int, List<NpcStore>>();
    
    public List<NpcStore> m_ShowItems = new List<NpcStore>();
    /// <summary>
    /// 当前页显示的道具
    /// </summary>
    public List<InvGameItem> m_CurrentPageItems = new List<InvGameItem>();

    public void Init()
    {
        // Appends to the existing lists without clearing them; entries keep the key order of
        // NpcStore.dic.
        foreach (var it in NpcStore.dic.Keys)
        {
            if (NpcStore.dic[it].StoreType == 8)
            {
                var pageId = NpcStore.dic[it].PageId;
                if (m_AllItems.ContainsKey(pageId))
                {
                    m_AllItems[pageId].Add(NpcStore.dic[it]);
                }
                else
                {
                    List<NpcStore> tempList = new List<NpcStore>();
                    tempList.Add(NpcStore.dic[it]);
                    m_AllItems.Add(pageId, tempList);
                }
            }
        }
    }

    public int TotalPageNum
    {
        get
        {
            // Counts distinct PageIds.
            return m_AllItems.Keys.Count;
        }
    }
    
    public string GetPageName(int nPage)
    {
            if (m_AllItems.ContainsKey(nPage) && m_AllItems[nPage].Count > 0)
            {
                // The page name comes from the first entry of that page.
                return Localization.instance.Get(m_AllItems[nPage][0].PageName);
            }
            return null;
      }


      private int m_nCurrentPage = 0;
    /// <summary>
    /// 当前显示页码
    /// </summary>
        public int m_CurrentPage
        {
            get
            {
                return m_nCurrentPage;
            }
            set
            {
                // Changing the page always sends the inner page back to 0 before both views are
                // rebuilt.
                m_nCurrentPage = value;
                nItemPage = 0;
                UpdateShowItems(nItemPage);
                UpdateCurPageItems(nItemPage);
            }
        }
      /// <summary>
      /// 截取显示的道具
      /// </summary>
      /// <param name="nPage"></param>
      private void UpdateShowItems(int nPage = 0)
      {

          // An equipment or fashion item is shown only when bit (RoleType - 1) of limitrole is
          // set. For example, limitrole 5 (binary 101) shows it for role types 1 and 3 and hides
          // it for type 2. Ids missing from itemconfig throw, get logged and are skipped.
          if (m_AllItems.ContainsKey(m_nCurrentPage))
          {
              
              m_ShowItems.Clear();
              int totalItemsNum = m_AllItems[m_nCurrentPage].Count;
              
              for (int i = 0; i < m_AllItems[m_nCurrentPage].Count; i++)
              {
                  int itemID = m_AllItems[m_nCurrentPage][i].ItemId;
                  try
                  {
                      if (itemconfig.dic[itemID].type == (int)ItemType.EQUIP ||
                        itemconfig.dic[itemID].type == (int)ItemType.EQUIP_PRE)
                      {
                          if (((itemconfig.dic[itemID].limitrole) >> (Hero.MyHero.myRoleData.RoleType - 1) & 1) == 1)
                          {
                              m_ShowItems.Add(m_AllItems[m_nCurrentPage][i]);

                          }
                      }
                      else
                      {
                          m_ShowItems.Add(m_AllItems[m_nCurrentPage][i]);

                      }
                  }
                  #region 检验策划是否还有修订失败道具使用
                  catch (Exception)
                  {
                  		UTools.__LogError(" itemconfig no have id =" + itemID.ToString());
                  }
                  #endregion
              }
          }
      }

    private void UpdateCurPageItems(int nPage = 0)
      {
        m_CurrentPageItems.Clear();
        if (m_AllItems.ContainsKey(m_nCurrentPage))
        {
            // Goes through every entry of the page with the same role filter. A row that passes
            // the filter but for which createNewItem returns null is in m_ShowItems but not here,
            // so the two lists can differ in length.
            int startIndex = nPage * 6;
            int itemsNum = m_AllItems[m_nCurrentPage].Count;
            if (nPage > itemsNum)
            {
                return;
            }
            int seekIndex = 0;
            int realCount = 0;
            while (m_CurrentPageItems.Count < m_AllItems[m_nCurrentPage].Count/*商店出现的个数*/)
            {
                if (seekIndex >= m_AllItems[m_nCurrentPage].Count)
                {
                    break;
                }

                int itemId = m_AllItems[m_nCurrentPage][seekIndex].ItemId;
                try
                {
                    if (itemconfig.dic[itemId].type == (int)ItemType.EQUIP ||
                            itemconfig.dic[itemId].type == (int)ItemType.EQUIP_PRE)
                    {

                        if (((itemconfig.dic[itemId].limitrole) >> (Hero.MyHero.myRoleData.RoleType - 1) & 1) == 1)//根据职业限制进行商城道具显示与禁止
                        {
                            InvGameItem sItem = InvGameItem.createNewItem(itemId, 1);
                            if (sItem != null)
                            {
                                realCount++;
                                m_CurrentPageItems.Add(sItem);
                            }
                        }
                    }
                    else
                    {
                        InvGameItem sItem = InvGameItem.createNewItem(itemId, 1);
                        if (sItem != null)
                        {
                            realCount++;
                            m_CurrentPageItems.Add(sItem);
                        }
                    }
                }
                #region 检验策划是否还有修订失败
                catch (Exception)
                {
                		UTools.__LogError(" itemconfig no have id=" + itemId.ToString());
                }
                #endregion
                seekIndex++;
            }
           
        }
      }

	 public int m_nPageNum
        {
            get
            {
				// Fixed at 1, so SetPage accepts only page 0 and NextPage returns without changing
				// anything.
				return 1;
            }
        }

    //商店页面显示的道具
    
    public int nItemPage;
    
    public void SetPage(int nPage)
    {
        int pageNum = m_nPageNum;
        if (nPage >= pageNum)
        {
            return;
        }
        nItemPage = nPage;
        UpdateCurPageItems(nItemPage);
    }

    public void NextPage()
    {
        int pageNum = m_nPageNum;
        if (nItemPage + 1 >= pageNum)
        {

            return;
        }
        nItemPage++;
        UpdateCurPageItems(nItemPage);
    }

    public void PrevPage()
    {
        if (nItemPage <= 0)
        {

            return;
        }
        nItemPage--;
        UpdateCurPageItems(nItemPage);
    }
    
    //购买预览道具
    public int ItemCost(int index)
    {
        // Returns 0 when the current page is unknown or the index is past m_ShowItems. For
        // example, nItemPage 0 and index 2 reads m_ShowItems[2].CostNum[0].
        if (m_AllItems.ContainsKey(m_nCurrentPage) && (float)nItemPage * 6 + index < m_ShowItems.Count)
        {
            return m_ShowItems[nItemPage * 6 + index].CostNum[0];
        }
        return 0;
    }

    public void BuyItem(int index)
    {

        // An out-of-range index costs 0 and passes this check, then fails the range check below,
        // so nothing opens.
        if (ItemCost(index)  > Hero.MyHero.Gem)
        {
            ExchangeManager.MyExchangeManager.OnGemLack();

            return;
        }
        int showIndex = (int)nItemPage * 6 + index;
        if (showIndex >= 0 && m_ShowItems.Count > showIndex)
        {
            NpcStore store = m_ShowItems[showIndex];
            if (store != null)
            {
                
                // The id is set before ShowUI so that the buy frame can read it when it opens.
                BuyItemFrame.BuyItemID = store.id;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME, null, false);
            }
        }
    }
    
}
