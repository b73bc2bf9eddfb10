/*
 * Keeps an 80-cell soul-stone bag on top of the hero's SoulStones list: positionInfos holds the
 * item UID shown in each cell, with 0 meaning empty, while the list on the hero's role data holds
 * the items themselves. Lookups read a cell's UID and ask the hero for the matching item, and
 * removals clear the cell and take the entry out of the list by UID. Adding first tries to stack
 * onto a list entry with the same UID, and otherwise puts the item in the first empty cell. Cells
 * are addressed either by flat index or by bag and slot, where the flat index is bag * 16 + slot.
 */
using System;

public class HeroSoulPack
{							//用于管理主角背包

    private const int BAGMAXCOUNT = 5;	//背包最大数量,总共是5*16=80个格子
    private const int BAGCAPACITY = 16;  //每个背包的格子number
    private const int ITEMMAXCOUNT = 80;
    private const int BASE_MONEY = 0;
    private const int ADD_MONEY = 0;
    private const int FIRSTSLOT = 80;
    /// <summary>
    /// One entry per cell holding an item UID, with 0 for empty; SortItems rebuilds it from the
    /// list order.
    /// </summary>
    public int[] positionInfos;//数组表示位置信息
    /// <summary>
    /// Per-cell flag flipped by LockSoul; no other method in this class reads it.
    /// </summary>
    public bool[] mIsLocked;
    /// <summary>
    /// Index of the last unlocked cell, used as the start point by CountOpenNeedMoney.
    /// </summary>
    private int m_nOpenedSlot;

