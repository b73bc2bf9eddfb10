/*
 * Loads the GuildGiftConfig CSV into GuildGiftConfig records keyed by ID, reading ID, Rank, GiftID
 * and Type from columns 0 to 3 as integers. OnLoaded empties dic first and skips the first three
 * rows and empty rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GuildGiftConfig
{
    public int ID;
    public int Rank;
    public int GiftID;
    public int Type;

    public static Dictionary<int, GuildGiftConfig> dic = new Dictionary<int, GuildGiftConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("GuildGiftConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var row = rows[i];
            var str = row.ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new GuildGiftConfig();

            // A cell that is missing, empty or not an integer leaves 0 in its field.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID); //ID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.Rank); //Rank
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.GiftID); //GiftID
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.Type); //Type
            }

            // Rows sharing an ID collapse to the last one read.
            dic[config.ID] = config;
        }
    }
}
