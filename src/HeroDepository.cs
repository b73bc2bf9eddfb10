/*
 * Keeps the hero's depository with the same slot layout as the backpack: 80 slots at bag * 16 +
 * cell, each holding the ItemUID of an entry in DepositoryItems, with 0 meaning empty. Sixteen
 * slots start open, and IsFull caps the item count by the opened range before AddItem places
 * anything. Unlike the backpack, it raises no change events, and OpenSlot deducts gems and widens
 * the range locally. Adding an item that merges into an existing stack also removes that object
 * from BackpackItems.
 */
using System;
using System.Collections.Generic;

public class HeroDepository
{
    //背包常规数据
    private const int BAGMAXCOUNT = 5;
    private const int BAGCAPACITY = 16;
    private const int ITEMMAXCOUNT = 80;
    private int[] positionInfos;//存储格子为对应显示位置的物品ID

    //开格子数据
    private int m_nOpenedSlot;//已开启格数
    private const int BASE_MONEY = 0;
    private const int ADD_MONEY = 2;//每开一格，增加钻石
    /// <summary>
    /// m_nOpenedSlot starts at 15, the index of the last opened slot, giving slots 0..15.
    /// </summary>
    private const int FIRSTSLOT = 16;//初始开启的格子

    public HeroDepository()
    {
        Init();
    }
    /// <summary>
    /// Read-only here; only OpenSlot moves the opened range.
    /// </summary>
    public int m_nOpened
    {
        get{
            return this.m_nOpenedSlot;
        }
            
    }
    public void Init()
    {

        positionInfos = new int[ITEMMAXCOUNT];
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        this.m_nOpenedSlot = FIRSTSLOT-1;
    }

    public int GetMaxCount()
    {
        return ITEMMAXCOUNT;
    }

    public InvGameItem GetItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];
            return Hero.MyHero.GetDepositoryItemByUID(itemId);
        }
        return null;
    }
    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }
        return null;
    }

    /// <summary>
    /// Orders by base item id with an explicit three-way comparison.
    /// </summary>
    public int SortById(InvGameItem a, InvGameItem b)
    {
        return a.baseItem.uid == b.baseItem.uid ? 0 : (a.baseItem.uid > b.baseItem.uid ? 1 : -1);
    }
    /// <summary>
    /// Packs the sorted items into slots 0..count-1 and empties the rest; listeners are not
    /// notified.
    /// </summary>
    public void SortItems()
    {
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }

        Hero.MyHero.myRoleData.DepositoryItems.Sort(SortById);
        int count = Hero.MyHero.myRoleData.DepositoryItems.Count;
        for(int i=0;i<ITEMMAXCOUNT && i<count;i++)
        {
            positionInfos[i] = Hero.MyHero.myRoleData.DepositoryItems[i].ItemUID;
        }
    }

    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * BAGCAPACITY + index);
    }

    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];

            positionInfos[index] = 0;
            return PickUpBackpackItemByUID(itemId);
        }
        return null;
    }
    /// <summary>
    /// Searches DepositoryItems, not the backpack, and removes and returns the first UID match.
    /// </summary>
    public InvGameItem PickUpBackpackItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.DepositoryItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.DepositoryItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.DepositoryItems.RemoveAt(i);
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Clears the slot, then drops the item from the depository list.
    /// </summary>
    public void DestroyItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];

            positionInfos[index] = 0;
            DestroyItemByUID(itemId);

        }
    }

    public void DestroyItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.DepositoryItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.DepositoryItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.DepositoryItems.RemoveAt(i);
                break;
            }
        }

    }
    public bool IsExistedItemByIndex(int index)
    {
        return GetItemByIndex(index) != null;
    }
    /// <summary>
    /// Scans all 80 slots, not just the opened ones; the opened limit is applied by IsFull inside
    /// AddItem.
    /// </summary>
    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            if (positionInfos[i] == 0)
            {
                index = i;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Merges only into a stack with a limit above 1. A limit of 10, 7 held and 6 incoming gives
    /// 13: the stack is clamped to 10, additem keeps 3, and false is returned so AddItem places the
    /// 3 in an empty slot.
    /// </summary>
    public bool AddStackItem(InvGameItem additem)
    {
        int count = Hero.MyHero.myRoleData.DepositoryItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.DepositoryItems[i];
            if (item.ItemUID == additem.ItemUID)
            {
                if (item.baseItem.numberOfStack > 1)
                {
                    if (item.baseItem.numberOfStack >= item.m_ItemNum + additem.m_ItemNum)
                    {
                        item.m_ItemNum += additem.m_ItemNum;
                        return true;
                    }
                    else
                    {
                        additem.m_ItemNum = item.m_ItemNum + additem.m_ItemNum - item.baseItem.numberOfStack;
                        item.m_ItemNum = item.baseItem.numberOfStack;
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// After a full merge, the incoming object is removed from BackpackItems because its count now
    /// lives in the depository stack.
    /// </summary>
    public bool AddItem(InvGameItem item)
    {
        if (IsFull())
        {
            return false;
        }
        int index = 0;

        if (AddStackItem(item))
        { 
            //堆叠后源背包中的item会失效，所以应该删除
            Hero.MyHero.myRoleData.BackpackItems.Remove(item);
            return true;
        }
        if (!TryGetTheFirstEmptyIndex(ref index))
        {
            return false;
        }
        
        return InsertItemByIndex(item, index);
    }
    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        return InsertItemByIndex(item, indexOfBag * BAGCAPACITY + index);
    }
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        if (IsExistedItemByIndex(index))
        {
            return false;
        }
        Hero.MyHero.myRoleData.DepositoryItems.Add(item);
        positionInfos[index] = item.ItemUID;

        return true;
    }


    /// <summary>
    /// Same pricing as the backpack relative to FIRSTSLOT 16: from 15, opening up to 17 costs 2 * 1
    /// + 2 * 2 = 6, or -1 when Gem falls short.
    /// </summary>
    public int CountOpenNeedMoney(int nIndex)
    {
        int nMoney = 0;
        int Count;
        if (nIndex >= FIRSTSLOT)
        {
            for (Count = m_nOpenedSlot+1; Count <= nIndex; Count++)
            {
                nMoney += (BASE_MONEY + ADD_MONEY * ((Count - FIRSTSLOT + 1)));
            }
        }
        if (nMoney > Hero.MyHero.Gem)
        {
            return -1;
        }
        else
        {
            return nMoney;
        }
    }

    public int CountOpenSlotNum(int nIndex)
    {
        return (nIndex - m_nOpenedSlot) > 0 ? (nIndex - m_nOpenedSlot) : 0;
    }
    /// <summary>
    /// When affordable, deducts the gems and records nIndex as the last opened slot.
    /// </summary>
    public void OpenSlot(int nIndex)
    {
        int nMoney = CountOpenNeedMoney(nIndex);

        if (nMoney != -1)
        {
            Hero.MyHero.Gem -= nMoney;
            m_nOpenedSlot = nIndex;
        }
    }

    //做服务器确认时的删除操作
    public void DeleteItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.DepositoryItems.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.DepositoryItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.DepositoryItems.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
             if (positionInfos[i] == uID)
            {
                positionInfos[i] = 0;
                break;
            }

        }
    }

    /// <summary>
    /// True once the item count exceeds m_nOpened; with 15, that is 16 items or more.
    /// </summary>
    public bool IsFull()
    {
        return (Hero.MyHero.myRoleData.DepositoryItems.Count - m_nOpened) <= 0 ? false : true;
    }
}
