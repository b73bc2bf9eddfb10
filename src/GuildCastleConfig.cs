/*
 * Loads the GuildCastleConfig CSV into GuildCastleConfig records keyed by ID, reading columns 0 to
 * 6 in field order. ID, GiftID, IsOpen and GiftShowNum are read as integers, and GiftIcon,
 * CastleName and CastleIcon as raw text. OnLoaded empties dic first and skips the first three rows
 * and empty rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GuildCastleConfig
{
    public int ID;
    public int GiftID;
    /// <summary>
    /// Column 2, an integer that is 0 whenever the cell is missing, empty or not a number.
    /// </summary>
    public int IsOpen;
    public string GiftIcon;
    public int GiftShowNum;
    public string CastleName;
    public string CastleIcon;

    public static Dictionary<int, GuildCastleConfig> dic = new Dictionary<int, GuildCastleConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("GuildCastleConfig", OnLoaded, true);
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
            var config = new GuildCastleConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID); //ID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.GiftID); //GiftID
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.IsOpen); //IsOpen
            }

            if (str.Length > 3)
            {
                config.GiftIcon = str[3]; //GiftIcon
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.GiftShowNum); //GiftShowNum
            }

            // Text cells are copied without trimming or checking; a row shorter than the column
            // leaves null.
            if (str.Length > 5)
            {
                config.CastleName = str[5]; //CastleName
            }

            if (str.Length > 6)
            {
                config.CastleIcon = str[6]; //CastleIcon
            }

            // A repeated ID keeps the later row.
            dic[config.ID] = config;
        }
    }
}
