/*
 * Loads the LoginGift table into dic keyed by ID, each entry holding its GiftID.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Login gift by the number of gifts taken.
/// </summary>
[System.Serializable]
public class LoginGift
{
    public int ID;
    public int GiftID;

    public static Dictionary<int, LoginGift> dic = new Dictionary<int, LoginGift>();
    public static void load()
    {
        CsvHelper.ParseCSV("LoginGift", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Data starts at index 3; the first three rows are never read.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new LoginGift();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.GiftID);
            }

            // A row with a blank ID lands at key 0, and a repeated ID overwrites the earlier one.
            dic[config.ID] = config;
        }
    }
}
