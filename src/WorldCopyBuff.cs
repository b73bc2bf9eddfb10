/*
 * Loads the WorldCopyBuff table into the static dic keyed by Index. Each row supplies seven
 * integer columns, mapped in declaration order from Index in column 0 to UpPercent in column 6.
 * OnLoaded clears dic, skips the first three rows and ignores rows with no cells. Any blank or
 * non-numeric cell yields 0 through int.TryParse.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class WorldCopyBuff
{
    public int Index = 0;
    public int BuffId = 0;
    public int Chance = 0;
    public int CostType = 0;
    public int Cost = 0;
    public int CostGem = 0;
    public int UpPercent = 0;
    public static Dictionary<int, WorldCopyBuff> dic = new Dictionary<int, WorldCopyBuff>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("WorldCopyBuff", OnLoaded, true);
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
            WorldCopyBuff data = new WorldCopyBuff();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.Index);
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                int.TryParse(items[1], out data.BuffId);
            }            
            if (items.Length > 2 && !string.IsNullOrEmpty(items[2]))
            {
                int.TryParse(items[2], out data.Chance);
            }            
            if (items.Length > 3 && !string.IsNullOrEmpty(items[3]))
            {
                int.TryParse(items[3], out data.CostType);
            }            
            if (items.Length > 4 && !string.IsNullOrEmpty(items[4]))
            {
                int.TryParse(items[4], out data.Cost);
            }            
            if (items.Length > 5 && !string.IsNullOrEmpty(items[5]))
            {
                int.TryParse(items[5], out data.CostGem);
            }            
            if (items.Length > 6 && !string.IsNullOrEmpty(items[6]))
            {
                int.TryParse(items[6], out data.UpPercent);
            }            
            // A later row with the same Index overwrites the earlier one, and a row whose Index
            // cell is blank lands on key 0.
            dic[data.Index]= data;
        }
    }
}
