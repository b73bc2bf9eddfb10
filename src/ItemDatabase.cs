using System.Collections.Generic;

/// <summary>
/// Every item of the item table as an ItemBase, in table order, rebuilt each time itemconfig
/// loads.
/// </summary>
public class ItemDatabase
{
    public List<ItemBase> AllItems = new List<ItemBase>();
    Dictionary<int, ItemBase> m_Items = new Dictionary<int, ItemBase>();

    public void Init()
    {
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoaded;
    }

    void OnCSVLoaded(string name)
    {
        if (name != "itemconfig")
        {
            return;
        }
        AllItems.Clear();
        m_Items.Clear();
        foreach (itemconfig cfg in itemconfig.dic.Values)
        {
            ItemBase item = new ItemBase(cfg);
            AllItems.Add(item);
            m_Items[item.uid] = item;
        }
    }

    /// <summary>
    /// Null for an id the table does not hold.
    /// </summary>
    public ItemBase FindItemByID(int nID)
    {
        ItemBase item;
        m_Items.TryGetValue(nID, out item);
        return item;
    }

    /// <summary>
    /// The dropped-gold item (ItemType_DropGold) that stands for an amount: the one of the highest
    /// itemprice not above the amount. Null when none fits.
    /// </summary>
    public ItemBase GetMoneyItem(int nMoney)
    {
        ItemBase money = null;
        foreach (ItemBase item in AllItems)
        {
            if (item.type == (int)ItemType.ItemType_DropGold && item.itemprice <= nMoney
                && (money == null || item.itemprice > money.itemprice))
            {
                money = item;
            }
        }
        return money;
    }
}
