/*
 * Loads the wishing-tree gifts into dic keyed by ID: each row gives a cost type, an item id and
 * count, and its icon and description text.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One wishing-tree gift.
/// </summary>
[System.Serializable]
public class LuckyTree
{
    public int ID;
    public int CostType;
    public int ItemID;
    public int ItemNum;
    public string ItemIcon;
    public string ItemDesc;

    public static Dictionary<int, LuckyTree> dic = new Dictionary<int, LuckyTree>();
    public static void load()
    {
        CsvHelper.ParseCSV("LuckyTree", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // The dictionary is emptied first, so reloading the table leaves no rows from an earlier
        // load.
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new LuckyTree();

            // TryParse sets 0 when a cell is not a number, so a bad ID cell files the row under
            // key 0, just as a blank one does.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.CostType);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.ItemID);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.ItemNum);
            }

            // Icon and description are copied as text, so blank cells become empty strings rather
            // than null.
            if (str.Length > 4)
            {
                config.ItemIcon = str[4];
            }

            if (str.Length > 5)
            {
                config.ItemDesc = str[5];
            }

            dic[config.ID] = config;
        }
    }
}
