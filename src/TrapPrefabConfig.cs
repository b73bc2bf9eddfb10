/*
 * Loads the trap prefab names into the static dic keyed by ID. load passes OnLoaded to the CSV
 * parser, and OnLoaded clears dic and adds one entry for each row from row 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Trap prefab names by trap type.
/// </summary>
[System.Serializable]
public class TrapPrefabConfig
{
    public int ID;
    public string m_Name;

    public static Dictionary<int, TrapPrefabConfig> dic = new Dictionary<int, TrapPrefabConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("TrapPrefabConfig", OnLoaded, true);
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
            var config = new TrapPrefabConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.m_Name = str[1];
            }

            // When an ID is repeated in the table, only the last row's name is kept. An empty ID
            // cell files the name under 0.
            dic[config.ID] = config;
        }
    }
}
