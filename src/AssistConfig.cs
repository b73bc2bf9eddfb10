/*
 * Loads the AssistConfig CSV table into the static dic keyed by ID. load passes OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded rebuilds dic from row 3 onward, reading eight columns by position
 * into the fields above.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class AssistConfig
{
    public int ID;
    public string Name;
    public int LimitLevel;
    public int UIID;
    public int StatisticsID;
    public int NeedNum;
    public int ActivePoint;
    public int LimitType;

    public enum TaskType
    {
        TaskType_Daily
    }
    public static Dictionary<int, AssistConfig> dic = new Dictionary<int, AssistConfig>();
    public static void load() {
        CsvHelper.ParseCSV("AssistConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            AssistConfig info = new AssistConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                // Empty cells are not parsed, and non-numeric cells make TryParse write 0, so ID
                // defaults to 0 in both cases.
                int.TryParse(values[0], out info.ID);
            }
            if (values.Length > 1){
                info.Name = values[1];
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.LimitLevel);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.UIID);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.StatisticsID);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.NeedNum);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                int.TryParse(values[6], out info.ActivePoint);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                // LimitType comes from column 7, so a row of seven cells or fewer leaves it at 0.
                int.TryParse(values[7], out info.LimitType);
            }
            // When IDs repeat, the last row read replaces the earlier ones.
            dic[info.ID] = info;
        }
    }
}
