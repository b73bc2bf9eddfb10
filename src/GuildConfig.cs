/*
 * Loads the GuildConfig CSV into GuildConfig records keyed by GuildID, where all five columns are
 * integers read in field order. OnLoaded, the callback load passes to CsvHelper.ParseCSV, empties
 * dic and builds one record per non-empty row from the fourth on.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GuildConfig
{
    public int GuildID;
    public int GuildExp;
    public int Guildpeople;
    public int UpShowNeedGold;
    public int UpGuildSkillNeedGold;

    public static Dictionary<int, GuildConfig> dic = new Dictionary<int, GuildConfig>();

    public static void load()
    {
        CsvHelper.ParseCSV("GuildConfig",OnLoaded, true);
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
            var config = new GuildConfig();

            // Each cell that is missing, empty or not an integer leaves its field at 0, and a row
            // with no valid GuildID is stored under key 0.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.GuildID); //GuildID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.GuildExp); //GuildExp
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.Guildpeople); //Guildpeople
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.UpShowNeedGold); //UpShowNeedGold
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.UpGuildSkillNeedGold); //UpGuildSkillNeedGold
            }

            // A later row with the same GuildID replaces the earlier one.
            dic[config.GuildID] = config;
        }
    }
}
