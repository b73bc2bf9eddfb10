/*
 * Fills the static dic from the OrnamentsBox table, keyed by ID: load passes the table to
 * CsvHelper, and OnLoaded clears dic and refills it from row index 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One ornament box: the item it uses and the items it can give.
/// </summary>
[System.Serializable]
public class OrnamentsBox
{
    public int ID;
    public string name;
    public int useItem;
    public int[] getItem;

    public static Dictionary<int, OrnamentsBox> dic = new Dictionary<int, OrnamentsBox>();
    public static void load()
    {
        CsvHelper.ParseCSV("OrnamentsBox", OnLoaded, true);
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
            var config = new OrnamentsBox();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.name = str[1];
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.useItem);
            }

            if (str.Length > 3)
            {
                // getItem is the whole array CsvHelper.ToIntArray makes from column 3; a row
                // without that column leaves it null.
                config.getItem = CsvHelper.ToIntArray(str[3]);
            }

            // A blank or unparsable ID or useItem stays 0, and a repeated ID replaces the earlier
            // box.
            dic[config.ID] = config;
        }
    }
}
