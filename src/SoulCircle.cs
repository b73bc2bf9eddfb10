/*
 * Loads the SoulCircle table into the static dic keyed by ID, skipping the first three rows and
 * empty rows; columns 0 to 8 are read as integers in field order.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One soul-catching ring: its costs and chances.
/// </summary>
[System.Serializable]
public class SoulCircle
{
    public int ID;
    public int NeedMoney01;
    public int NeedMoney02;
    public int fragment;
    public int ActiveChance;
    public int Chance1;
    public int Chance2;
    public int Chance3;
    public int Chance4;

    public static Dictionary<int, SoulCircle> dic = new Dictionary<int, SoulCircle>();
    public static void load()
    {
        CsvHelper.ParseCSV("SoulCircle", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // Clearing first means a reload drops rows that are gone from the table instead of keeping
        // stale entries.
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SoulCircle();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // A blank or non-numeric cell leaves its field at 0, since TryParse writes 0 on
                // failure.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.NeedMoney01);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.NeedMoney02);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.fragment);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.ActiveChance);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                // Columns 5 to 8 fill Chance1 to Chance4; they are stored as read, with no check
                // on their range or on what they add up to.
                int.TryParse(str[5], out config.Chance1);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.Chance2);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                int.TryParse(str[7], out config.Chance3);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                int.TryParse(str[8], out config.Chance4);
            }

            // Assignment by key: a repeated ID keeps only its last row, and rows without a
            // readable ID share key 0.
            dic[config.ID] = config;
        }
    }
}
