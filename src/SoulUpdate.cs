/*
 * Loads the SoulUpdate table into the static dic keyed by ID, taking the ID from column 0 and
 * PartName as raw text from column 1, with data rows from the fourth on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Soul strengthening slots: the part name key by slot.
/// </summary>
[System.Serializable]
public class SoulUpdate
{
    public int ID;
    public string PartName;

    public static Dictionary<int, SoulUpdate> dic = new Dictionary<int, SoulUpdate>();
    public static void load()
    {
        CsvHelper.ParseCSV("SoulUpdate", OnLoaded, true);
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
            var config = new SoulUpdate();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                // PartName is stored exactly as the cell holds it, possibly empty; it stays null
                // only when the row has a single column.
                config.PartName = str[1];
            }

            dic[config.ID] = config;
        }
    }
}
