/*
 * Loads the mine table into dic keyed by ID; each entry carries only that id.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Mine table. Nothing reads its rows yet; only the id column is taken.
/// </summary>
[System.Serializable]
public class MineConfig
{
    public int ID;

    public static Dictionary<int, MineConfig> dic = new Dictionary<int, MineConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("MineConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The loop starts at row index 3 and skips rows with no cells; any other row is added,
        // even with a blank ID, which becomes key 0.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new MineConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            dic[config.ID] = config;
        }
    }
}
