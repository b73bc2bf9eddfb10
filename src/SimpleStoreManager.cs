/*
 * Builds shop data for one store id from the NpcStore table: items grouped by page, page names,
 * and the player's balance for a cost type. Every lookup scans all entries of NpcStore.dic, and
 * GemStore (10001) is the default store id.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class StorePage
{
    public int ID = -1;
    public string Name = string.Empty;
}

/// <summary>
/// 商城管理
/// </summary>

public class SimpleStoreManager
{
    public const int GemStore = 10001;
    static SimpleStoreManager mInstance;
    public static SimpleStoreManager MySimpleStoreManager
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
            mInstance = new SimpleStoreManager();
        }
    }
    public SimpleStoreManager()
    {
    }
    /// <summary>
    /// Keeps entries whose NPCID equals StoreID and groups them by PageId in table order; entries
    /// on pages 1, 1 and 2 give {1: [a, b], 2: [c]}. Only the first CostNum element becomes the
    /// price, and an unmatched id gives an empty dictionary.
    /// </summary>
    public Dictionary<int, List<SellItem>> LoadSellItem(int StoreID = GemStore)
    {
        Dictionary<int, List<SellItem>> sellItem = new Dictionary<int, List<SellItem>>();

        foreach (int key in NpcStore.dic.Keys)
        {
            if (NpcStore.dic[key].NPCID == StoreID)
            {
                NpcStore npc = NpcStore.dic[key];
                SellItem item = new SellItem();
                item.CostType = npc.CostType;
                item.ItemCost = npc.CostNum[0];
                item.ItemID = npc.ItemId;


                if (sellItem.ContainsKey(npc.PageId))
                {
                    // Covers a key that exists with a null list; the else branch creates lists for
                    // new pages.
                    if (sellItem[npc.PageId] == null)
                    {
                        sellItem[npc.PageId] = new List<SellItem>();
                    }
                    sellItem[npc.PageId].Add(item);
                }
                else
                {
                    sellItem.Add(npc.PageId, new List<SellItem>());
                    sellItem[npc.PageId].Add(item);
                }
            }
        }
        return sellItem;
    }

    /// <summary>
    /// Returns the PageName of the first matching entry in dictionary order, or string.Empty when
    /// none matches.
    /// </summary>
    public string GetPageNamekey(int ID, int StoreID = GemStore)
    {
        string name = string.Empty;
        foreach (int key in NpcStore.dic.Keys)
        {
            if (NpcStore.dic[key].NPCID == StoreID && NpcStore.dic[key].PageId == ID)
            {
                name = NpcStore.dic[key].PageName;
                break;
            }
        }
        return name;
    }
    /// <summary>
    /// Maps each handled cost type code to one balance on the hero, the guild manager or the
    /// selected activity. Unhandled codes, including 6 to 14, return 0.
    /// </summary>
    public int GetMoneyByType(int costtype)
    {
        if (costtype == 1)
        {
            return Hero.MyHero.Gold;
        }
        else if (costtype == 2)
        {
            return Hero.MyHero.Gem;
        }
        else if (costtype == 3)
        {
            return Hero.MyHero.myRoleData.Energy;
        }
        else if (costtype == 4)
        {
            return  Hero.MyHero.myRoleData.CourageMedal;
        }
        else if (costtype == 5)
        {
            return Hero.MyHero.myRoleData.InheritCrystal;
        }
        else if (costtype == 16)
        {
            return Hero.MyHero.myRoleData.ArenaPoint;
        }
        else if (costtype == 15)
        {
            return GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
        }
        else if (costtype == 17)
        {
            return Hero.MyHero.RoleLoginData.GuildcCrrency;
        }
        else if (costtype == 18)
        {
            // Code 18 reads the first temp value of the currently selected activity.
            return ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0];
        }
        return 0;

    }

}
