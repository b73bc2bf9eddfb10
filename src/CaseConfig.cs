/*
 * Loads the CaseConfig CSV table into the static dic, one entry per row, each with four integer
 * columns.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class CaseConfig
{
    public int ID;
    public int CaseID;
    public int TotalChance;
    public int ItemID;
    /// <summary>
    /// The table is keyed by ID, not CaseID, so rows that share a CaseID each keep their own entry
    /// as long as their IDs differ.
    /// </summary>
    public static Dictionary<int, CaseConfig> dic = new Dictionary<int, CaseConfig>();
    public static void load() {
        CsvHelper.ParseCSV("CaseConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            CaseConfig info = new CaseConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.ID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.CaseID);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.TotalChance);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.ItemID);
            }
            // When two rows have the same ID, only the later one is kept.
            dic[info.ID] = info;
        }
    }
}
