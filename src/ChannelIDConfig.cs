/*
 * Reads the ChannelIDConfig CSV table into the static dic, mapping each cp_id to a record that
 * also holds hccp_id.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class ChannelIDConfig
{
    public int cp_id;
    public int hccp_id;
    public static Dictionary<int, ChannelIDConfig> dic = new Dictionary<int, ChannelIDConfig>();
    public static void load() {
        CsvHelper.ParseCSV("ChannelIDConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            ChannelIDConfig info = new ChannelIDConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.cp_id);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.hccp_id);
            }
            // The table is keyed by cp_id, so a cp_id that appears twice keeps only the later
            // hccp_id, and an unreadable cp_id becomes key 0.
            dic[info.cp_id] = info;
        }
    }
}
