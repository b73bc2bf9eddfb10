using System.Collections.Generic;
using Lite.Guild;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The guild store, created lazily through Instance: the items the store offers today with their
/// contribution price and whether the hero bought them (both by item id), paged for
/// GuildStoreFrame, and the refresh countdown. The store reply (GuildEventEnum.GetGuildShopItem or
/// GetGuildShopRefresh) reaches SetStoreItems through GuildManager; a purchase goes out as the guild
/// operation BuyShop.
/// </summary>
public class GuildStoreManage
{
    private static GuildStoreManage mInstance;
    public static GuildStoreManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GuildStoreManage();
            }
            return mInstance;
        }
    }

    const int PageItemNum = 8;

    List<int> m_ItemIDs = new List<int>();
    Dictionary<int, int> m_ItemCost = new Dictionary<int, int>();
    public Dictionary<int, int> itemisbuy = new Dictionary<int, int>();     //0 可买, 1 已买
    public List<InvGameItem> m_CurrentPageItems = new List<InvGameItem>();
    public int m_CurrentPage;
    public int nItemPage;
    public int RefreshCount;
    public int RefrehsHour = -1;                                            //距下次刷新的秒数
    public int BuyGuildStoreItemID = -1;                                    //购买中的物品

    public int m_nPageNum
    {
        get { return (m_ItemIDs.Count + PageItemNum - 1) / PageItemNum; }
    }

    public void SetPage(int nPage)
    {
        nItemPage = nPage;
        m_CurrentPageItems.Clear();
        for (int i = nPage * PageItemNum; i < m_ItemIDs.Count && i < (nPage + 1) * PageItemNum; i++)
        {
            InvGameItem item = InvGameItem.createNewItem(m_ItemIDs[i], 1);
            if (item != null)
            {
                m_CurrentPageItems.Add(item);
            }
        }
    }

    public int ItemCost(int itemID)
    {
        int cost;
        return m_ItemCost.TryGetValue(itemID, out cost) ? cost : 0;
    }

    /// <summary>
    /// Refused when bought already or when the hero's contribution is short of the price.
    /// </summary>
    public void BuyItem(int itemID)
    {
        int bought;
        if (itemisbuy.TryGetValue(itemID, out bought) && bought == 1)
        {
            return;
        }
        if (GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId) < ItemCost(itemID))
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGuildContribution", null, true);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            BuyGuildStoreItemID = itemID;
            Dictionary<byte, object> value = new Dictionary<byte, object>();
            value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.BuyShop);
            value.Add((byte)GuildParameters.ItemID, itemID);
            Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    /// <summary>
    /// The store reply: items under guildShopItemList, each a table of ItemID, contribution (its
    /// price) and isSign (1 when bought); the countdown under ShopRefreshTime, the day's refreshes
    /// under guildRefreshCount.
    /// </summary>
    public void SetStoreItems(Dictionary<byte, object> reply)
    {
        m_ItemIDs.Clear();
        m_ItemCost.Clear();
        itemisbuy.Clear();
        object list;
        if (reply.TryGetValue((byte)GuildParameters.guildShopItemList, out list) && list is Hashtable)
        {
            foreach (object entry in ((Hashtable)list).Values)
            {
                Hashtable t = entry as Hashtable;
                if (t == null)
                {
                    continue;
                }
                int id = System.Convert.ToInt32(t[(byte)GuildParameters.ItemID] ?? 0);
                m_ItemIDs.Add(id);
                m_ItemCost[id] = System.Convert.ToInt32(t[(byte)GuildParameters.contribution] ?? 0);
                itemisbuy[id] = System.Convert.ToInt32(t[(byte)GuildParameters.isSign] ?? 0);
            }
        }
        object value;
        if (reply.TryGetValue((byte)GuildParameters.ShopRefreshTime, out value) && value != null)
        {
            RefrehsHour = System.Convert.ToInt32(value);
        }
        if (reply.TryGetValue((byte)GuildParameters.guildRefreshCount, out value) && value != null)
        {
            RefreshCount = System.Convert.ToInt32(value);
        }
    }

    /// <summary>
    /// The purchase went through: the item is marked bought.
    /// </summary>
    public void OnBought()
    {
        if (BuyGuildStoreItemID != -1)
        {
            itemisbuy[BuyGuildStoreItemID] = 1;
            BuyGuildStoreItemID = -1;
        }
    }
}
