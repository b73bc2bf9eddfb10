/*
 * Loads the RankChallengeWard CSV into dic, keyed by ID, with one entry per rank range and its
 * gift ID. load hands OnLoaded to CsvHelper, and OnLoaded empties dic first, so each load rebuilds
 * the table.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Arena rank reward: the gift for a range of ranks.
/// </summary>
[System.Serializable]
public class RankChallengeWard
{
    public int ID;
    public int nMinRank;
    public int nMaxRank;
    public int nGiftID;

    public static Dictionary<int, RankChallengeWard> dic = new Dictionary<int, RankChallengeWard>();
    public static void load()
    {
        CsvHelper.ParseCSV("RankChallengeWard", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The first three rows are skipped; data is read from the fourth row on.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new RankChallengeWard();

            // Each column is read only when present and non-empty; a missing cell, or one that
            // int.TryParse cannot parse, leaves the field 0.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.nMinRank);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.nMaxRank);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.nGiftID);
            }

            // A repeated ID overwrites the earlier row; rows with no readable ID end up under key
            // 0.
            dic[config.ID] = config;
        }
    }
}
