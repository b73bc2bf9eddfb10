/*
 * Loads the RefreshStone CSV into dic, keyed by ID. Each row gives minLevel, maxLevel, Quality,
 * two item IDs, a money cost and an energy cost. load hands OnLoaded to CsvHelper, and OnLoaded
 * empties dic first, so a reload replaces the whole table rather than merging into it.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Refining cost by item level range and quality.
/// </summary>
[System.Serializable]
public class RefreshStone
{
    public int ID;
    public int minLevel;
    public int maxLevel;
    public int Quality;
    public int ItemId1;
    public int ItemId2;
    public int CostMoney;
    public int CostEnergy;

    public static Dictionary<int, RefreshStone> dic = new Dictionary<int, RefreshStone>();
    public static void load()
    {
        CsvHelper.ParseCSV("RefreshStone", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The first three rows are skipped; data is read from the fourth row on.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            // A row with no cells at all is skipped.
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new RefreshStone();

            // Columns 0 to 7 fill the eight fields in order; a short row leaves the trailing
            // fields 0, and a cell that fails to parse also gives 0, since int.TryParse writes 0
            // on failure.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.minLevel);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.maxLevel);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.Quality);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.ItemId1);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.ItemId2);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.CostMoney);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                int.TryParse(str[7], out config.CostEnergy);
            }

            // Rows sharing an ID keep only the last one; rows without a readable ID all fall under
            // key 0.
            dic[config.ID] = config;
        }
    }
}
