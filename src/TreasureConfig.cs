/*
 * Loads the treasure table into the static dic keyed by ID. load passes OnLoaded to the CSV
 * parser, which clears dic and builds one entry for each row from row 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One treasure chest: the chest item, its name, icon and the piece items it combines from.
/// </summary>
[System.Serializable]
public class TreasureConfig
{
    public int ID;
    public int CaseID;
    public string CaseName;
    public string IconName;
    public int[] NeedItemID;

    public static Dictionary<int, TreasureConfig> dic = new Dictionary<int, TreasureConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("TreasureConfig", OnLoaded, true);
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
            var config = new TreasureConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                // CaseID is a separate column from ID. An empty or bad cell leaves it at 0.
                int.TryParse(str[1], out config.CaseID);
            }

            if (str.Length > 2)
            {
                config.CaseName = str[2];
            }

            if (str.Length > 3)
            {
                config.IconName = str[3];
            }

            if (str.Length > 4)
            {
                // The list cell is handed to CsvHelper.ToIntArray even when it is empty. A row
                // with only four cells leaves NeedItemID null, so readers must check for null.
                config.NeedItemID = CsvHelper.ToIntArray(str[4]);
            }

            dic[config.ID] = config;
        }
    }
}
