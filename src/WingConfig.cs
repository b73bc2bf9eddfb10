/*
 * Loads the WingConfig table into the static dic, keyed by nItemID, with every number held as an
 * ObscuredInt from the CodeStage anti-cheat library instead of a plain int. load passes the table
 * name and OnLoaded to CsvHelper.ParseCSV. OnLoaded clears dic, skips the first three rows, and
 * maps columns 0 to 18 onto the fields in declaration order. Scalar cells are parsed only when
 * present and non-empty, while the four array columns go through CsvHelper.ToObscuredIntArray
 * whenever the row is long enough. Rows with the same nItemID replace earlier ones.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class WingConfig
{
    /// <summary>
    /// Column 0, and the key under which the row is stored in dic.
    /// </summary>
    public ObscuredInt nItemID;
    public ObscuredInt nQuality;
    public ObscuredInt nUpgradeLevel;
    /// <summary>
    /// Column 3; stays null only when the row has three or fewer cells, since an empty cell is
    /// still handed to ToObscuredIntArray. AttrNum, FailAction and UpgradeItemBuyID follow the same
    /// rule for columns 4, 11 and 17.
    /// </summary>
    public ObscuredInt[] AttrType = null;
    public ObscuredInt[] AttrNum = null;
    public ObscuredInt UpgradeItem;
    public ObscuredInt UpgradeItemNum;
    public ObscuredInt nUpgradeGold;
    public ObscuredInt nOtherItemNum;
    public ObscuredInt nUpgradeChanceShow;
    public ObscuredInt nUpgradeChanceReal;
    public ObscuredInt[] FailAction = null;
    public ObscuredInt nFailTime;
    public ObscuredInt nFailVIPLevel;
    public ObscuredInt nupvalue;
    public ObscuredInt nNextItem;
    public ObscuredInt nSocketNum;
    public ObscuredInt[] UpgradeItemBuyID = null;
    public ObscuredInt nRoleType;
    /// <summary>
    /// The key type is ObscuredInt to match nItemID; the dictionary is cleared and refilled on each
    /// OnLoaded call.
    /// </summary>
    public static Dictionary<ObscuredInt, WingConfig> dic = new Dictionary<ObscuredInt, WingConfig>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("WingConfig", OnLoaded, true);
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
            WingConfig data = new WingConfig();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                // ObscuredInt.TryParse writes straight into the obscured field; its return value
                // is ignored, as with every parse in this loader.
                ObscuredInt.TryParse(items[0], out data.nItemID);
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                ObscuredInt.TryParse(items[1], out data.nQuality);
            }            
            if (items.Length > 2 && !string.IsNullOrEmpty(items[2]))
            {
                ObscuredInt.TryParse(items[2], out data.nUpgradeLevel);
            }            
            if (items.Length > 3)
            {
                data.AttrType = CsvHelper.ToObscuredIntArray(items[3]);
            }            
            if (items.Length > 4)
            {
                data.AttrNum = CsvHelper.ToObscuredIntArray(items[4]);
            }            
            if (items.Length > 5 && !string.IsNullOrEmpty(items[5]))
            {
                ObscuredInt.TryParse(items[5], out data.UpgradeItem);
            }            
            if (items.Length > 6 && !string.IsNullOrEmpty(items[6]))
            {
                ObscuredInt.TryParse(items[6], out data.UpgradeItemNum);
            }            
            if (items.Length > 7 && !string.IsNullOrEmpty(items[7]))
            {
                ObscuredInt.TryParse(items[7], out data.nUpgradeGold);
            }            
            if (items.Length > 8 && !string.IsNullOrEmpty(items[8]))
            {
                ObscuredInt.TryParse(items[8], out data.nOtherItemNum);
            }            
            if (items.Length > 9 && !string.IsNullOrEmpty(items[9]))
            {
                ObscuredInt.TryParse(items[9], out data.nUpgradeChanceShow);
            }            
            if (items.Length > 10 && !string.IsNullOrEmpty(items[10]))
            {
                // Column 10 is a separate cell from nUpgradeChanceShow in column 9, so the two
                // values are read independently and may differ.
                ObscuredInt.TryParse(items[10], out data.nUpgradeChanceReal);
            }            
            if (items.Length > 11)
            {
                data.FailAction = CsvHelper.ToObscuredIntArray(items[11]);
            }            
            if (items.Length > 12 && !string.IsNullOrEmpty(items[12]))
            {
                ObscuredInt.TryParse(items[12], out data.nFailTime);
            }            
            if (items.Length > 13 && !string.IsNullOrEmpty(items[13]))
            {
                ObscuredInt.TryParse(items[13], out data.nFailVIPLevel);
            }            
            if (items.Length > 14 && !string.IsNullOrEmpty(items[14]))
            {
                ObscuredInt.TryParse(items[14], out data.nupvalue);
            }            
            if (items.Length > 15 && !string.IsNullOrEmpty(items[15]))
            {
                ObscuredInt.TryParse(items[15], out data.nNextItem);
            }            
            if (items.Length > 16 && !string.IsNullOrEmpty(items[16]))
            {
                ObscuredInt.TryParse(items[16], out data.nSocketNum);
            }            
            if (items.Length > 17)
            {
                data.UpgradeItemBuyID = CsvHelper.ToObscuredIntArray(items[17]);
            }            
            if (items.Length > 18 && !string.IsNullOrEmpty(items[18]))
            {
                ObscuredInt.TryParse(items[18], out data.nRoleType);
            }            
            // Indexer assignment, so a repeated nItemID replaces the earlier row instead of
            // throwing.
            dic[data.nItemID]= data;
        }
    }
}
