/*
 * Loads the ActiveConfig CSV table into the static dic, with one ActiveConfig per data row keyed
 * by ID. load passes OnLoaded to CsvHelper.ParseCSV as the callback, and OnLoaded rebuilds dic
 * from the rows it receives. Lookups through dic therefore see data only after that callback has
 * run. Each column is read by its position, so the order of the field reads below must match the
 * column order of the table.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class ActiveConfig
{
    public int ID;
    public int ActiveLabel;
    public int Type;
    public int PreActive;
    public string Name;
    public int BeginTime;
    public int EndTime;
    public string ActiveDesc;
    public int[] AwardType;
    public int Time1;
    public int[] ActiveAward1;
    public int Time2;
    public int[] ActiveAward2;
    public int Time3;
    public int[] ActiveAward3;
    /// <summary>
    /// One table is shared by every caller. OnLoaded clears it before refilling it, so a reload
    /// replaces the whole table rather than merging into it.
    /// </summary>
    public static Dictionary<int, ActiveConfig> dic = new Dictionary<int, ActiveConfig>();
    public static void load() {
        CsvHelper.ParseCSV("ActiveConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped and never parsed, so a table with three rows or fewer leaves dic
        // empty.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            ActiveConfig info = new ActiveConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                // int.TryParse writes 0 when the text is not a number, so "abc" in this column
                // leaves ID at 0, the same result as an empty cell.
                int.TryParse(values[0], out info.ID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.ActiveLabel);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.Type);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.PreActive);
            }
            if (values.Length > 4){
                info.Name = values[4];
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.BeginTime);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                int.TryParse(values[6], out info.EndTime);
            }
            if (values.Length > 7){
                info.ActiveDesc = values[7];
            }
            if (values.Length > 8){
                info.AwardType = CsvHelper.ToIntArray(values[8]);
            }
            if (values.Length > 9 && !string.IsNullOrEmpty(values[9])){
                int.TryParse(values[9], out info.Time1);
            }
            if (values.Length > 10){
                info.ActiveAward1 = CsvHelper.ToIntArray(values[10]);
            }
            if (values.Length > 11 && !string.IsNullOrEmpty(values[11])){
                int.TryParse(values[11], out info.Time2);
            }
            if (values.Length > 12){
                info.ActiveAward2 = CsvHelper.ToIntArray(values[12]);
            }
            if (values.Length > 13 && !string.IsNullOrEmpty(values[13])){
                int.TryParse(values[13], out info.Time3);
            }
            if (values.Length > 14){
                info.ActiveAward3 = CsvHelper.ToIntArray(values[14]);
            }
            // This uses indexer assignment, not Add, so a later row with the same ID replaces the
            // earlier one. Rows without a readable ID all land on key 0.
            dic[info.ID] = info;
        }
    }
}
