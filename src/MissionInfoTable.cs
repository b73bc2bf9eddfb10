/*
 * Loads the MissionInfo sheet into a static map keyed by mission id and answers lookups from it.
 * Init gives CsvHelper OnLoaded as the parse callback. OnLoaded empties the map and refills it row
 * by row, so GetMissionInfo finds nothing until OnLoaded has run.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// The mission table: one MissionInfo per mission id.
/// </summary>
public class MissionInfoTable
{
    /// <summary>
    /// Static, so every MissionInfoTable instance and the static GetMissionInfo share this one map.
    /// </summary>
    static Dictionary<int, MissionInfo> s_Missions = new Dictionary<int, MissionInfo>();

    public void Init()
    {
        CsvHelper.ParseCSV("MissionInfo", OnLoaded, true);
    }

    static void OnLoaded(List<CsvRow> rows)
    {
        s_Missions.Clear();
        // Data starts at row index 3, so the first three rows are never read.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            // A blank or unparsable id cell leaves id at 0, so all such rows land under key 0.
            int id = 0;
            if (!string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out id);
            }
            MissionInfo info = new MissionInfo();

            if (str.Length > 1)
            {
                info.sName = str[1];
            }

            if (str.Length > 2)
            {
                info.sIcon = str[2];
            }

            // Each numeric column that is missing, blank or unparsable stays 0, because TryParse
            // writes 0 when it fails.
            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out info.nSmallType);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out info.nNpcId);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out info.nDestDynamicNpcId);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out info.nParam0);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                int.TryParse(str[7], out info.nParam1);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                int.TryParse(str[8], out info.nParam2);
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out info.nStoryFinish);
            }

            // A later row with the same id replaces the earlier one.
            s_Missions[id] = info;
        }
    }

    /// <summary>
    /// Null when the table has no such mission.
    /// </summary>
    public static MissionInfo GetMissionInfo(int nMissionID)
    {
        MissionInfo info;
        s_Missions.TryGetValue(nMissionID, out info);
        return info;
    }
}