    public HeroSoulPack()
    {
        Init();
    }
    public int m_nOpened
    {
        get { return m_nOpenedSlot; }
    }
    public void Init()
    {
        positionInfos = new int[ITEMMAXCOUNT];
        mIsLocked = new bool[ITEMMAXCOUNT];
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
            mIsLocked[i] = false;
        }
        // Starts at 80 - 33 = 47.
        m_nOpenedSlot = FIRSTSLOT - 33;
        
    }
    public void LockSoul(int nIndex)
    {
        // Each call flips the flag, so two calls restore it; nIndex must lie within 0..79 or the
        // array access throws.
        if (!mIsLocked[nIndex])
        {
            mIsLocked[nIndex] = true;
        }
        else
        {
            mIsLocked[nIndex] = false;
        }
    }
    //获取最大物品数量
    public int GetMaxCount()
    {
        return ITEMMAXCOUNT;
    }

    //根据位置信息查找背包中的物品
    public InvGameItem GetItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            // An empty cell passes UID 0 on to the hero lookup.
            int uid = positionInfos[index];
            return Hero.MyHero.GetSoulPackItemByUID(uid);
        }
        return null;
    }

    //根据位置信息查找背包中的物品
    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            // The guard tests only the slot and GetItemByIndex tests the combined index; e.g. bag
            // 2, slot 5 gives 2 * 16 + 5 = 37.
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }
        return null;
    }

    //按品质排序，品质高者靠前
    public int SortById(InvGameItem a, InvGameItem b)
    {
        // Equal qualities return 0; higher quality ends up first.
        if (a.baseItem.quality == b.baseItem.quality)
        {
            return 0;
        }
        // Returns 1 when a has the lower quality, so a goes after b; e.g. qualities 3 and 5 put 5
        // first. List.Sort is not stable, so items of equal quality may change order.
        return a.baseItem.quality < b.baseItem.quality ? 1 : -1;
    }
    /// <summary>
    /// 整理背包中的物品
    /// </summary>
    public void SortItems()
    {
        // 清零背包格子
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
        // 列表排序
        Hero.MyHero.myRoleData.SoulStones.Sort(SortById);
        int countof = Hero.MyHero.myRoleData.SoulStones.Count;
        // Packs the items into cells 0..n-1; items past the 80th keep their list entry but get no
        // cell.
        for (int i = 0; i < countof && i < ITEMMAXCOUNT; ++i)
        { // 按顺序依次填入背包格子
            positionInfos[i] = Hero.MyHero.myRoleData.SoulStones[i].ItemUID;
        }
    }


    //根据位置信息取出背包中的物品(物品的位置改变)
    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * BAGCAPACITY + index);
    }
    //根据位置信息取出背包中的物品(物品的位置改变)
    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int uid = positionInfos[index];
            // The cell is cleared even if no list entry matches the UID, in which case null is
            // returned.
            positionInfos[index] = 0;
            return PickUpBackpackItemByUID(uid);
        }
        else
            return null;
        
    }

    public InvGameItem PickUpBackpackItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.SoulStones.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem gi = Hero.MyHero.myRoleData.SoulStones[i];
            if (gi.ItemUID == uID)
            {
                // Only the first entry with this UID is removed.
                Hero.MyHero.myRoleData.SoulStones.RemoveAt(i);
                return gi;
            }
        }
        return null;
    }

    //根据位置信息删除背包中的物品(物品的位置改变)
    public void DestroyItemByIndex(int index)
    {
        if (index < ITEMMAXCOUNT)
        {
            int uid = positionInfos[index];
            positionInfos[index] = 0;
            // DestroyItemByUID touches only the list, so the cell is cleared here.
            DestroyItemByUID(uid);
        }
    }
    public void DestroyItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.SoulStones.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem gi = Hero.MyHero.myRoleData.SoulStones[i];
            if (gi.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.SoulStones.RemoveAt(i);
                break;
            }
        }
    }

    public void DeleteItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.SoulStones.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem gi = Hero.MyHero.myRoleData.SoulStones[i];
            if (gi.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.SoulStones.RemoveAt(i);
                break;
            }
        }
        // Because only a UID is given, the first cell holding it is also cleared; SellItem relies
        // on this.
        for (int i = 0; i < ITEMMAXCOUNT; ++i)
        {
            if (positionInfos[i] == uID)
            {
                positionInfos[i] = 0;
                break;
            }
        }
    }
    //检测当前背包空位里是否有这个物品
    public bool IsExistedItemByIndex(int index)
    {
        return GetItemByIndex(index) != null;
    }
    //根据位置首未占用的格子
    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        bool b = false;
        // Scans under the same Game mutex that InsertItemByIndex takes when it writes a cell.
        Game.EnterMutex();
        for(int i = 0; i<ITEMMAXCOUNT;i++)
        {
            if(positionInfos[i] == 0)
            {
                index = i;
                b = true;
                break;
            }
        }
        Game.RealseMutex();
        return b;
    }
    //获取当前剩余的空格子数目
    public int GetEmptySlotNum()
    {
        // Derived from the list length rather than from empty cells; e.g. 30 stones gives 50.
        return ITEMMAXCOUNT- Hero.MyHero.myRoleData.SoulStones.Count;
    }
    //将未处于溢出状态的物品叠加
    public bool AddStackItemByUID(int uID)
    {
        int count = Hero.MyHero.myRoleData.SoulStones.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem v = Hero.MyHero.myRoleData.SoulStones[i];
            if (v.ItemUID == uID)
            {
                // Adds one unit only while below the stack limit; a full entry is skipped and the
                // scan goes on to later entries.
                if (v.baseItem.numberOfStack > v.m_ItemNum)
                {
                    v.m_ItemNum++;
                    return true;

                }
            }
        }

        return false;
    }
    //背包加入元素进行物品叠加,可一次叠加多个物品,溢出部分作为新物品加入
    public bool AddStackItemByItem(InvGameItem additem)
    {
        int count = Hero.MyHero.myRoleData.SoulStones.Count;
        for (int i = 0; i < count; i++)
        {
            InvGameItem itr = Hero.MyHero.myRoleData.SoulStones[i];
            if (itr.ItemUID == additem.ItemUID)
            {
                if (itr.baseItem.numberOfStack > itr.m_ItemNum)
                {
                    // Example: limit 20, held 18, adding 5 gives 23, so the entry is capped at 20
                    // and additem carries 3 into AddItem. There the first matching entry is full,
                    // stacking fails, and the remainder takes the first empty cell with the same
                    // UID.
                    itr.m_ItemNum += additem.m_ItemNum;
                    //处理物品溢出的情况
                    if (itr.baseItem.numberOfStack < itr.m_ItemNum)
                    {
                        additem.m_ItemNum = itr.m_ItemNum - itr.baseItem.numberOfStack;
                        itr.m_ItemNum = itr.baseItem.numberOfStack;
                        return AddItem(additem);
                    }
                    return true;
                }
                // A full matching entry ends the search, so only the first entry with the UID is
                // considered here.
                break;
            }
        }
        return false;
    }
    //背包加入物品,优先叠加,否则放入第一个空格子
    public bool AddItem(InvGameItem item)
    {
        int index=0;
        if (AddStackItemByItem(item))
        {
            return true;
        }
        else
        {
            //添加新的去处
            if (!TryGetTheFirstEmptyIndex(ref index))
            {
                // With no free cell, a UI font-effect event with key "NotEnoughEmptySlot" is
                // raised and the list is left unchanged.
                object[] args = new object[3];
                args[0] = "NotEnoughEmptySlot";
                args[1] = null;
                args[2] = true;
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
                return false;
            }
            else
            {
                return InsertItemByIndex(item, index);
            }
        }
    }


    //根据位置信息插入背包中的物品
    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        return InsertItemByIndex(item, indexOfBag * BAGCAPACITY + index);
    }

    //根据位置信息插入背包中的物品
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        // An occupied cell is refused; otherwise the item is added to the list before its UID is
        // written to the cell.
        if (IsExistedItemByIndex(index))
        {
            return false;
        }
        else
        {
            //背包里要存的才放进去
            Hero.MyHero.myRoleData.SoulStones.Add(item);

            Game.EnterMutex();
            positionInfos[index] = item.ItemUID;
            Game.RealseMutex();

            return true;
        }
    }
    public int CountOpenNeedMoney(int nIndex)
    {
        int openNeedMoney = 0;
        // Only a target index of 80 or more costs anything; it sums BASE_MONEY + ADD_MONEY * (i -
        // 80) over the cells after m_nOpenedSlot up to nIndex - 1. Both constants are 0, so the
        // sum is 0.
        if (nIndex >= ITEMMAXCOUNT)
        {
            //从第一个未解锁的格子到玩家输入格子，计算所需金钱总和
            for (int i = m_nOpenedSlot + 1; i < nIndex; ++i)
            {
                openNeedMoney += BASE_MONEY + ADD_MONEY * (i - FIRSTSLOT);
            }
        }
        // Returns -1 when the cost exceeds the hero's gold.
        return openNeedMoney <= Hero.MyHero.Gold ? openNeedMoney : -1;
    }
    //解锁格子
    public void OpenSlot(int nIndex)
    {
        // Sets the unlocked bound directly; it neither charges gold nor checks nIndex.
        m_nOpenedSlot = nIndex;
    }
    

    public void SellItem(InvGameItem item)
    {
        // Gold is credited before removal. DeleteItemByUID clears both the list entry and the
        // cell, and the message shows the item name inside a "[hex]...[-]" color tag.
        Hero.MyHero.Gold += item.baseItem.itemprice;
        Hero.MyHero.HeroSoulPack.DeleteItemByUID(item.ItemUID);
        string[] paramsName = new string[1];
        paramsName[0] = "[" + InvGameItem.GetItemColorHex(item.ItemQuality) + "]" + Localization.instance.Get(item.baseItem.name) + "[-]";
        UIFontEffectManager.AddFontEffect("SellItemSuccess", paramsName, true, 
            3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
    }
    public void ClearBag()
    {
        // A null or empty list returns early and leaves positionInfos untouched.
        if (Hero.MyHero.myRoleData.SoulStones == null || Hero.MyHero.myRoleData.SoulStones.Count == 0)
        {
            return;
        }
        for (int i = 0; i < ITEMMAXCOUNT; ++i)
        {
            int uid = positionInfos[i];
            positionInfos[i] = 0;
            // Empty cells pass UID 0; list items without a cell are not removed by this loop.
            DestroyItemByUID(uid);
        }
    }
}
