/*
 * Loads the MonsterPrefabConfig sheet into the static map dic, from prefab id to name. dic is
 * cleared first on each load, and rows before index 3 are skipped.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Monster prefab names by prefab id.
/// </summary>
[System.Serializable]
public class MonsterPrefabConfig
{
    public int ID;
    public string m_Name;

    public static Dictionary<int, MonsterPrefabConfig> dic = new Dictionary<int, MonsterPrefabConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("MonsterPrefabConfig", OnLoaded, true);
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
            var config = new MonsterPrefabConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                // Copied even when empty.
                config.m_Name = str[1];
            }

            // A blank or unparsable id maps to 0, and a repeated id keeps only its last row.
            dic[config.ID] = config;
        }
    }
}
