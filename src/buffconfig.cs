/*
 * Loads the buffconfig table into the static dic keyed by BuffID. load passes the table name and
 * OnLoaded to CsvHelper.ParseCSV. OnLoaded clears dic, skips the first three rows, and maps
 * columns 0 to 25 onto the fields in declaration order, from BuffID to nMaxCount. Integers go
 * through int.TryParse, the two time columns through float.TryParse with the invariant culture,
 * and the four text columns are copied as they stand. Blank or unparseable numeric cells end up as
 * 0, and a repeated BuffID replaces the earlier row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

[System.Serializable]
public class buffconfig
{
    public int BuffID = 0;
    /// <summary>
    /// Name, Desc and the two bind-node strings have no initializer, so each is null when the row
    /// ends before its column.
    /// </summary>
    public string Name;
    public string Desc;
    public int nBuffType = 0;
    public int nMutal = 0;
    public int nMutalLevel = 0;
    public int nType = 0;
    /// <summary>
    /// ContinuousTime and Interval are the only float fields; with NumberStyles.Float a cell such
    /// as "1.5" or "2e-1" parses to 1.5 or 0.2, and a failed parse sets 0.
    /// </summary>
    public float ContinuousTime = 0f;
    public float Interval = 0f;
    public int id_Eft_St = 0;
    public int id_Eft_end = 0;
    public string id_st_bindNode;
    public string id_end_bindNode;
    public int nLogicId = 0;
    /// <summary>
    /// nParam0 to nParam10 are filled from columns 14 to 24 in order, and each cell is stored as a
    /// plain integer.
    /// </summary>
    public int nParam0 = 0;
    public int nParam1 = 0;
    public int nParam2 = 0;
    public int nParam3 = 0;
    public int nParam4 = 0;
    public int nParam5 = 0;
    public int nParam6 = 0;
    public int nParam7 = 0;
    public int nParam8 = 0;
    public int nParam9 = 0;
    public int nParam10 = 0;
    public int nMaxCount = 0;
    public static Dictionary<int, buffconfig> dic = new Dictionary<int, buffconfig>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("buffconfig", OnLoaded, true);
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
            buffconfig data = new buffconfig();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.BuffID);
            }            
            if (items.Length > 1)
            {
                data.Name = items[1];
            }            
            if (items.Length > 2)
            {
                data.Desc = items[2];
            }            
            if (items.Length > 3 && !string.IsNullOrEmpty(items[3]))
            {
                int.TryParse(items[3], out data.nBuffType);
            }            
            if (items.Length > 4 && !string.IsNullOrEmpty(items[4]))
            {
                int.TryParse(items[4], out data.nMutal);
            }            
            if (items.Length > 5 && !string.IsNullOrEmpty(items[5]))
            {
                int.TryParse(items[5], out data.nMutalLevel);
            }            
            if (items.Length > 6 && !string.IsNullOrEmpty(items[6]))
            {
                int.TryParse(items[6], out data.nType);
            }            
            if (items.Length > 7 && !string.IsNullOrEmpty(items[7]))
            {
                // float.TryParse uses the invariant culture, so a decimal written with a period
                // reads the same under any locale.
                float.TryParse(items[7], NumberStyles.Float, CultureInfo.InvariantCulture, out data.ContinuousTime);
            }            
            if (items.Length > 8 && !string.IsNullOrEmpty(items[8]))
            {
                // Same parse as ContinuousTime; NumberStyles.Float allows no group separators, so
                // a comma decimal such as "0,5" fails under the invariant culture and Interval
                // becomes 0.
                float.TryParse(items[8], NumberStyles.Float, CultureInfo.InvariantCulture, out data.Interval);
            }            
            if (items.Length > 9 && !string.IsNullOrEmpty(items[9]))
            {
                int.TryParse(items[9], out data.id_Eft_St);
            }            
            if (items.Length > 10 && !string.IsNullOrEmpty(items[10]))
            {
                int.TryParse(items[10], out data.id_Eft_end);
            }            
            if (items.Length > 11)
            {
                data.id_st_bindNode = items[11];
            }            
            if (items.Length > 12)
            {
                data.id_end_bindNode = items[12];
            }            
            if (items.Length > 13 && !string.IsNullOrEmpty(items[13]))
            {
                int.TryParse(items[13], out data.nLogicId);
            }            
            if (items.Length > 14 && !string.IsNullOrEmpty(items[14]))
            {
                int.TryParse(items[14], out data.nParam0);
            }            
            if (items.Length > 15 && !string.IsNullOrEmpty(items[15]))
            {
                int.TryParse(items[15], out data.nParam1);
            }            
            if (items.Length > 16 && !string.IsNullOrEmpty(items[16]))
            {
                int.TryParse(items[16], out data.nParam2);
            }            
            if (items.Length > 17 && !string.IsNullOrEmpty(items[17]))
            {
                int.TryParse(items[17], out data.nParam3);
            }            
            if (items.Length > 18 && !string.IsNullOrEmpty(items[18]))
            {
                int.TryParse(items[18], out data.nParam4);
            }            
            if (items.Length > 19 && !string.IsNullOrEmpty(items[19]))
            {
                int.TryParse(items[19], out data.nParam5);
            }            
            if (items.Length > 20 && !string.IsNullOrEmpty(items[20]))
            {
                int.TryParse(items[20], out data.nParam6);
            }            
            if (items.Length > 21 && !string.IsNullOrEmpty(items[21]))
            {
                int.TryParse(items[21], out data.nParam7);
            }            
            if (items.Length > 22 && !string.IsNullOrEmpty(items[22]))
            {
                int.TryParse(items[22], out data.nParam8);
            }            
            if (items.Length > 23 && !string.IsNullOrEmpty(items[23]))
            {
                int.TryParse(items[23], out data.nParam9);
            }            
            if (items.Length > 24 && !string.IsNullOrEmpty(items[24]))
            {
                int.TryParse(items[24], out data.nParam10);
            }            
            if (items.Length > 25 && !string.IsNullOrEmpty(items[25]))
            {
                int.TryParse(items[25], out data.nMaxCount);
            }            
            // Indexer assignment, so the last row with a given BuffID wins, and rows with a blank
            // BuffID collect under key 0.
            dic[data.BuffID]= data;
        }
    }
}
