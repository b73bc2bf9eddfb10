/*
 * Loads drop rules and equipment property rows from CSV into static tables, and spawns dropped
 * items in the world. Init parses the "droprule" table into DropData keyed by id and the
 * "EquipProperty" table into per-row column dictionaries; a row whose id is unparsable or already
 * present is skipped, so the first row for an id wins. DropItem looks up the item, plays a sound
 * chosen from its type, and queues an asset load through ResourceManager, passing a DropInfor that
 * OnDropItemLoaded later copies onto the spawned object's DropItemInfo. The cleanout methods turn
 * an item id into a new InvGameItem for a list or for the hero's backpack.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropData
{
    public int m_Id;
    public string m_Desc;
    public int m_MinLvl;
    public int m_MaxLvl;
    public int m_EqRand1;
    public int m_EqRand2;
    public int m_EqRand3;
    public int m_EqRand4;
    public int m_MadicRand;
    public int m_GoldRand;
    public float m_GoldRate;
    public string m_ex1ItemId;
    public int m_ex1Rand;
    public string m_ex2ItemId;
    public int m_ex2Rand;
}
public class DropRuleManager {

    public DropRuleManager() { }
    static Dictionary<int, DropData> m_Drops = new Dictionary<int, DropData>();
    static Dictionary<int, Dictionary<int, int>> m_EquipProperty = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Carries the spawn position and item fields from DropItem to OnDropItemLoaded as the request
    /// argument, because the prefab only arrives through the load callback.
    /// </summary>
    public class DropInfor{
        public string szName;
        public Vector3 pos;
        public bool hasGen;
        public int m_ItemId;
        public int m_Level;
        public int m_Quality;
        public int m_DropId;
    }

    /// <summary>
    /// nDataCount is the column cursor, so columns must come in the order of DropData's fields; a
    /// failed parse at any numeric column logs and drops the whole row without adding it.
    /// </summary>
    public void Init()
    {
        DropData temp;
        List<CSVHelper.CsvRow> data = CSVHelper.CsvHelper.ParseCSV("droprule");
        int id;
        int nTemp;
        int nDataCount;
        foreach (CSVHelper.CsvRow row in data)
        {
            nDataCount = 0;
            var values = row.ToArray();
            if (values.Length == 0)
                continue;

            if (!int.TryParse(values[nDataCount], out id))
            {
                continue;
            }
            if (m_Drops.ContainsKey(id))    //duplicate
                continue;
            temp = new DropData();
            temp.m_Id = id;
            nDataCount++;
            temp.m_Desc = values[nDataCount];
            nDataCount++;

            if (!int.TryParse(values[nDataCount], out temp.m_MinLvl))
            {
                UTools.__LogInfo("skills config error values[2]" + values[nDataCount]);
                continue;
            }
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_MaxLvl))
            {
                UTools.__LogInfo("skills config error values[3]" + values[nDataCount]);
                continue;
            }
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_EqRand1))
            {
                UTools.__LogInfo("skills config error values[4]" + values[nDataCount]);
                continue;
            }
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_EqRand2))
            {
                UTools.__LogInfo("skills config error values[5]" + values[nDataCount]);
                continue;
            }
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_EqRand3))
            {
                UTools.__LogInfo("skills config error values[6]" + values[nDataCount]);
                continue;
            }
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_EqRand4))
            {
                UTools.__LogInfo("skills config error values[7]" + values[nDataCount]);
                continue;
            }
            nDataCount++;

            if (!int.TryParse(values[nDataCount], out temp.m_MadicRand))
            {
                UTools.__LogInfo("skills config error values[8]" + values[nDataCount]);
                continue;
            }
            nDataCount++;

            if (!int.TryParse(values[nDataCount], out temp.m_GoldRand))
            {
                UTools.__LogInfo("skills config error values[9]" + values[nDataCount]);
                continue;
            }
            nDataCount++;

            if (!int.TryParse(values[nDataCount], out nTemp))
            {
                UTools.__LogInfo("skills config error values[10]" + values[nDataCount]);
                continue;
            }
            // The column holds a percentage as an integer: 150 becomes 1.5f and 25 becomes 0.25f.
            temp.m_GoldRate = nTemp * 1.0f / 100;
            nDataCount++;

            // The extra item ids are kept as raw strings and are not parsed.
            temp.m_ex1ItemId = values[nDataCount];
            nDataCount++;

            if (!int.TryParse(values[nDataCount], out temp.m_ex1Rand))
            {
                UTools.__LogInfo("skills config error values[12]" + values[nDataCount]);
                continue;
            }
            nDataCount++;

            temp.m_ex2ItemId = values[nDataCount];
            nDataCount++;
            if (!int.TryParse(values[nDataCount], out temp.m_ex2Rand))
            {
                UTools.__LogInfo("skills config error values[14]" + values[nDataCount]);
                continue;
            }
            nDataCount++;

            m_Drops.Add(id, temp);
        }

        data = CSVHelper.CsvHelper.ParseCSV("EquipProperty");

        foreach (CSVHelper.CsvRow row in data)
        {
            var values = row.ToArray();
            if (values.Length == 0)
                continue;

            if (!int.TryParse(values[0], out id))
            {
                continue;
            }
            if (m_EquipProperty.ContainsKey(id))    //duplicate
                continue;

            // Keys are column indexes 0 to 8, column 0 being the id itself; a column that fails to
            // parse is logged and left out of the dictionary, while the row is still added.
            Dictionary<int, int> tempDic = new Dictionary<int, int>();

            nDataCount = 0;
            for (; nDataCount < 9; nDataCount++)
            {
                int propValue = 0;
                if (int.TryParse(values[nDataCount], out propValue))
                {
                    tempDic.Add(nDataCount, propValue);
                }
                else
                    UTools.__LogInfo("equip property config error values[12]" + values[nDataCount]);

            }
            m_EquipProperty.Add(id, tempDic);
        }
    }

    /// <summary>
    /// Returns the DropData loaded for id, or null when there is none.
    /// </summary>
    public DropData GetSkillByID(int id )
    {
        if (m_Drops.ContainsKey(id))
        {
            return m_Drops[id];
        }
        else
            return null;
    }

    /// <summary>
    /// Load callback whose arg is the DropInfor given to AddRequest. The asset is instantiated
    /// through the object pool at the stored position with no rotation, and a DropItemInfo is added
    /// when the prefab lacks one before the fields are copied.
    /// </summary>
    static void OnDropItemLoaded(Object asset, object arg)
    {
        DropInfor infor = (DropInfor)arg;

        GameObject prefab = ObjectPool.poolHandle.CreateObject((GameObject)asset, infor.pos, Quaternion.identity);

        DropItemInfo dp = prefab.GetComponent<DropItemInfo>();
        if (!dp)
            dp = prefab.AddComponent<DropItemInfo>();

        dp.HasGen = infor.hasGen;

        dp.m_ItemID = infor.m_ItemId;
        dp.m_Level = infor.m_Level;
        dp.m_Quality = infor.m_Quality;
        dp.m_DropId = infor.m_DropId;
    }

    /// <summary>
    /// The sound plays before the prefab config check, so an item with no DropItemConfig entry
    /// still plays its sound and then only logs an error. This overload fixes hasGen to false and
    /// level and quality to 0, and takes the item id from the ItemBase.
    /// </summary>
    public static void DropItem(int ID, Vector3 pos, int DropId = 0)
    {
        ItemBase ibase = GameConfig.Instance.ItemDatabase.FindItemByID(ID);
        if (ibase == null)
        {
            UTools.__LogInfo("ibase == null");
            return;
        }

        // Sound 225 plays for items whose type maps to the EQUIP column, and 223 for any other
        // type.
        switch ((GiftFrame.ENUM_BACKPACK_COLUMN)(int)ibase.type)
        {
            case GiftFrame.ENUM_BACKPACK_COLUMN.EQUIP:

                {
                    Hero.PlaySound(225);
                }
                break;
            default:
                {
                    Hero.PlaySound(223);
                }
                break;
        }

        DropRuleManager.DropInfor infor = new DropRuleManager.DropInfor();
        if (DropItemConfig.dic.ContainsKey((int)ibase.dropPrefab))
        {
            infor.szName = DropItemConfig.dic[(int)ibase.dropPrefab].m_Name;
            infor.pos = pos;
            infor.hasGen = false;
            infor.m_ItemId = (int)ibase.uid;
            infor.m_Level = 0;
            infor.m_Quality = 0;
            infor.m_DropId = DropId;
            ResourceManager.MyResMgr.AddRequest(infor.szName, "DropItem", OnDropItemLoaded, infor);
        }
        else
            UTools.__LogError("itemid= " + ID + "dropPrefab_id:" + ibase.dropPrefab);
    }

    /// <summary>
    /// Same flow as the other overload, but the DropInfor fields come from the arguments, so itemId
    /// may differ from ID; ID only selects the ItemBase, which picks the sound and the prefab.
    /// </summary>
    public static void DropItem(int ID, Vector3 pos, bool hasGen, int itemId, int level, int quality, int DropId = 0)
    {
        ItemBase ibase = GameConfig.Instance.ItemDatabase.FindItemByID(ID);

        if (ibase == null)
        {
            UTools.__LogInfo("ibase == null");
            return;
        }

        // Compares the itemId argument, not the item's type, with the MONEY column value; a match
        // plays 222 and skips the type-based choice.
        if (itemId == (int)GiftFrame.ENUM_BACKPACK_COLUMN.MONEY)
        {
            Hero.PlaySound(222);
        }
        else
        {
            switch ((GiftFrame.ENUM_BACKPACK_COLUMN)(int)ibase.type)
            {
                case GiftFrame.ENUM_BACKPACK_COLUMN.EQUIP:

                    {
                        Hero.PlaySound(225);
                    }
                    break;
                default:
                    {
                        Hero.PlaySound(223);
                    }
                    break;
            }
        }

        DropRuleManager.DropInfor infor = new DropRuleManager.DropInfor();
        if (DropItemConfig.dic.ContainsKey((int)ibase.dropPrefab))
        {
            infor.szName = DropItemConfig.dic[(int)ibase.dropPrefab].m_Name;
            infor.pos = pos;
            infor.hasGen = hasGen;
            infor.m_ItemId = itemId;
            infor.m_Level = level;
            infor.m_Quality = quality;
            infor.m_DropId = DropId;
            ResourceManager.MyResMgr.AddRequest(infor.szName, "DropItem", OnDropItemLoaded, infor);
        }
        else
            UTools.__LogError("itemid= " + ID + "dropPrefab_id:" + ibase.dropPrefab);
    }

    public static void ThrowItem(InvGameItem item, Transform trans, int nPlayerOwnerID = 0)
    {

    }

    public static void GeneratMag(DropItemInfo dii)
    {
        if (dii.m_Quality == 1 || dii.m_Quality == 2)
        {
            int num = 0;
            if (dii.m_Quality == 1)
                num = Random.Range(1, 4);
            else
                num = Random.Range(4, 7);

            for (int n = 0; n < num; n++)
            {
            }
        }
    }

    /// <summary>
    /// Collects every EquipProperty row whose column 7 equals nEquipSlot and whose columns 5 and 6
    /// bound nEquipLevel inclusively; a row with 10 and 20 matches levels 10 through 20. Returns an
    /// empty list when nothing matches.
    /// </summary>
    static List<Dictionary<int, int>> GeneratEquipProperty(int nEquipSlot, int nEquipLevel)
    {
        List<Dictionary<int, int>> temp = new List<Dictionary<int, int>>();
        foreach(int key in m_EquipProperty.Keys)
        {
            Dictionary<int, int> item = m_EquipProperty[key];
            if(item != null)
            {
                if(item[7] == nEquipSlot && nEquipLevel >= item[5] && nEquipLevel <= item[6])
                {
                    temp.Add(item);
                }
            }
        }

        return temp;
    }

    /// <summary>
    /// Appends one new item built from the ItemBase uid to items; an unknown ID logs and leaves the
    /// list unchanged.
    /// </summary>
    public static void ItemInCleanout(int ID, ref List<InvGameItem> items)
    {
        ItemBase ibase = GameConfig.Instance.ItemDatabase.FindItemByID(ID);

        if (ibase == null)
        {
            UTools.__LogInfo("ibase == null");
            return;
        }

        InvGameItem item = InvGameItem.createNewItem((int)ibase.uid);
        items.Add(item);
    }

    /// <summary>
    /// Creates the item from ID and puts it in the hero's backpack, falling back to
    /// TempBackpackItems when AddItem returns false.
    /// </summary>
    public static void MoneyInCleanout(int ID)
    {
        ItemBase ibase = GameConfig.Instance.ItemDatabase.FindItemByID(ID);

        if (ibase == null)
        {
            UTools.__LogInfo("ibase == null");
            return;
        }

        InvGameItem item = InvGameItem.createNewItem((int)ibase.uid);

        if (!Hero.MyHero.HeroBackpack.AddItem(item))
            Hero.MyHero.myRoleData.TempBackpackItems.Add(item);
    }
}
