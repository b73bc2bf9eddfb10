/*
 * Loads the GiftConfig CSV into GiftConfig records keyed by ID, each with a name, an isRandom
 * integer, a description and ten award slots. OnLoaded, the callback load passes to
 * CsvHelper.ParseCSV, empties dic and reads each non-empty row from the fourth on. Columns 0 to 3
 * hold the leading fields, and from column 4 the slots follow as pairs of an ID list and a single
 * count.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GiftConfig
{
    public int ID;
    public string Name;
    /// <summary>
    /// Column 2, stored as parsed; any integer is kept, not only 0 or 1.
    /// </summary>
    public int isRandom;
    public string Desc;
    /// <summary>
    /// Slot k (1 to 10) reads AwardIDk from column 2k + 2 and AwardNumk from column 2k + 3; for
    /// example, slot 3 reads columns 8 and 9.
    /// </summary>
    public int[] AwardID1;
    public int AwardNum1;
    public int[] AwardID2;
    public int AwardNum2;
    public int[] AwardID3;
    public int AwardNum3;
    public int[] AwardID4;
    public int AwardNum4;
    public int[] AwardID5;
    public int AwardNum5;
    public int[] AwardID6;
    public int AwardNum6;
    public int[] AwardID7;
    public int AwardNum7;
    public int[] AwardID8;
    public int AwardNum8;
    public int[] AwardID9;
    public int AwardNum9;
    public int[] AwardID10;
    public int AwardNum10;

    public static Dictionary<int, GiftConfig> dic = new Dictionary<int, GiftConfig>();

    public static void load()
    {
        CsvHelper.ParseCSV("GiftConfig", OnLoaded, true);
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
            var config = new GiftConfig();

            // Numeric cells that are missing, empty or not integers leave 0, while ID lists skip
            // the empty check and go straight to ToIntArray.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID); //ID
            }

            if (str.Length > 1)
            {
                config.Name = str[1]; //Name
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.isRandom); //isRandom
            }

            if (str.Length > 3)
            {
                config.Desc = str[3]; //Desc
            }

            if (str.Length > 4)
            {
                config.AwardID1 = CsvHelper.ToIntArray(str[4]); //AwardID1
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.AwardNum1); //AwardNum1
            }

            if (str.Length > 6)
            {
                config.AwardID2 = CsvHelper.ToIntArray(str[6]); //AwardID2
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                int.TryParse(str[7], out config.AwardNum2); //AwardNum2
            }

            if (str.Length > 8)
            {
                config.AwardID3 = CsvHelper.ToIntArray(str[8]); //AwardID3
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out config.AwardNum3); //AwardNum3
            }

            if (str.Length > 10)
            {
                config.AwardID4 = CsvHelper.ToIntArray(str[10]); //AwardID4
            }

            if (str.Length > 11 && !string.IsNullOrEmpty(str[11]))
            {
                int.TryParse(str[11], out config.AwardNum4); //AwardNum4
            }

            if (str.Length > 12)
            {
                config.AwardID5 = CsvHelper.ToIntArray(str[12]); //AwardID5
            }

            if (str.Length > 13 && !string.IsNullOrEmpty(str[13]))
            {
                int.TryParse(str[13], out config.AwardNum5); //AwardNum5
            }

            if (str.Length > 14)
            {
                config.AwardID6 = CsvHelper.ToIntArray(str[14]); //AwardID6
            }

            if (str.Length > 15 && !string.IsNullOrEmpty(str[15]))
            {
                int.TryParse(str[15], out config.AwardNum6); //AwardNum6
            }

            if (str.Length > 16)
            {
                config.AwardID7 = CsvHelper.ToIntArray(str[16]); //AwardID7
            }

            if (str.Length > 17 && !string.IsNullOrEmpty(str[17]))
            {
                int.TryParse(str[17], out config.AwardNum7); //AwardNum7
            }

            if (str.Length > 18)
            {
                config.AwardID8 = CsvHelper.ToIntArray(str[18]); //AwardID8
            }

            if (str.Length > 19 && !string.IsNullOrEmpty(str[19]))
            {
                int.TryParse(str[19], out config.AwardNum8); //AwardNum8
            }

            if (str.Length > 20)
            {
                config.AwardID9 = CsvHelper.ToIntArray(str[20]); //AwardID9
            }

            if (str.Length > 21 && !string.IsNullOrEmpty(str[21]))
            {
                int.TryParse(str[21], out config.AwardNum9); //AwardNum9
            }

            // A row shorter than 24 cells leaves the remaining slots unset; for example, a 10-cell
            // row fills slots 1 to 3 and leaves slots 4 to 10 with null IDs and a count of 0.
            if (str.Length > 22)
            {
                config.AwardID10 = CsvHelper.ToIntArray(str[22]); //AwardID10
            }

            if (str.Length > 23 && !string.IsNullOrEmpty(str[23]))
            {
                int.TryParse(str[23], out config.AwardNum10); //AwardNum10
            }

            // The indexer overwrites, so of two rows with the same ID the later one is kept.
            dic[config.ID] = config;
        }
    }
}
