/*
 * Loads the SceneMonsterConfig CSV into CopyMonsterInfo records keyed by copy ID, each holding
 * monster IDs and monster counts split from colon-separated cells. load passes OnLoaded to
 * CsvHelper.ParseCSV as its callback, and OnLoaded builds one record per non-empty row from the
 * fourth on.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class CopyMonsterInfo
{
    public int m_nCopyID;
    public List<int> m_MonsterID;
    public List<int> m_MonsterNum;

    /// <summary>
    /// Both lists start empty so OnLoaded can append to them directly.
    /// </summary>
    public CopyMonsterInfo()
    {
        m_nCopyID = 0;
        m_MonsterID = new List<int>();
        m_MonsterNum = new List<int>();
    }
}
[System.Serializable]
public class CopyMonsterConfig
{
    public static Dictionary<int, CopyMonsterInfo> dic = new Dictionary<int, CopyMonsterInfo>();
    public static void load()
    {
        CsvHelper.ParseCSV("SceneMonsterConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // dic is not cleared here, so on a second load, entries from the first remain unless a row
        // with the same copy ID replaces them.
        for (int i = 3; i < rows.Count; i++)
        {
            var row = rows[i];
            var str = row.ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new CopyMonsterInfo();

            // Columns 1 and 2 missing from a shorter row leave their lists empty.
            if (!string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.m_nCopyID); //m_nCopyID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                char[] splitChar = { ':' };
                // Parts that are 0 or fail to parse are dropped; for example, "101::0:x:102" gives
                // [101, 102]. The two lists are filtered separately and can differ in length.
                string[] tempStr = str[1].Split(splitChar);
                foreach(string temp in tempStr)
                {
                    int id = 0;
                    int.TryParse(temp, out id);
                    if (id !=0)
                    {
                        config.m_MonsterID.Add(id);
                    }
                }
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                char[] splitChar = { ':' };
                string[] tempStr = str[2].Split(splitChar);
                foreach (string temp in tempStr)
                {
                    int id = 0;
                    int.TryParse(temp, out id);
                    if (id != 0)
                    {
                        // The same rule means a count written as 0 is not kept.
                        config.m_MonsterNum.Add(id);
                    }
                }
            }

            dic[config.m_nCopyID] = config;
        }
    }
}
