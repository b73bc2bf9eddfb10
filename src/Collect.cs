/*
 * Loads the Collect CSV table into the static dic keyed by ID. load hands OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded clears dic, skips rows 0 to 2 and reads eleven columns by position
 * into six ints, two int lists and three text fields.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class Collect
{
    public int ID;
    public int Type;
    public int CostType;
    public int Usetype;
    public int Gem;
    public int[] ItemID;
    public int[] ItemNum;
    public int GiftID;
    public string GiftIcon;
    public string GiftDesc;
    public string ItemDes;
    public static Dictionary<int, Collect> dic = new Dictionary<int, Collect>();
    public static void load() {
        CsvHelper.ParseCSV("Collect", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Starting at index 3 skips the first three rows.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            Collect info = new Collect();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.ID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.Type);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.CostType);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.Usetype);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.Gem);
            }
            if (values.Length > 5){
                // ItemID and ItemNum are parsed independently from columns 5 and 6, and nothing
                // here checks that the two lists have the same length.
                info.ItemID = CsvHelper.ToIntArray(values[5]);
            }
            if (values.Length > 6){
                info.ItemNum = CsvHelper.ToIntArray(values[6]);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                int.TryParse(values[7], out info.GiftID);
            }
            if (values.Length > 8){
                // The three text columns, 8 to 10, are copied without an empty check.
                info.GiftIcon = values[8];
            }
            if (values.Length > 9){
                info.GiftDesc = values[9];
            }
            if (values.Length > 10){
                info.ItemDes = values[10];
            }
            // A repeated ID keeps the last row, and an empty or unreadable ID stores the row under
            // 0.
            dic[info.ID] = info;
        }
    }
}
