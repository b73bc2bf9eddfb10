/*
 * Loads the RandomActivityConfig CSV table into a static dictionary that maps a copy ID to a min
 * and max level. load passes OnLoaded to CsvHelper.ParseCSV as a callback, so dic is filled only
 * when that callback runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class RandomActivityConfig
{
    public int m_nCopyID;
    public int m_nMinLv;
    public int m_nMaxLv;

    public static Dictionary<int, RandomActivityConfig> dic = new Dictionary<int, RandomActivityConfig>();

    public static void load()
    {
        CsvHelper.ParseCSV("RandomActivityConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The first three rows are skipped, so data starts at index 3.
        for (int i = 3; i < rows.Count; ++i)
        {
            string[] strs = rows[i].ToArray();
            if (strs.Length <= 0)
                continue;

            RandomActivityConfig t = new RandomActivityConfig();

            if (strs.Length > 0 && !string.IsNullOrEmpty(strs[0]))
                int.TryParse(strs[0], out t.m_nCopyID);

            if (strs.Length > 1 && !string.IsNullOrEmpty(strs[1]))
                int.TryParse(strs[1], out t.m_nMinLv);

            if (strs.Length > 2 && !string.IsNullOrEmpty(strs[2]))
                int.TryParse(strs[2], out t.m_nMaxLv);

            // A later row with the same copy ID replaces the earlier one, and an empty or
            // unparsable ID cell gives the key 0.
            dic[t.m_nCopyID] = t;
        }
    }
}
