/*
 * Loads the SMTowerConfig table into dic, keyed by floor id. load hands the parse to CsvHelper,
 * which calls OnLoaded with the rows. OnLoaded clears dic first and then builds one entry per row,
 * so a reload replaces the table rather than merging into it.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One floor of the tower: name, rewards and door positions per wave.
/// </summary>
[System.Serializable]
public class SMTowerConfig
{
    public int nID;
    public string Name;
    public string[] GiftIcon;
    public string[] GiftDesc;
    public string[] PerfectGiftIcon;
    public string[] PerfectGiftDesc;
    public int[] TransPos;

    public static Dictionary<int, SMTowerConfig> dic = new Dictionary<int, SMTowerConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("SMTowerConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped. Columns fill the fields in order, and a short row leaves its
        // remaining fields null or 0.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SMTowerConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // An empty or unreadable id stays 0, so such rows all share key 0; a repeated id
                // keeps only its last row.
                int.TryParse(str[0], out config.nID);
            }

            if (str.Length > 1)
            {
                config.Name = str[1];
            }

            if (str.Length > 2)
            {
                config.GiftIcon = CsvHelper.ToStringArray(str[2]);
            }

            if (str.Length > 3)
            {
                config.GiftDesc = CsvHelper.ToStringArray(str[3]);
            }

            if (str.Length > 4)
            {
                config.PerfectGiftIcon = CsvHelper.ToStringArray(str[4]);
            }

            if (str.Length > 5)
            {
                config.PerfectGiftDesc = CsvHelper.ToStringArray(str[5]);
            }

            if (str.Length > 6)
            {
                config.TransPos = CsvHelper.ToIntArray(str[6]);
            }

            dic[config.nID] = config;
        }
    }
}
