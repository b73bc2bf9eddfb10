/*
 * Loads the story dialogue table into the static dic, keyed by ID, so a line's nextID can be
 * looked up there to reach the following line. load hands OnLoaded to the CSV parser, and OnLoaded
 * clears and rebuilds dic from the rows each time it runs.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One story dialogue line: text key, speaker icon, frame anchor and the next line.
/// </summary>
[System.Serializable]
public class StoryConfig
{
    public int ID;
    public string key;
    public string icon;
    public int anchor;
    public int nextID;

    public static Dictionary<int, StoryConfig> dic = new Dictionary<int, StoryConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("StoryConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped, so data starts at row 3.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new StoryConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.key = str[1];
            }

            if (str.Length > 2)
            {
                config.icon = str[2];
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.anchor);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.nextID);
            }

            // A repeated ID overwrites the earlier row, and a row with an empty or unparsable ID
            // is stored under key 0.
            dic[config.ID] = config;
        }
    }
}
