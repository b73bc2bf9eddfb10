/*
 * Loads the SkillPrefabConfig table into the static dic, with column 0 as the ID key and column 1
 * stored as given in m_Name; data rows start at the fourth row.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Effect prefab names by effect id.
/// </summary>
[System.Serializable]
public class SkillPrefabConfig
{
    public int ID;
    public string m_Name;

    public static Dictionary<int, SkillPrefabConfig> dic = new Dictionary<int, SkillPrefabConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("SkillPrefabConfig", OnLoaded, true);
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
            var config = new SkillPrefabConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.m_Name = str[1];
            }

            // A repeated ID overwrites the earlier entry, and a blank or unparsable ID becomes key
            // 0.
            dic[config.ID] = config;
        }
    }
}
