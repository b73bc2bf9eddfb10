/*
 * Keeps the hero's backpack as 80 display slots, flat index = bag * 16 + cell, each holding the
 * ItemUID of an item in Hero.MyHero.myRoleData.BackpackItems, with 0 meaning empty. The item
 * objects live in that list; positionInfos only records where each one is shown, so most changes
 * update both and then raise Hero.onBagChanged. Init subscribes to game events. When
 * DeleteItemByUID posts Item_TempPackToBasePack, OnGameEventHander moves items waiting in
 * TempBackpackItems into free opened slots through AddItem. Opening more slots is priced here but
 * carried out by a server request.
 */
using System;
using System.Collections.Generic;

public class HeroBackpack
{
    public delegate void VoidDelegate();
    //背包常规数据
    private const int BAGMAXCOUNT = 5;
    private const int BAGCAPACITY = 16;
    private const int ITEMMAXCOUNT = 80;
    /// <summary>
    /// Index is the display slot, value the ItemUID placed there; 0 marks an empty slot.
    /// </summary>
    private int[] positionInfos;//存储格子为对应显示位置的物品ID
    //开格子数据
    private int m_nOpenedSlot;//已开启格数

    private const int BASE_MONEY = 0;
    /// <summary>
    /// Slot n past the initial ones costs BASE_MONEY + ADD_MONEY * (n - FIRSTSLOT + 1), so slot 48
    /// costs 2 and slot 49 costs 4.
    /// </summary>
    private const int ADD_MONEY = 2;//每开一格，增加钻石

    private const int FIRSTSLOT = 48;//初始开启的格子


    //谁表现“物品掉落时”的效果，谁就添加监听方法
    public VoidDelegate onDrop;
    
    public HeroBackpack()
    {
        Init();
    }
    /// <summary>
    /// The public setter is the only member here that moves the opened range; OpenSlot sends a
    /// request and leaves it unchanged.
    /// </summary>
    public int m_nOpened
    {
        get{
            return this.m_nOpenedSlot;
        }
        set {
            this.m_nOpenedSlot = value;
        }
    }

