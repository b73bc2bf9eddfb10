/*
 * Reads the AngellShopItemConfig CSV table into the static dic, with one record per data row keyed
 * by nID. load registers OnLoaded with CsvHelper.ParseCSV. OnLoaded clears dic, skips the first
 * three rows and fills the ten fields from columns 0 to 9 in order.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class AngellShopItemConfig
{
    public int nID;
    public string strName;
    public int nItemID;
    public int nMinCheckLv;
    public int nMaxCheckLv;
    public int nCostType;
    public int nCostCount;
    public int nPro;
    public int nItemCount;
    public int nNpcId;
    public static Dictionary<int, AngellShopItemConfig> dic = new Dictionary<int, AngellShopItemConfig>();
    public static void load() {
        CsvHelper.ParseCSV("AngellShopItemConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Starting at 3 skips rows 0 to 2, so they never become entries.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            AngellShopItemConfig info = new AngellShopItemConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.nID);
            }
            if (values.Length > 1){
                // strName is copied without an empty check, so it is null only when the row has a
                // single cell.
                info.strName = values[1];
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.nItemID);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                // Each level bound is parsed on its own and defaults to 0 when its cell is empty
                // or not a number.
                int.TryParse(values[3], out info.nMinCheckLv);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.nMaxCheckLv);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.nCostType);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                int.TryParse(values[6], out info.nCostCount);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                int.TryParse(values[7], out info.nPro);
            }
            if (values.Length > 8 && !string.IsNullOrEmpty(values[8])){
                int.TryParse(values[8], out info.nItemCount);
            }
            if (values.Length > 9 && !string.IsNullOrEmpty(values[9])){
                int.TryParse(values[9], out info.nNpcId);
            }
            // A repeated nID overwrites the earlier entry, and an empty or non-numeric ID cell
            // gives key 0.
            dic[info.nID] = info;
        }
    }
}
