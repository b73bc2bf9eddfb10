/*
 * Loads the ChallengeMonsterConfig CSV table into the static dic keyed by m_nMakeID. After three
 * leading columns, each row holds four groups of four integers, stored in the m_nMonsterID,
 * m_nMonsterObj, m_nMonsterPos and m_nMonsterNum fields with suffixes 1 to 4. OnLoaded is handed
 * the rows by CsvHelper.ParseCSV and reads every column with the same empty check and
 * int.TryParse.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class ChallengeMonsterConfig
{
    public int m_nMakeID;
    public int m_nRequirement;
    public int m_nRequireNum;
    /// <summary>
    /// Group n starts at column 3 + 4 × (n − 1): group 1 at column 3, group 2 at 7, group 3 at 11
    /// and group 4 at 15.
    /// </summary>
    public int m_nMonsterID1;
    public int m_nMonsterObj1;
    public int m_nMonsterPos1;
    public int m_nMonsterNum1;
    public int m_nMonsterID2;
    public int m_nMonsterObj2;
    public int m_nMonsterPos2;
    public int m_nMonsterNum2;
    public int m_nMonsterID3;
    public int m_nMonsterObj3;
    public int m_nMonsterPos3;
    public int m_nMonsterNum3;
    public int m_nMonsterID4;
    public int m_nMonsterObj4;
    public int m_nMonsterPos4;
    public int m_nMonsterNum4;
    public static Dictionary<int, ChallengeMonsterConfig> dic = new Dictionary<int, ChallengeMonsterConfig>();
    public static void load() {
        CsvHelper.ParseCSV("ChallengeMonsterConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped, so the fourth row of the table is the first record.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            ChallengeMonsterConfig info = new ChallengeMonsterConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                // An empty or non-numeric id cell leaves m_nMakeID at 0.
                int.TryParse(values[0], out info.m_nMakeID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.m_nRequirement);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.m_nRequireNum);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.m_nMonsterID1);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.m_nMonsterObj1);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.m_nMonsterPos1);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                int.TryParse(values[6], out info.m_nMonsterNum1);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                // Group 2 uses columns 7 to 10. A row of 11 cells fills groups 1 and 2 only,
                // leaving every field of groups 3 and 4 at 0.
                int.TryParse(values[7], out info.m_nMonsterID2);
            }
            if (values.Length > 8 && !string.IsNullOrEmpty(values[8])){
                int.TryParse(values[8], out info.m_nMonsterObj2);
            }
            if (values.Length > 9 && !string.IsNullOrEmpty(values[9])){
                int.TryParse(values[9], out info.m_nMonsterPos2);
            }
            if (values.Length > 10 && !string.IsNullOrEmpty(values[10])){
                int.TryParse(values[10], out info.m_nMonsterNum2);
            }
            if (values.Length > 11 && !string.IsNullOrEmpty(values[11])){
                int.TryParse(values[11], out info.m_nMonsterID3);
            }
            if (values.Length > 12 && !string.IsNullOrEmpty(values[12])){
                int.TryParse(values[12], out info.m_nMonsterObj3);
            }
            if (values.Length > 13 && !string.IsNullOrEmpty(values[13])){
                int.TryParse(values[13], out info.m_nMonsterPos3);
            }
            if (values.Length > 14 && !string.IsNullOrEmpty(values[14])){
                int.TryParse(values[14], out info.m_nMonsterNum3);
            }
            if (values.Length > 15 && !string.IsNullOrEmpty(values[15])){
                // Group 4, the last group, covers columns 15 to 18, and cells after column 18 are
                // ignored.
                int.TryParse(values[15], out info.m_nMonsterID4);
            }
            if (values.Length > 16 && !string.IsNullOrEmpty(values[16])){
                int.TryParse(values[16], out info.m_nMonsterObj4);
            }
            if (values.Length > 17 && !string.IsNullOrEmpty(values[17])){
                int.TryParse(values[17], out info.m_nMonsterPos4);
            }
            if (values.Length > 18 && !string.IsNullOrEmpty(values[18])){
                int.TryParse(values[18], out info.m_nMonsterNum4);
            }
            // A repeated m_nMakeID keeps only the last row, and rows with unreadable ids share key
            // 0.
            dic[info.m_nMakeID] = info;
        }
    }
}
