/*
 * Loads the "PayGiftConfig" CSV table into a static dictionary keyed by ID. load passes OnLoaded
 * to CsvHelper.ParseCSV, and OnLoaded clears dic and adds one entry per row with four integer
 * columns.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using CSVHelper;


[System.Serializable]
public class PayGiftConfig
{
    public int ID;
    //number            
    public int NeedGem;
    //number            
    public int Job;
    //number            
    public int Gift;




    public static Dictionary<int, PayGiftConfig> dic = new Dictionary<int, PayGiftConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("PayGiftConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The first three rows are skipped, and blank or unparsable cells leave a field at 0.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] cell = rows[i].ToArray();
            if (cell.Length <= 0) continue;

            PayGiftConfig tmpData = new PayGiftConfig();
            if (cell.Length > 0 && !string.IsNullOrEmpty(cell[0]))
                int.TryParse(cell[0], out tmpData.ID);
            if (cell.Length > 1 && !string.IsNullOrEmpty(cell[1]))
                int.TryParse(cell[1], out tmpData.NeedGem);
            if (cell.Length > 2 && !string.IsNullOrEmpty(cell[2]))
                int.TryParse(cell[2], out tmpData.Job);
            if (cell.Length > 3 && !string.IsNullOrEmpty(cell[3]))
                int.TryParse(cell[3], out tmpData.Gift);

            // A repeated ID replaces the earlier entry, and a row without a numeric ID goes under
            // key 0.
            dic[tmpData.ID] = tmpData;
        }
    }

}
