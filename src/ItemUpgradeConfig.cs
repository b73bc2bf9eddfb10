/*
 * Loads the sheet named "ItemUpgradeConfig" into a static dictionary keyed by ItemId. load()
 * passes OnLoaded to CsvHelper.ParseCSV, and OnLoaded clears dic, skips the first three rows and
 * maps each row's columns 0–5 by position.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// 锻造
/// </summary>
[System.Serializable]
public class ItemUpgradeConfig {
    /// <summary>
    /// 装备Id
    /// </summary>
    public int ItemId;
    /// <summary>
    /// 装备品质名称
    /// </summary>
    public string ItemName;
    /// <summary>
    /// 类型（1、经验 2、积分）
    /// </summary>
    public int[] CostType;
    /// <summary>
    /// 消耗数量
    /// </summary>
    public int[] CostNum;
    /// <summary>
    /// 强化等级id
    /// </summary>
    public int UpgradeID;
    /// <summary>
    /// 强化等级
    /// </summary>
    public int Uplevel;
    public ItemUpgradeConfig() { }
    public static Dictionary<int, ItemUpgradeConfig> dic = new Dictionary<int, ItemUpgradeConfig> ();
    public static void load() {
        CsvHelper.ParseCSV ("ItemUpgradeConfig", OnLoaded, true);
    }
    public static void OnLoaded(List<CsvRow> rows) {
        dic.Clear ();
        for (int i = 3; i < rows.Count; ++i) {
            var d = rows[i].ToArray ();
            if (d.Length <= 0) continue;
            ItemUpgradeConfig value = new ItemUpgradeConfig ();
            if (d.Length > 0 && !string.IsNullOrEmpty(d[0])) int.TryParse (d[0], out value.ItemId);
            // Copied without an emptiness check, so a blank cell gives an empty string, while a
            // row too short to reach column 1 leaves ItemName null.
            if (d.Length > 1) value.ItemName = d[1];
            // CostType and CostNum are parsed independently, and each stays null when its cell is
            // blank.
            if (d.Length > 2 && !string.IsNullOrEmpty(d[2])) value.CostType = CsvHelper.ToIntArray (d[2]);
            if (d.Length > 3 && !string.IsNullOrEmpty(d[3])) value.CostNum = CsvHelper.ToIntArray (d[3]);
            if (d.Length > 4 && !string.IsNullOrEmpty(d[4])) int.TryParse (d[4], out value.UpgradeID);
            if (d.Length > 5 && !string.IsNullOrEmpty(d[5])) int.TryParse (d[5], out value.Uplevel);
            // A repeated ItemId replaces the earlier row, and blank or unparsable ids all map to
            // key 0.
            dic[value.ItemId] = value;
        }
    }
}
