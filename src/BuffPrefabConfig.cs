/*
 * Maps each m_Id in the BuffPrefabConfig CSV table to its m_Name through the static dic. OnLoaded
 * rebuilds dic when CsvHelper.ParseCSV hands it the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class BuffPrefabConfig
{
    public int m_Id;
    public string m_Name;
    public static Dictionary<int, BuffPrefabConfig> dic = new Dictionary<int, BuffPrefabConfig>();
    public static void load() {
        CsvHelper.ParseCSV("BuffPrefabConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            BuffPrefabConfig info = new BuffPrefabConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.m_Id);
            }
            if (values.Length > 1){
                info.m_Name = values[1];
            }
            // A repeated m_Id keeps the last name, and an unreadable id stores the row under 0.
            dic[info.m_Id] = info;
        }
    }
}
