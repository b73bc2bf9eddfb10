/*
 * Loads the RankChallengeBuff CSV into a static dictionary keyed by buff ID, with text and icon
 * strings for each entry, filled when CsvHelper calls OnLoaded.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class RankChallengeBuff
{
    public int nBuffID;
    public string Desc;
    public string Icon;

    public static Dictionary<int, RankChallengeBuff> dic = new Dictionary<int, RankChallengeBuff>();
    
    public static void load()
    {
        CsvHelper.ParseCSV("RankChallengeBuff", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; ++i)
        {
            string[] strs = rows[i].ToArray();
            if (strs.Length <= 0)
                continue;

            RankChallengeBuff t = new RankChallengeBuff();

            if (strs.Length > 0 && !string.IsNullOrEmpty(strs[0]))
                int.TryParse(strs[0], out t.nBuffID);

            // Text cells are stored as they are, so an empty cell gives an empty string and a
            // missing column leaves null.
            if (strs.Length > 1)
                t.Desc = strs[1];

            if (strs.Length > 2)
                t.Icon = strs[2];

            dic[t.nBuffID] = t;
        }
    }
}
