/*
 * Fills dic from the ScreenTipConfig table by way of CsvHelper. OnLoaded clears dic and makes one
 * entry of two int columns from each row after the first three.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Tip shown when a skill is used, keyed by skill id.
/// </summary>
[System.Serializable]
public class ScreenTipConfig
{
    public int ID;
    public int TipID;

    public static Dictionary<int, ScreenTipConfig> dic = new Dictionary<int, ScreenTipConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("ScreenTipConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new ScreenTipConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // An empty or unparsable cell leaves its field 0. Rows whose id is 0 or repeated
                // overwrite one another, and the last one is kept.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.TipID);
            }

            dic[config.ID] = config;
        }
    }
}
