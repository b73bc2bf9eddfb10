/*
 * Fills dic from the SceneMonsterPreLoadConfig table. load passes OnLoaded to CsvHelper, and
 * OnLoaded clears dic, then turns each row after the first three into one entry.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Monster prefab ids to load ahead of each scene, keyed by scene name.
/// </summary>
[System.Serializable]
public class SceneMonsterPreLoadConfig
{
    public string m_SceneName;
    public int[] m_Ids;

    public static Dictionary<string, SceneMonsterPreLoadConfig> dic = new Dictionary<string, SceneMonsterPreLoadConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("SceneMonsterPreLoadConfig", OnLoaded, true);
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
            var config = new SceneMonsterPreLoadConfig();

            if (str.Length > 0)
            {
                config.m_SceneName = str[0];
            }

            if (str.Length > 1)
            {
                config.m_Ids = CsvHelper.ToIntArray(str[1]);
            }

            // Keyed by the first column as read, so a repeated scene name keeps only its last row.
            dic[config.m_SceneName] = config;
        }
    }
}
