/*
 * Loads the GambleConfig CSV into GambleConfig records keyed by ID. OnLoaded, the callback load
 * hands to CsvHelper.ParseCSV, empties dic and builds one record per non-empty row from the fourth
 * on, reading columns 0 to 13 in field order. Integer cells go through int.TryParse and the three
 * item columns through CsvHelper.ToIntArray, while ItemIcon and ItemDesc are copied as text.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GambleConfig
{
    public int ID;
    public int nType;
    public int GambleID;
    /// <summary>
    /// Column 3, read as given; nothing here sums it or checks it against ItemChance.
    /// </summary>
    public int TotalChance;
    /// <summary>
    /// Columns 4, 5 and 6 are parsed independently, so nothing here makes the three arrays the same
    /// length.
    /// </summary>
    public int[] ItemID;
    public int[] ItemNum;
    public int[] ItemChance;
    public string ItemIcon;
    public string ItemDesc;
    /// <summary>
    /// Columns 9 to 13 are the remaining integers, in field order through ActivePChance.
    /// </summary>
    public int APStart;
    public int APEnd;
    public int pChance;
    public int ActiveTChance;
    public int ActivePChance;

    public static Dictionary<int, GambleConfig> dic = new Dictionary<int, GambleConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("GambleConfig", OnLoaded, true);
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
            var config = new GambleConfig();

            // Integer cells that are missing, empty or unparsable leave the field at 0.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID); //ID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.nType); //nType
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.GambleID); //GambleID
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.TotalChance); //TotalChance
            }

            // Array and text cells skip the empty check; only a row too short to reach the column
            // leaves them null.
            if (str.Length > 4)
            {
                config.ItemID = CsvHelper.ToIntArray(str[4]); //ItemID
            }

            if (str.Length > 5)
            {
                config.ItemNum = CsvHelper.ToIntArray(str[5]); //ItemNum
            }

            if (str.Length > 6)
            {
                config.ItemChance = CsvHelper.ToIntArray(str[6]); //ItemChance
            }

            if (str.Length > 7)
            {
                config.ItemIcon = str[7]; //ItemIcon
            }

            if (str.Length > 8)
            {
                config.ItemDesc = str[8]; //ItemDesc
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out config.APStart); //APStart
            }

            if (str.Length > 10 && !string.IsNullOrEmpty(str[10]))
            {
                int.TryParse(str[10], out config.APEnd); //APEnd
            }

            if (str.Length > 11 && !string.IsNullOrEmpty(str[11]))
            {
                int.TryParse(str[11], out config.pChance); //pChance
            }

            if (str.Length > 12 && !string.IsNullOrEmpty(str[12]))
            {
                int.TryParse(str[12], out config.ActiveTChance); //ActiveTChance
            }

            if (str.Length > 13 && !string.IsNullOrEmpty(str[13]))
            {
                int.TryParse(str[13], out config.ActivePChance); //ActivePChance
            }

            // A later row with the same ID replaces the earlier record.
            dic[config.ID] = config;
        }
    }
}
