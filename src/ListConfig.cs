/*
 * Parses the ListConfig table into dic, one entry per ranking list keyed by ID; load hands
 * OnLoaded to CsvHelper, which fills the fields column by column.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One ranking list: its name, column names and the request it sends.
/// </summary>
[System.Serializable]
public class ListConfig
{
    public int ID;
    public string ListName;
    public string[] KeyNumName;
    public int Type;
    public int Param;

    public static Dictionary<int, ListConfig> dic = new Dictionary<int, ListConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("ListConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // Clearing first means a second load replaces the table rather than merging into it.
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new ListConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            // There is no empty check here: a blank name cell gives an empty string, and a short
            // row leaves ListName null.
            if (str.Length > 1)
            {
                config.ListName = str[1];
            }

            if (str.Length > 2)
            {
                config.KeyNumName = CsvHelper.ToStringArray(str[2]);
            }

            // A blank or unparsable Type or Param stays 0, since TryParse writes 0 on failure.
            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.Type);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.Param);
            }

            dic[config.ID] = config;
        }
    }
}
