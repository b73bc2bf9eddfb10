/*
 * Loads the SetConfig table into dic, keyed by set id. load gives OnLoaded to CsvHelper, which
 * clears dic and builds one entry from each row after the first three. The list columns become int
 * arrays through CsvHelper.ToIntArray, and a missing trailing column leaves its array null.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One equipment set: its pieces, and the attributes it adds at each number of pieces worn.
/// </summary>
[System.Serializable]
public class SetConfig
{
    public int ID;
    public string Name;
    public int RoleType;
    public int[] EquipmentsID;
    public int[] EquipmentsBuyID;
    public int[] EquipAttrNum;
    public int[] AttrType;
    public int[] AttrNum;

    public static Dictionary<int, SetConfig> dic = new Dictionary<int, SetConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("SetConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SetConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // An id cell that is empty or not a number leaves ID at 0, and duplicate ids keep
                // only the last row.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.Name = str[1];
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                // RoleType is read the same way, so an empty or bad cell gives 0.
                int.TryParse(str[2], out config.RoleType);
            }

            if (str.Length > 3)
            {
                config.EquipmentsID = CsvHelper.ToIntArray(str[3]);
            }

            if (str.Length > 4)
            {
                config.EquipmentsBuyID = CsvHelper.ToIntArray(str[4]);
            }

            if (str.Length > 5)
            {
                config.EquipAttrNum = CsvHelper.ToIntArray(str[5]);
            }

            if (str.Length > 6)
            {
                config.AttrType = CsvHelper.ToIntArray(str[6]);
            }

            if (str.Length > 7)
            {
                config.AttrNum = CsvHelper.ToIntArray(str[7]);
            }

            dic[config.ID] = config;
        }
    }
}
