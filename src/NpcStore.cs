/*
 * Fills the static dic from the NpcStore table, one entry per goods row keyed by its own id, not
 * by NPCID: load passes the table to CsvHelper, and OnLoaded clears dic and refills it, so finding
 * one NPC's goods means scanning the values for a matching NPCID.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One goods row of an NPC store: item, price and page.
/// </summary>
[System.Serializable]
public class NpcStore
{
    public int id;
    public int NPCID;
    public int StoreType;
    public int PageId;
    public string PageName;
    public int ItemId;
    public int CostType;
    public int[] CostNum;
    public int MaxBuyNum;

    public static Dictionary<int, NpcStore> dic = new Dictionary<int, NpcStore>();
    public static void load()
    {
        CsvHelper.ParseCSV("NpcStore", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped; data begins at index 3.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new NpcStore();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.id);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.NPCID);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.StoreType);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.PageId);
            }

            if (str.Length > 4)
            {
                config.PageName = str[4];
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.ItemId);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.CostType);
            }

            if (str.Length > 7)
            {
                // CostNum is the whole array CsvHelper.ToIntArray makes from column 7; a row too
                // short for that column leaves it null rather than an empty array.
                config.CostNum = CsvHelper.ToIntArray(str[7]);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                int.TryParse(str[8], out config.MaxBuyNum);
            }

            // A blank or unparsable numeric cell leaves 0, and a repeated id replaces the earlier
            // row.
            dic[config.id] = config;
        }
    }
}
