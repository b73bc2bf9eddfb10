using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Seal values of one equipment property: Name is the property name as EquipPropertyDefine
/// holds it, Level its value at each seal level, from level 1 on.
/// </summary>
[System.Serializable]
public class SealValue
{
    public int ID;
    public string Name;
    public int[] Level;

    public static Dictionary<int, SealValue> dic = new Dictionary<int, SealValue>();
    public static void load()
    {
        CsvHelper.ParseCSV("SealValue", OnLoaded, true);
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
            var config = new SealValue();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.Name = str[1];
            }

            if (str.Length > 2)
            {
                config.Level = CsvHelper.ToIntArray(str[2]);
            }

            dic[config.ID] = config;
        }
    }
}
