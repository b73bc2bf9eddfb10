/*
 * Loads the GiftItemEx CSV into GiftItemEx records keyed by ID, each with four int arrays from
 * columns 1 to 4 and a socket count from column 5. OnLoaded, the callback load gives
 * CsvHelper.ParseCSV, empties dic and skips the first three rows and empty rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GiftItemEx
{
    public int ID;
    public int[] nGiftId;
    /// <summary>
    /// The arrays are parsed one column at a time, so nothing here makes their lengths agree.
    /// </summary>
    public int[] nIndex;
    public int[] nQuality;
    public int[] nParam;
    public int nSocketNum;

    public static Dictionary<int, GiftItemEx> dic = new Dictionary<int, GiftItemEx>();

    public static void load()
    {
        CsvHelper.ParseCSV("GiftItemEx", OnLoaded, true);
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
            var config = new GiftItemEx();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID); //ID
            }

            // An empty array cell still goes to ToIntArray; only a missing column leaves the array
            // null.
            if (str.Length > 1)
            {
                config.nGiftId = CsvHelper.ToIntArray(str[1]); //nGiftId
            }

            if (str.Length > 2)
            {
                config.nIndex = CsvHelper.ToIntArray(str[2]); //nIndex
            }

            if (str.Length > 3)
            {
                config.nQuality = CsvHelper.ToIntArray(str[3]); //nQuality
            }

            if (str.Length > 4)
            {
                config.nParam = CsvHelper.ToIntArray(str[4]); //nParam
            }

            // nSocketNum stays 0 when column 5 is missing, empty or not an integer.
            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.nSocketNum); //nSocketNum
            }

            dic[config.ID] = config;
        }
    }
}
