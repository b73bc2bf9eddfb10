/*
 * Loads the filter table into the static dic keyed by ID. load passes OnLoaded to the CSV parser,
 * which clears dic and refills it from row 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One filtered word or pattern; StringFilterSystem joins them into one expression.
/// </summary>
[System.Serializable]
public class StringFilter
{
    public int ID;
    public string m_FitlerString;

    public static Dictionary<int, StringFilter> dic = new Dictionary<int, StringFilter>();
    public static void load()
    {
        CsvHelper.ParseCSV("StringFilter", OnLoaded, true);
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
            var config = new StringFilter();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                // The cell is taken as written, so an empty cell gives an empty pattern. A row
                // with no second cell leaves the pattern null.
                config.m_FitlerString = str[1];
            }

            dic[config.ID] = config;
        }
    }
}
