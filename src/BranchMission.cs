/*
 * Reads the BranchMission CSV table into the static dic keyed by MissionId. load gives OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded clears dic, skips rows 0 to 2 and reads sixteen columns by
 * position. Reward and NextMissions are lists read through CsvHelper.ToIntArray, and every other
 * number is a single int.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class BranchMission
{
    public int MissionId;
    public int OpenLevel;
    public int GroupID;
    public int ParentMission;
    public int MissionType;
    public int TargetCondition;
    public int TargetCondition2;
    public int TargetCount;
    public int[] Reward;
    public int[] NextMissions;
    public string MissionName;
    public string MissionDes;
    public string TargetName;
    public int ActionType;
    public int ActionNum;
    public string GiftIcon;
    public static Dictionary<int, BranchMission> dic = new Dictionary<int, BranchMission>();
    public static void load() {
        CsvHelper.ParseCSV("BranchMission", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The row at index 3 is the first one turned into a record.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            BranchMission info = new BranchMission();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.MissionId);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.OpenLevel);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.GroupID);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.ParentMission);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.MissionType);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.TargetCondition);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                int.TryParse(values[6], out info.TargetCondition2);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                int.TryParse(values[7], out info.TargetCount);
            }
            if (values.Length > 8){
                // Reward and NextMissions are set only when the row reaches columns 8 and 9;
                // otherwise they stay null.
                info.Reward = CsvHelper.ToIntArray(values[8]);
            }
            if (values.Length > 9){
                info.NextMissions = CsvHelper.ToIntArray(values[9]);
            }
            if (values.Length > 10){
                // The three text columns, 10 to 12, are stored as they are, without an empty
                // check.
                info.MissionName = values[10];
            }
            if (values.Length > 11){
                info.MissionDes = values[11];
            }
            if (values.Length > 12){
                info.TargetName = values[12];
            }
            if (values.Length > 13 && !string.IsNullOrEmpty(values[13])){
                // ActionType and ActionNum come from columns 13 and 14 and default to 0 when the
                // cell is empty or not numeric.
                int.TryParse(values[13], out info.ActionType);
            }
            if (values.Length > 14 && !string.IsNullOrEmpty(values[14])){
                int.TryParse(values[14], out info.ActionNum);
            }
            if (values.Length > 15){
                info.GiftIcon = values[15];
            }
            // The last row with a given MissionId wins, and rows whose id cell is empty or
            // unreadable all share key 0.
            dic[info.MissionId] = info;
        }
    }
}
