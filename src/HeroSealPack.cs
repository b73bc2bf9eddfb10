/*
 * Keeps a fixed grid of 32 seal positions for the hero, where each position holds only an item UID
 * and the items themselves live in Hero.MyHero.myRoleData.SealItems. Reads resolve a position's
 * UID through RefreshManager, while pickup, destroy and insert keep the grid and that list in step
 * by clearing or writing the position and removing or adding the list entry together. AddItem
 * first tries to stack onto an entry with the same UID and only then takes the first free
 * position. A separate opened-slot counter prices slot unlocks against the hero's gold.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  HeroSealPack
/// 储存 Item 和 当前 Hero 的角色无关，是这个工程的核心类，负责 Item 的数据有效性
/// </summary>
public class HeroSealPack
{
    /// <summary>
    /// Bag-relative positions flatten as indexOfBag * BAGCAPACITY + index, so bag 1, index 3 maps
    /// to 19, and the two 16-slot bags fill all 32 positions.
    /// </summary>
    const int BAGMAXCOUNT = 2;//总背包份数
    const int BAGCAPACITY = 16;// 每个背包最大容纳道具个数
    const int ITEMMAXCOUNT = 32;// 背包最大容纳的道具个数
    const int BASE_MONEY = 0;//第一个可开启背包格子的价格
    const int ADD_MONEY = 0;//每个背包格子的价格增加量，开启后慢慢增加
    const int FIRSTSLOT = 48;

    /// <summary>
    /// A value of 0 marks an empty position.
    /// </summary>
    int[] positionInfos; // 记录每个位置上Item的UID，0:没有
    /// <summary>
    /// OpenSlot advances this value, and CountOpenNeedMoney charges only for slots after it.
    /// </summary>
    int m_nOpenedSlot = FIRSTSLOT - 1;

    public HeroSealPack()
    {
        this.Init();
    }

    public int m_nOpened
    {
        get { return m_nOpenedSlot; }
    }

    /// <summary>
    /// Clears every position and resets the opened-slot counter. SealItems is not touched, so
    /// SortItems is what rebuilds positions from it.
    /// </summary>
    public void Init()
    {
        this.positionInfos = new int[ITEMMAXCOUNT];

        for (int i = 0; i < ITEMMAXCOUNT; ++i)
        {
            this.positionInfos[i] = 0;
        }

        m_nOpenedSlot = FIRSTSLOT - 1;
    }

    public int GetMaxCount()
    {
        return ITEMMAXCOUNT;
    }

    /// <summary>
    /// An empty position passes UID 0 to the lookup.
    /// </summary>
    public InvGameItem GetItemByIndex(int index)
    {
        if (index < HeroSealPack.ITEMMAXCOUNT)
        {
            int uID = this.positionInfos[index];
            return RefreshManager.MyRefreshManager.GetSealItemByUID(uID);
        }
        return null;
    }

    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < HeroSealPack.ITEMMAXCOUNT)
        {
            return GetItemByIndex(indexOfBag * HeroSealPack.BAGCAPACITY + index);
        }
        return null;
    }

    public int SortById(InvGameItem a, InvGameItem b)
    {
        return ((int)a.baseItem.uid).CompareTo((int)b.baseItem.uid);
    }

    /// <summary>
    /// Reorders SealItems in place by baseItem.uid, then assigns them to positions 0, 1, 2 and so
    /// on. Entries beyond the 32nd get no position.
    /// </summary>
    public void SortItems()
    {
        for (int i = 0; i < HeroSealPack.ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        List<InvGameItem> sealItems = Hero.MyHero.myRoleData.SealItems;
        sealItems.Sort(SortById);
        int count = sealItems.Count;

        for (int i = 0; i < HeroSealPack.ITEMMAXCOUNT && i < count; ++i)
        {
            this.positionInfos[i] = sealItems[i].ItemUID;
        }
    }

    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * HeroSealPack.BAGCAPACITY + index);
    }
    
    /// <summary>
    /// Clears the position first, then removes the matching list entry. Returns null when no entry
    /// carries that UID.
    /// </summary>
    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < HeroSealPack.ITEMMAXCOUNT)
        {
            int uID = this.positionInfos[index];
            this.positionInfos[index] = 0;
            return PickUpBackpackItemByUID(uID);
        }
        return null;
    }

    public InvGameItem PickUpBackpackItemByUID(int uID)
    {
        List<InvGameItem> sealItems = Hero.MyHero.myRoleData.SealItems;
        int count = sealItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem tmpItem = sealItems[i];
            if (tmpItem.ItemUID == uID)
            {
                sealItems.RemoveAt(i);
                return tmpItem;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Same as pickup, but the removed entry is discarded.
    /// </summary>
    public void DestroyItemByIndex(int index)
    {
        if (index < HeroSealPack.ITEMMAXCOUNT)
        {
            int uID = this.positionInfos[index];
            this.positionInfos[index] = 0;
            DestroyItemByUID(uID);
        }
    }

    public void DestroyItemByUID(int uID)
    {
        List<InvGameItem> sealItems = Hero.MyHero.myRoleData.SealItems;
        int count = sealItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem tmpItem = sealItems[i];
            if (tmpItem.ItemUID == uID)
            {
                sealItems.RemoveAt(i);
                break;
            }
        }
    }

    public bool IsExistedItemByIndex(int index)
    {
        return !(GetItemByIndex(index) == null);
    }

    /// <summary>
    /// Leaves index unchanged when every position is taken.
    /// </summary>
    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        for (int i = 0; i < HeroSealPack.ITEMMAXCOUNT; ++i)
        {
            if (this.positionInfos[i] == 0)
            {
                index = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds one to the first matching entry below its stack limit. Full matches are skipped and the
    /// search continues.
    /// </summary>
    public bool AddStackItemByUID(int uID)
    {
        List<InvGameItem> sealItems = Hero.MyHero.myRoleData.SealItems;
        int count = sealItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem tmpItem = sealItems[i];
            if (tmpItem.ItemUID == uID)
            {
                
                if ((int)tmpItem.baseItem.numberOfStack > tmpItem.m_ItemNum)
                {
                    tmpItem.m_ItemNum++;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Stops at the first matching entry and returns false if that entry is already full. Overflow
    /// is pushed back through AddItem. For example, with a limit of 10, a count of 8 and 5 being
    /// added, the entry is capped at 10 and additem is left holding 3. Since the full entry now
    /// fails the stack check, those 3 take a new position under the same UID.
    /// </summary>
    public bool AddStackItemByItem(InvGameItem additem)
    {
        List<InvGameItem> sealItems = Hero.MyHero.myRoleData.SealItems;
        int count = sealItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem tmpItem = sealItems[i];
            if (tmpItem.ItemUID == additem.ItemUID)
            {
                if ((int)tmpItem.baseItem.numberOfStack > tmpItem.m_ItemNum)
                {
                    tmpItem.m_ItemNum += additem.m_ItemNum;
                    if ((int)tmpItem.baseItem.numberOfStack < tmpItem.m_ItemNum)
                    {
                        additem.m_ItemNum = tmpItem.m_ItemNum - (int)tmpItem.baseItem.numberOfStack;
                        tmpItem.m_ItemNum = (int)tmpItem.baseItem.numberOfStack;
                        return AddItem(additem);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }
    public bool AddItem(InvGameItem item)
    {
        int index = 0;

        // Stacking onto an entry with the same UID adds item.m_ItemNum to its count. A slot is
        // taken only when no such entry has room.
        if (item.m_ItemNum > 1 ? AddStackItemByItem(item) : AddStackItemByUID(item.ItemUID))
            return true;


        // When no position is free, the item is neither placed nor added to SealItems.
        if (!TryGetTheFirstEmptyIndex(ref index))
        {
            return false;
        }
        return InsertItemByIndex(item, index);
    }

    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        return InsertItemByIndex(item, indexOfBag * HeroSealPack.BAGCAPACITY + index);
    }

    /// <summary>
    /// Occupancy is judged by whether the position's UID resolves to an item, not by the UID being
    /// nonzero.
    /// </summary>
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        if (IsExistedItemByIndex(index))
        {
            return false;
        }
        Hero.MyHero.myRoleData.SealItems.Add(item);
        this.positionInfos[index] = item.ItemUID;

        return true;
    }

	/// <summary>
	/// Sums BASE_MONEY + ADD_MONEY * (i - FIRSTSLOT) for each slot after the last opened one up to
	/// nIndex - 1. For example, with 47 opened and nIndex 50, it charges slots 48 and 49. Returns
	/// -1 when the total exceeds Hero.MyHero.Gold.
	/// </summary>
	public int CountOpenNeedMoney(int nIndex)
	{
		int totalNum = 0;
		if(nIndex >= FIRSTSLOT)
		{
			for(int i = m_nOpenedSlot + 1; i < nIndex; ++i)
			{
				totalNum = totalNum + BASE_MONEY + ADD_MONEY * (i - FIRSTSLOT);
			}
		}
		if(totalNum <= Hero.MyHero.Gold)
		{
			return totalNum;
		}
		return -1;
	}

    /// <summary>
    /// Stores the index as given, with no check against the price.
    /// </summary>
    public void OpenSlot(int nIndex)
    {
        m_nOpenedSlot = nIndex;
    }
}