    /// <summary>
    /// Clears every slot, resets the opened range, notifies listeners and subscribes to game
    /// events; calling it again empties the slot map but leaves BackpackItems as it was.
    /// </summary>
    public void Init()
    {

        positionInfos = new int[ITEMMAXCOUNT];
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        this.m_nOpenedSlot = FIRSTSLOT-1;

        //初始化背包时也进行通知
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
        // Removing before adding keeps a single subscription when Init runs more than once on the
        // same instance.
        Game.Instance.onGameEvent -= OnGameEventHander;
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    public int GetMaxCount()
    {
        return ITEMMAXCOUNT;
    }

    /// <summary>
    /// Resolves the slot to its UID and looks that UID up through the hero; an empty slot passes 0
    /// to the lookup.
    /// </summary>
    public InvGameItem GetItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];
            return Hero.MyHero.GetBackpackItemByUID(itemId);
        }
        return null;
    }
    /// <summary>
    /// Converts bag and cell to a flat slot, e.g. bag 2, cell 3 gives 2 * 16 + 3 = 35;
    /// GetItemByIndex bounds-checks the flat value again.
    /// </summary>
    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }
        return null;
    }
    public int SortById(InvGameItem a, InvGameItem b)
    {
        // Orders by base item id, so items of one kind end up next to each other. Equal ids
        // compare as 0.
        return ((int)a.baseItem.uid).CompareTo((int)b.baseItem.uid);
    }
    /// <summary>
    /// Empties the slot map, sorts the item list by base id, then writes the UIDs into slots
    /// 0..count-1 in list order, so items end up packed at the front. Base ids 7, 3, 7 land as 3,
    /// 7, 7 in slots 0-2, and slots 3-79 are empty. List.Sort is not stable, so two items of one
    /// kind may swap places.
    /// </summary>
    public void SortItems()
    {
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }

        Hero.MyHero.myRoleData.BackpackItems.Sort(SortById);
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;
        for(int i=0;i<ITEMMAXCOUNT && i<count;i++)
        {
            positionInfos[i] = Hero.MyHero.myRoleData.BackpackItems[i].ItemUID;
        }
        //发出背包物品更改消息
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
    }

    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * BAGCAPACITY + index);
    }

    /// <summary>
    /// Clears the slot before removing the item from the list, and returns null when the slot's UID
    /// is not in the list.
    /// </summary>
    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];
            
            positionInfos[index] = 0;
            //背包的移除物品操作，背包中的物品表展示层不管，由装备栏自行清空
            return PickUpBackpackItemByUID(itemId);
        }
        return null;
    }
    //此方法为彻底清除物品，在与NPC出售物品等只更改逻辑数据的段落不会调用此方法，而应该调用移除方法，不然会产生崩溃
    public InvGameItem PickUpBackpackItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.BackpackItems.RemoveAt(i);
                return item;
            }
        }

        //发出背包物品更改消息
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
        return null;
    }
    /// <summary>
    /// Clears the slot and destroys its item, then fires onDrop even when the slot was empty.
    /// </summary>
    public void DestroyItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int itemId = positionInfos[index];

            positionInfos[index] = 0;
            DestroyItemByUID(itemId);
            if (onDrop != null)
            {
                onDrop();
            }
        }
    }

    /// <summary>
    /// Removes the first list entry with this UID, then clears every slot holding that UID, so no
    /// slot points at a removed item. Listeners are notified whether or not anything matched.
    /// </summary>
    public void DestroyItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = null;
            item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.BackpackItems.RemoveAt(i);
                //销毁一定是销毁格子上存在的物品，所以将位置信息中对应的引用清空
                Game.EnterMutex();
                for (int j = 0; j < ITEMMAXCOUNT;j++ )
                {
                    if (positionInfos[j] == uID)
                    {
                        positionInfos[j] = 0;
                    }
                }
                Game.RealseMutex();
                break;
            }
        }

        //发出背包物品更改消息
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
    }
    public bool IsExistedItemByIndex(int index)
    {
        return GetItemByIndex(index) != null;
    }
    /// <summary>
    /// Looks only at opened slots 0..m_nOpenedSlot; on false, index keeps its incoming value.
    /// </summary>
    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        for (int i = 0; i < m_nOpenedSlot+1; i++)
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
    /// Counts zero entries among the opened slots under the Game lock; with 48 opened and 10
    /// occupied it returns 38.
    /// </summary>
    public int GetEmptySlotNum()
    {
        int count = 0;
        Game.EnterMutex();
        for (int i = 0; i <  m_nOpenedSlot+1; i++)
        {
            if (positionInfos[i] == 0)
            {
                count++;
            }
        }
        Game.RealseMutex();
        return count;
    }
    /// <summary>
    /// Here uID is compared with the base item id, the kind, not with ItemUID; the first stack of
    /// that kind below its limit grows by exactly one.
    /// </summary>
    public bool AddStackItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.baseItem.uid == uID && item.baseItem.numberOfStack > item.m_ItemNum)
            {
                item.m_ItemNum++;
                if (Hero.onBagChanged != null)
                {
                    Hero.onBagChanged();
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Matches on ItemUID. If that stack has room, the whole incoming count is added and any
    /// overflow is split off. With a limit of 20, an existing 15 and an incoming 8, the total is
    /// 23: additem keeps 3, the stack is clamped to 20, and AddItem places the 3. Returns false
    /// when there is no match or the stack is already full.
    /// </summary>
    public bool AddStackItemByItem(InvGameItem additem)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.ItemUID == additem.ItemUID)
            {
                if (item.baseItem.numberOfStack > item.m_ItemNum)
                {
                    item.m_ItemNum += additem.m_ItemNum;
                    if (item.baseItem.numberOfStack < item.m_ItemNum)
                    {
                        additem.m_ItemNum = item.m_ItemNum - item.baseItem.numberOfStack;
                        item.m_ItemNum = item.baseItem.numberOfStack;
                        return AddItem(additem);
                    }

                    return true;
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on ItemUID. A stack larger than nNum is reduced; an equal stack is deleted through
    /// DeleteItemByUID. A smaller stack is deleted and its count taken off the remainder, and count
    /// and i are stepped back so the scan continues over the shortened list. A stack of 5 minus 3
    /// leaves 2; minus 5 removes it.
    /// </summary>
    public bool RemoveStackItemByItem(InvGameItem Removeitem,int nNum)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;
        int nRemove = nNum;
        for (int i = 0; i < count; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.ItemUID == Removeitem.ItemUID)
            {
                if (item.m_ItemNum > nRemove)
                {
                    item.m_ItemNum -= nRemove;
                    return true;
                }
                else if (item.m_ItemNum == nRemove)
                {
                    DeleteItemByUID(item.ItemUID);
                    return true;
                }
                else if (item.m_ItemNum < nRemove)
                {
                    nRemove = nRemove - item.m_ItemNum;

                    DeleteItemByUID(item.ItemUID);
                    count--;
                    i--;continue;
                }
                
            }
        }
        return false;
    }
    
    //将新物品添加到背包中，此方法会自动计算物品是否能得到堆叠
    public bool AddItem(InvGameItem item)
    {
        int index = 0;

        if (AddStackItemByItem(item))
        {
            //发出背包物品更改消息
            if (Hero.onBagChanged != null)
            {
                Hero.onBagChanged();
            }
            return true;
        }
        if (!TryGetTheFirstEmptyIndex(ref index))
        {
            object[] objs = new object[3]{"backpackFull",null,true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, objs);
             
            return false;
        }
        return InsertItemByIndex(item, index);
    }
    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        return InsertItemByIndex(item, indexOfBag * BAGCAPACITY + index);
    }
    /// <summary>
    /// Refuses a slot whose UID resolves to an item; otherwise appends the item to the list and
    /// records its UID in the slot.
    /// </summary>
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        if (IsExistedItemByIndex(index))
        {
            return false;
        }
        Hero.MyHero.myRoleData.BackpackItems.Add(item);
        positionInfos[index] = item.ItemUID;

        //发出背包物品更改消息
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
        return true;
    }
    /// <summary>
    /// Adds up the cost of each slot from m_nOpenedSlot + 1 to nIndex. From the initial 47, opening
    /// up to 49 costs 2 * 1 + 2 * 2 = 6. Returns -1 when the total exceeds Hero.MyHero.Gem, and 0
    /// when nIndex is below FIRSTSLOT.
    /// </summary>
    public int CountOpenNeedMoney(int nIndex)
    {
        int nMoney = 0;
        int Count;       
        if (nIndex >= FIRSTSLOT)
        {
            for (Count = m_nOpenedSlot+1; Count <= nIndex; Count++)
            {
                nMoney += (BASE_MONEY + ADD_MONEY * ((Count - FIRSTSLOT+1)));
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

    /// <summary>
    /// Number of slots beyond the last opened one, floored at 0; nIndex 49 with 47 opened gives 2.
    /// </summary>
    public int CountOpenSlotNum(int nIndex)
    {
        return (nIndex - m_nOpenedSlot) > 0 ? (nIndex - m_nOpenedSlot) : 0;
    }
    /// <summary>
    /// Only sends the request when CountOpenNeedMoney says the hero can pay; neither Gem nor
    /// m_nOpenedSlot changes here.
    /// </summary>
    public void OpenSlot(int nIndex)
    {
        int nMoney = CountOpenNeedMoney(nIndex);
        
        if (nMoney != -1)
        {
            //通知服务器，使服务器下发操作
            NetLogic.Instance.CostMoneyAndOther(22, nIndex, -1, null, -1);
        }
    }
    /// <summary>
    /// Returns the first backpack item whose ItemUID matches, or null.
    /// </summary>
    public InvGameItem GetBackPackItemByGuid(int nGuid)
    {
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.ItemUID == nGuid)
            {
                return item;
            }
        }
        return null;
    }
    //做服务器确认时的删除操作
    public void DeleteItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;
        
        for (int i = 0; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.BackpackItems.RemoveAt(i);
                break;
            }
        }

        count = Hero.MyHero.myRoleData.TempBackpackItems.Count;

        for (int i = 0; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.TempBackpackItems[i];
            if (item.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.TempBackpackItems.RemoveAt(i);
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

        //发出背包物品更改消息
        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
        Game.Instance.AddNewEvent(GameETypes.Item_TempPackToBasePack, null);
    }

    //统计id物品数
    public int CountItemNum(int id)
    {


        if (Hero.MyHero.myRoleData.BackpackItems == null || Hero.MyHero.myRoleData.BackpackItems.Count == 0)
        {
            return 0;
        }
        int num = 0;
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.baseItem.uid == id)
            {
                num += item.m_ItemNum;
                // 老服务器中有m_ItemNum 为0情况
                if (item.m_ItemNum == 0)
                {
                    num++;
                }
                
            }
        }

        return num;
    }

    //查找物品
    public InvGameItem FindItemById(int id)
    {


        if (Hero.MyHero.myRoleData.BackpackItems == null || Hero.MyHero.myRoleData.BackpackItems.Count == 0)
        {
            return null;
        }
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.baseItem.uid == id)
            {
                return item;
            }
        }

        return null;
    }
    //查找物品符合数组中的某个物品
    public List<InvGameItem> FindGPItemById(int[] id)
    {
        List<InvGameItem> iitem = new List<InvGameItem>();
        if (Hero.MyHero.myRoleData.BackpackItems == null || Hero.MyHero.myRoleData.BackpackItems.Count == 0)
        {
            return null;
        }
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            for (int i = 0; i < id.Length;i++)
            {
                if (item.baseItem.uid == id[i])
                {
                    iitem.Add(item);
                }
            }
            
        }

        return iitem;
    }
    /// <summary>
    /// Does nothing when the list is empty. Otherwise it empties each of the 80 slots and destroys
    /// the UID found there, so only items placed in a slot are removed, and listeners are notified
    /// once per slot plus once at the end.
    /// </summary>
    public void ClearBag()
    {
        if (Hero.MyHero.myRoleData.BackpackItems == null || Hero.MyHero.myRoleData.BackpackItems.Count == 0)
        {
            return ;
        }
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            int iD = 0;
            // The lock is released before DestroyItemByUID, which takes the same lock itself.
            Game.EnterMutex();
            iD = positionInfos[i];
            positionInfos[i] = 0;
            Game.RealseMutex();
            DestroyItemByUID(iD); 
        }

        if (Hero.onBagChanged != null)
        {
            Hero.onBagChanged();
        }
       
    }

    /// <summary>
    /// Handles only Item_TempPackToBasePack, moving at most min(temporary items, empty opened
    /// slots) items; with 5 waiting and 2 free, 2 move. Each moved item is removed at idx, so the
    /// next one shifts into idx. A null entry is stepped over by advancing idx, and that step still
    /// uses one iteration.
    /// </summary>
    void OnGameEventHander(GameEventArgs args)
    {
        if (args == null)
        {
            return;
        }

        GameETypes type = args.Type;

        switch (type)
        {
            case GameETypes.Item_TempPackToBasePack:
                {
                    int TempBackpackNum = Hero.MyHero.myRoleData.TempBackpackItems.Count;
                    int BackpackEmptyNum = GetEmptySlotNum();

                    if (TempBackpackNum > 0 && BackpackEmptyNum>0)
                    {
                        BackpackEmptyNum = TempBackpackNum >= BackpackEmptyNum ? BackpackEmptyNum : TempBackpackNum;
                        int idx = 0;
                        for (int i = 0; i < BackpackEmptyNum; i++)
                        {
                            if (idx > Hero.MyHero.myRoleData.TempBackpackItems.Count - 1)
                            {
                                break;
                            }
                            if (Hero.MyHero.myRoleData.TempBackpackItems[idx] != null)
                            {
                                AddItem(Hero.MyHero.myRoleData.TempBackpackItems[idx]);
                                Hero.MyHero.myRoleData.TempBackpackItems.RemoveAt(idx);
                            }
                            else
                            {
                                idx++;
                            }
                           
                           
                        }
                    }
                  break;
                }
            default:
                break;
        }
    }
}
