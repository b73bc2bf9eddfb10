/*
 * Fills dic from the SignIn table. load passes OnLoaded to CsvHelper, and OnLoaded clears dic,
 * skips the first three rows and reads four int columns from each later row.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One daily sign-in reward.
/// </summary>
[System.Serializable]
public class SignIn
{
    public int ID;
    public int Month;
    public int ItemID;
    public int VipLevel;

    public static Dictionary<int, SignIn> dic = new Dictionary<int, SignIn>();
    public static void load()
    {
        CsvHelper.ParseCSV("SignIn", OnLoaded, true);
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
            var config = new SignIn();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // Cells that are empty or fail to parse leave their field 0. Since dic is keyed by
                // ID alone, a repeated or zero ID overwrites the earlier row.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.Month);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.ItemID);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.VipLevel);
            }

            dic[config.ID] = config;
        }
    }
}
