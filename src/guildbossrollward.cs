/*
 * Loads the guildbossrollward table into the static dic keyed by nIndex, reading three integer
 * columns (nIndex, giftid, nchance) from each row after the first three. For example, a row
 * "4,1201,30" becomes nIndex 4, giftid 1201 and nchance 30 under key 4. Blank or non-numeric cells
 * become 0. dic is cleared on every call, and a repeated nIndex keeps the last row.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class guildbossrollward
{
    public int nIndex = 0;
    public int giftid = 0;
    public int nchance = 0;
    public static Dictionary<int, guildbossrollward> dic = new Dictionary<int, guildbossrollward>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("guildbossrollward", OnLoaded, true);
    }    
    
    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; ++i)
        {            
            string[] items = rows[i].ToArray();
            if (items.Length <= 0)
            {
                continue;
            }
            guildbossrollward data = new guildbossrollward();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.nIndex);
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                int.TryParse(items[1], out data.giftid);
            }            
            if (items.Length > 2 && !string.IsNullOrEmpty(items[2]))
            {
                int.TryParse(items[2], out data.nchance);
            }            
            dic[data.nIndex]= data;
        }
    }
}
