/*
 * Loads the SkillFocusConfig table into the static dic, keyed by ID: load passes OnLoaded to
 * CsvHelper.ParseCSV, and OnLoaded rebuilds dic from the rows, one entry per non-empty data row.
 * Columns 0 to 14 fill the fields in declaration order, and a row that ends early leaves the
 * remaining fields at 0 or null.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One skill focus (talent of a skill): its per-level values, buffs and costs.
/// </summary>
[System.Serializable]
public class SkillFocusConfig
{
    public int ID;
    public string skillName;
    public string Name;
    public string Icon;
    public string Desc;
    public int FocusType;
    public int MaxLevel;
    public int[] AttrAdd;
    public int[] FriendBuffID;
    public int[] UnfriendBuffID;
    public int[] CostGold;
    public int[] CostSkillPoint;
    public string[] DescNum1;
    public string[] DescNum2;
    public string[] DescNum3;

    /// <summary>
    /// Shared by all callers; OnLoaded clears and refills this same instance, so a held reference
    /// sees the reloaded rows.
    /// </summary>
    public static Dictionary<int, SkillFocusConfig> dic = new Dictionary<int, SkillFocusConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("SkillFocusConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped, so data starts at the fourth row; a table with three or fewer
        // rows leaves dic empty.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SkillFocusConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // An ID that fails to parse becomes 0, as a blank one stays 0, so all such rows
                // land on key 0.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.skillName = str[1];
            }

            if (str.Length > 2)
            {
                config.Name = str[2];
            }

            if (str.Length > 3)
            {
                config.Icon = str[3];
            }

            if (str.Length > 4)
            {
                config.Desc = str[4];
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.FocusType);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.MaxLevel);
            }

            if (str.Length > 7)
            {
                // Columns 7 to 11 become int arrays through CsvHelper.ToIntArray, and columns 12
                // to 14 string arrays; an absent column leaves its array null rather than empty.
                config.AttrAdd = CsvHelper.ToIntArray(str[7]);
            }

            if (str.Length > 8)
            {
                config.FriendBuffID = CsvHelper.ToIntArray(str[8]);
            }

            if (str.Length > 9)
            {
                config.UnfriendBuffID = CsvHelper.ToIntArray(str[9]);
            }

            if (str.Length > 10)
            {
                config.CostGold = CsvHelper.ToIntArray(str[10]);
            }

            if (str.Length > 11)
            {
                config.CostSkillPoint = CsvHelper.ToIntArray(str[11]);
            }

            if (str.Length > 12)
            {
                config.DescNum1 = CsvHelper.ToStringArray(str[12]);
            }

            if (str.Length > 13)
            {
                config.DescNum2 = CsvHelper.ToStringArray(str[13]);
            }

            if (str.Length > 14)
            {
                config.DescNum3 = CsvHelper.ToStringArray(str[14]);
            }

            // Indexer assignment rather than Add: a repeated ID replaces the earlier entry instead
            // of throwing, so the last such row wins.
            dic[config.ID] = config;
        }
    }
}
