/*
 * Loads the itemStrengthen table into the static dic keyed by nIndex, mapping columns 0 to 15 onto
 * the fields in declaration order. Most columns are lists turned into int arrays by
 * CsvHelper.ToIntArray. Only nIndex, type1, type2 and upProduecID are single integers parsed with
 * int.TryParse. OnLoaded clears dic, skips the first three rows and ignores rows with no cells,
 * and a repeated nIndex replaces the earlier row.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class itemStrengthen
{
    public int nIndex = 0;
    /// <summary>
    /// Each array field stays null only when the row ends before its column; an empty cell is still
    /// passed to ToIntArray and its result is stored.
    /// </summary>
    public int[] nlevel = null;
    public int[] nItemID = null;
    public int[] nItemNum = null;
    public int[] nGold = null;
    public int[] nChance = null;
    /// <summary>
    /// type1 is a single integer from column 6, while type1num comes from column 7 as an array;
    /// type2 and type2num in columns 8 and 9 follow the same pattern.
    /// </summary>
    public int type1 = 0;
    public int[] type1num = null;
    public int type2 = 0;
    public int[] type2num = null;
    public int[] failde = null;
    public int[] upItemid = null;
    public int[] upItemNum = null;
    public int[] upChance = null;
    public int upProduecID = 0;
    public int[] combineItemid = null;
    public static Dictionary<int, itemStrengthen> dic = new Dictionary<int, itemStrengthen>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("itemStrengthen", OnLoaded, true);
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
            itemStrengthen data = new itemStrengthen();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.nIndex);
            }            
            if (items.Length > 1)
            {
                data.nlevel = CsvHelper.ToIntArray(items[1]);
            }            
            if (items.Length > 2)
            {
                data.nItemID = CsvHelper.ToIntArray(items[2]);
            }            
            if (items.Length > 3)
            {
                data.nItemNum = CsvHelper.ToIntArray(items[3]);
            }            
            if (items.Length > 4)
            {
                data.nGold = CsvHelper.ToIntArray(items[4]);
            }            
            if (items.Length > 5)
            {
                data.nChance = CsvHelper.ToIntArray(items[5]);
            }            
            if (items.Length > 6 && !string.IsNullOrEmpty(items[6]))
            {
                int.TryParse(items[6], out data.type1);
            }            
            if (items.Length > 7)
            {
                data.type1num = CsvHelper.ToIntArray(items[7]);
            }            
            if (items.Length > 8 && !string.IsNullOrEmpty(items[8]))
            {
                int.TryParse(items[8], out data.type2);
            }            
            if (items.Length > 9)
            {
                data.type2num = CsvHelper.ToIntArray(items[9]);
            }            
            if (items.Length > 10)
            {
                data.failde = CsvHelper.ToIntArray(items[10]);
            }            
            if (items.Length > 11)
            {
                data.upItemid = CsvHelper.ToIntArray(items[11]);
            }            
            if (items.Length > 12)
            {
                data.upItemNum = CsvHelper.ToIntArray(items[12]);
            }            
            if (items.Length > 13)
            {
                data.upChance = CsvHelper.ToIntArray(items[13]);
            }            
            if (items.Length > 14 && !string.IsNullOrEmpty(items[14]))
            {
                int.TryParse(items[14], out data.upProduecID);
            }            
            if (items.Length > 15)
            {
                data.combineItemid = CsvHelper.ToIntArray(items[15]);
            }            
            // Indexer assignment, so a second row with the same nIndex replaces the first without
            // an error.
            dic[data.nIndex]= data;
        }
    }
}
