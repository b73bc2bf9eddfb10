/*
 * Loads the fuwen table into the static dic keyed by nSubId, reading four columns from each row
 * after the first three. Rows with fewer than four cells are dropped rather than partly filled.
 * dic is not cleared first, so on a second call entries from the first call stay unless a row with
 * the same nSubId replaces them.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class fuwen
{
    public int nSubId = 0;
    public string sName = string.Empty;
    public string sIcon = string.Empty;
    public int nOpenLevel = 0;
    public static Dictionary<int, fuwen> dic = new Dictionary<int, fuwen>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("fuwen", OnLoaded, true);
    }    
    
    public static void OnLoaded(List<CsvRow> rows)
    {
        for (int i = 3; i < rows.Count; ++i)
        {            
            string[] items = rows[i].ToArray();
            if (items.Length < 4)
            {
                continue;
            }
            fuwen data = new fuwen();            
            if (!string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.nSubId);
            }            
            // Columns 1 to 3 are read without further length checks; rows with fewer than four
            // cells are skipped above.
            data.sName = items[1];
            data.sIcon = items[2];            
            if (!string.IsNullOrEmpty(items[3]))
            {
                int.TryParse(items[3], out data.nOpenLevel);
            }            
            dic[data.nSubId]= data;
        }
    }
}
