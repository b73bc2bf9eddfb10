/*
 * Fills the static dic, keyed by NpcId, from the NpcMap table: load hands the table to CsvHelper,
 * whose callback OnLoaded clears dic and refills it in place.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One NPC shown on the NPC map.
/// </summary>
[System.Serializable]
public class NpcMap
{
    public int NpcId;
    public string NpcName;
    public string NpcDesc;
    public string Icon;

    public static Dictionary<int, NpcMap> dic = new Dictionary<int, NpcMap>();
    public static void load()
    {
        CsvHelper.ParseCSV("NpcMap", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are never read; data starts at index 3.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new NpcMap();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.NpcId);
            }

            if (str.Length > 1)
            {
                config.NpcName = str[1];
            }

            if (str.Length > 2)
            {
                config.NpcDesc = str[2];
            }

            if (str.Length > 3)
            {
                config.Icon = str[3];
            }

            // A later row with the same NpcId replaces the earlier one, and a blank or unparsable
            // id files the row under 0.
            dic[config.NpcId] = config;
        }
    }
}
