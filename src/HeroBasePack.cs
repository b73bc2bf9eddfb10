/*
 * Keeps a hero's backpack as a flat array of slots that hold item UIDs, where 0 means empty, next
 * to a list of item objects handed in by the caller. Pages of rows × columns map to a flat index
 * as page × capacity + index. Reads by index go through the mGetItemByUID event, so it must be
 * subscribed before any lookup by slot. Most changes take Game.EnterMutex and RealseMutex around
 * the array and list, and removing an item also clears its slot. AddItem first tries to merge into
 * an existing stack and only then takes the first empty slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroBasePack
{
    private const int BASE_MONEY = 0;
    private const int ADD_MONEY = 0;
    /// <summary>
    /// Index from which CountOpenNeedMoney starts charging; with BASE_MONEY and ADD_MONEY both 0
    /// the summed cost is always 0.
    /// </summary>
    private const int FIRSTSLOT = 48;
    private int ITEMMAXCOUNT;
    public int BAGMAXCOUNT = 6;
    private int BAGCAPACITY = 16;
    /// <summary>
    /// One UID per flat slot, 0 for empty; Init sizes it to MAXSLOT.
    /// </summary>
    private int[] positionInfos;
    /// <summary>
    /// Set to MAXSLOT by Init and replaced by OpenSlot; GetEmptySlotNum scans from 0 up to and
    /// including this value.
    /// </summary>
    private int m_nOpenedSlot;
    public delegate InvGameItem GetItemByUID(int UID);
    public event GetItemByUID mGetItemByUID;
    public int MAXSLOT { get { return ITEMMAXCOUNT; } }
    public int m_nOpened { get { return m_nOpenedSlot; } }
    private List<InvGameItem> m_Items;
    public HeroBasePack(int nRow, int nColumn, int nPage,List<InvGameItem> Items)
    {
        BAGMAXCOUNT = nPage;
        BAGCAPACITY = nRow * nColumn;
        // Example: 4 rows, 4 columns and 3 pages give a capacity of 16 per page and 48 slots in
        // all.
        ITEMMAXCOUNT = BAGCAPACITY * BAGMAXCOUNT;
        // The list is kept by reference, so the caller and this pack share the same items.
        m_Items = Items;
        Init();
    }

    public void Init()
    {
        positionInfos = new int[ITEMMAXCOUNT];
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        // At first every slot counts as opened.
        m_nOpenedSlot = ITEMMAXCOUNT;
    }

    public int GetMaxCount()
    {
        return ITEMMAXCOUNT;
    }

    /// <summary>
    /// By index
    /// </summary>
    public InvGameItem GetItemByIndex(int index)
    {
        InvGameItem ret = null;
        if (index < ITEMMAXCOUNT)
        {
            int nUID = 0;
            Game.EnterMutex();
            // An empty slot passes UID 0 to the handler, so what an empty slot returns depends on
            // the subscriber.
            nUID = positionInfos[index];
            ret = mGetItemByUID(nUID);
            Game.RealseMutex();
        }
        return ret;
    }

    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        // Only the in-page index is checked here; GetItemByIndex checks the flat index again.
        if (index < ITEMMAXCOUNT)
        {
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }
        return null;
    }
    public int SortById(InvGameItem a, InvGameItem b)
    {
        // Equal uids compare as 0.
        return ((int)a.baseItem.uid).CompareTo((int)b.baseItem.uid);
    }
    /// <summary>
    /// 整理背包
    /// </summary>
    public void SortItems()
    {
        Game.EnterMutex();
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        // List.Sort is not stable, so items with the same base uid have no fixed order. Slots are
        // then refilled from slot 0 in list order, packing items to the front; items past MAXSLOT
        // get no slot.
        m_Items.Sort(SortById);
        int nCount = 0;
        nCount = m_Items.Count;
        for (int i = 0; i < ITEMMAXCOUNT && i < nCount; i++)
        {
            positionInfos[i] = m_Items[i].ItemUID;
        }
        Game.RealseMutex();
    }

    /// <summary>
    /// 拖拽出来的物品
    /// </summary>
    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * BAGCAPACITY + index);
    }

    /// <summary>
    /// 根据索引号拿装备
    /// </summary>
    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int nUID = 0;
            Game.EnterMutex();
            nUID = positionInfos[index];
            // The slot is emptied before the list is searched, so if no item has that UID the slot
            // is still cleared and null is returned.
            positionInfos[index] = 0;
            Game.RealseMutex();
            return PickUpBackpackItemByUID(nUID);
        }
        return null;
    }

    /// <summary>
    /// 拖拽出来的物品
    /// </summary>
    public InvGameItem PickUpBackpackItemByUID(int uID)
    {
        InvGameItem item = null;
        Game.EnterMutex();
        int nSize = m_Items.Count;
        for (int i = 0; i < nSize; i++)
        {
            InvGameItem temp = m_Items[i];
            if (temp.ItemUID == uID)
            {
                m_Items.RemoveAt(i);
                item = temp;
                break;
            }
        }
        Game.RealseMutex();
        return item;
    }

    public void ClearBag()
    {
        // An empty or null list returns at once and leaves the slots untouched.
        if (m_Items == null || m_Items.Count == 0)
        {
            return;
        }
        for (int j = 0; j < ITEMMAXCOUNT; j++)
        {
            int nUID = 0;
            Game.EnterMutex();
            nUID = positionInfos[j];
            positionInfos[j] = 0;
            Game.RealseMutex();
            // Called for every slot, including empty ones whose UID is 0.
            DestroyItemByUID(nUID);
        }
    }

    /// <summary>
    /// 根据索引号删除装备
    /// </summary>
    public void DestroyItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int nUID = 0;
            Game.EnterMutex();
            nUID = positionInfos[index];
            positionInfos[index] = 0;
            Game.RealseMutex();
            DestroyItemByUID(nUID);
        }
    }
        

    /// <summary>
    /// 根据uID删除装备
    /// </summary>
    public void DestroyItemByUID(int uID)
    {
        int nSize = m_Items.Count;
        Game.EnterMutex();
        for (int i = 0; i < nSize; i++)
        {
            InvGameItem temp = m_Items[i];
            if (temp.ItemUID == uID)
            {
                m_Items.RemoveAt(i);
                // Only the first matching list item is removed, but every slot holding that UID is
                // cleared; if nothing matches, the slots stay as they are.
                for (int j = 0; j < ITEMMAXCOUNT; j++)
                {
                    if (positionInfos[j] == uID)
                    {
                        positionInfos[j] = 0;
                    }
                }              
                break;
            }
        }
        Game.RealseMutex();
    }

    /// <summary>
    /// 是否存在物品
    /// </summary>
    public bool IsExistedItemByIndex(int index)
    {
        // True only when the UID handler returns a non-null item for that slot.
        return GetItemByIndex(index) != null ? true : false;
    }

    /// <summary>
    /// 获取第一个背包空位
    /// </summary>
    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        bool bRet = false;
        Game.EnterMutex();
        // Scans all MAXSLOT slots from 0 without regard to m_nOpenedSlot; index is left unchanged
        // when no slot is free.
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            if (positionInfos[i] == 0)
            {
                index = i;
                bRet = true;
                break;
            }
        }
        Game.RealseMutex();
        return bRet;
    }

    /// <summary>
    /// 是否有叠加物品
    /// </summary>
    public bool AddStackItemByUID(int uID)
    {
        bool bRet = false;
        Game.EnterMutex();
        int nSize = m_Items.Count;
        // The loop does not stop at the first match: every item with this UID and room left gains
        // one, and true means at least one was increased.
        for (int i = 0; i < nSize; i++)
        {
            InvGameItem temp = m_Items[i];
            if (temp.ItemUID == uID)
            {
                if (temp.baseItem.numberOfStack > temp.m_ItemNum)
                {
                    temp.m_ItemNum+=1;
                    bRet = true;
                }
            }
        }
        Game.RealseMutex();
        return bRet;
    }

    public bool AddStackItemByItem(InvGameItem additem)
    {
        int size = m_Items.Count;
        for (int i = 0; i < size; i++)
        {
            Game.EnterMutex();
            InvGameItem temp = m_Items[i];
            Game.RealseMutex();
            if (temp.ItemUID == additem.ItemUID)
            {
                if (temp.baseItem.numberOfStack > temp.m_ItemNum)
                {
                    // Example: limit 20, current 15, adding 8 gives 23; the overflow of 3 is
                    // written back into additem, the stack is capped at 20, and AddItem places the
                    // 3, which may merge again or take a new slot.
                    temp.m_ItemNum += additem.m_ItemNum;
                    if (temp.baseItem.numberOfStack < temp.m_ItemNum)
                    {
                        additem.m_ItemNum = temp.m_ItemNum - temp.baseItem.numberOfStack;
                        temp.m_ItemNum = temp.baseItem.numberOfStack;
                        return AddItem(additem);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }

            }
        }
        // False when no item has this UID; a full match also returns false above.
        return false;
    }

    public bool AddItem(InvGameItem item)
    {
        if (item == null)
        {
            return false;
        }
        int index = 0;

        // Items with a count above 1 merge their whole amount; otherwise one unit is added to a
        // matching stack with room.
        if (item.m_ItemNum > 1 ? AddStackItemByItem(item) : AddStackItemByUID(item.ItemUID))
        {
            return true;
        }

        if (!TryGetTheFirstEmptyIndex(ref index))
        {
            return false;
        }
        return InsertItemByIndex(item, index);

    }

    /// <summary>
    /// 根据索引放置装备
    /// </summary>
    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        return InsertItemByIndex(item, indexOfBag * BAGCAPACITY + index);
    }

    /// <summary>
    /// 根据索引放置装备
    /// </summary>
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        bool bRet = false;

        // Whether the slot is taken is judged through the UID handler; on success the item is
        // added to the list and its UID written to the slot.
        if (IsExistedItemByIndex(index))
        {
            return false;
        }

        Game.EnterMutex();
        m_Items.Add(item);
        positionInfos[index] = item.ItemUID;
        bRet = true;
        Game.RealseMutex();
        return bRet;
    }

    public int CountOpenNeedMoney(int nIndex)
    {
        int ret = 0;
        if (nIndex >= FIRSTSLOT)
        {
            // Sums over the indices from one past the opened count up to, but not including,
            // nIndex; below FIRSTSLOT the cost is 0.
            for (int i = m_nOpenedSlot + 1; i < nIndex; i++)
            {
                ret = ret + BASE_MONEY + ADD_MONEY * (i - FIRSTSLOT);
            }
        }

        // Returns the sum when the hero's gold covers it, otherwise -1.
        if (ret <= Hero.MyHero.Gold)
        {
            return ret;
        }
        else
        {
            return -1;
        }
    }

    public void OpenSlot(int nIndex)
    {
        // Stores nIndex as given, without checking it against MAXSLOT.
        m_nOpenedSlot = nIndex;
    }

    public InvGameItem GetPackItemByGuid(int nGuid)
    {
        // Reads the list without taking the mutex.
        foreach (var item in m_Items)
        {
            if (item.ItemUID == nGuid)
            {
                return item;
            }
        }
        return null;
    }

    public void DeleteItemByUID(int uID)
    {
        int nSize = m_Items.Count;
        Game.EnterMutex();
        for (int i = 0; i < nSize; i++)
        {
            InvGameItem temp = m_Items[i];
            if (temp.ItemUID == uID)
            {
                m_Items.RemoveAt(i);
                break;
            }
        }
        // Unlike DestroyItemByUID, the slot is cleared even when no list item matched, and only
        // the first slot holding the UID is cleared.
        for (int j = 0; j < ITEMMAXCOUNT; j++)
        {
            if (positionInfos[j] == uID)
            {
                positionInfos[j] = 0;
                break;
            }
        }
        Game.RealseMutex();
    }

    public int CountItemNum(int id)
    {
        if (m_Items == null || m_Items.Count == 0)
        {
            return 0;
        }
        int num = 0;
        foreach (InvGameItem item in m_Items)
        {
            // Matches by base item uid, so all stacks of one kind are added together.
            if ((int)item.baseItem.uid == id)
            {
                num = num + item.m_ItemNum;
                // An item whose count is 0 still counts as one.
                if (item.m_ItemNum == 0) num++;
            }
        }
        return num;
    }

    public int GetEmptySlotNum()
    {
        int ret = 0;
        Game.EnterMutex();
        // Example: with m_nOpenedSlot 48 and 48 slots, i runs from 0 to 48 and the length check
        // skips index 48.
        for (int i = 0; i < m_nOpenedSlot + 1; i++)
        {
            if (i < positionInfos.Length && positionInfos[i] == 0)
            {
                ret++;
            }
        }
        Game.RealseMutex();
        return ret;
    }
}
