/*
 * Reads the ChallengeConfig CSV table into the static dic keyed by ID. load registers OnLoaded
 * with CsvHelper.ParseCSV. OnLoaded empties dic, skips rows 0 to 2 and fills twenty columns by
 * position: nineteen integer columns and one int list, m_nTimeMonster. Every integer defaults to 0
 * when its cell is missing, empty or not a number.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class ChallengeConfig
{
    public int ID;
    public int m_nCopyID;
    public int m_nWaveID;
    public int m_nStrategyPoint;
    public int m_nExp;
    public int m_nCourageMedal;
    public int m_nSPCostFront;
    public int m_nSPCostRecover;
    public int m_nSPCostImmunity;
    public int m_nSPCostBomb;
    public int m_nSPCostAtk;
    /// <summary>
    /// m_nWave1 to m_nWave7 are separate fields read from columns 11 to 17 in order. Because
    /// columns are read by position, a column inserted among them shifts every later index in
    /// OnLoaded.
    /// </summary>
    public int m_nWave1;
    public int m_nWave2;
    public int m_nWave3;
    public int m_nWave4;
    public int m_nWave5;
    public int m_nWave6;
    public int m_nWave7;
    public int[] m_nTimeMonster;
    public int m_nFirstClearGem;
    public static Dictionary<int, ChallengeConfig> dic = new Dictionary<int, ChallengeConfig>();
    public static void load() {
        CsvHelper.ParseCSV("ChallengeConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows 0 to 2 are skipped, so a table with three rows or fewer leaves dic empty.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            ChallengeConfig info = new ChallengeConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.ID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.m_nCopyID);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.m_nWaveID);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.m_nStrategyPoint);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.m_nExp);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.m_nCourageMedal);
            }
            if (values.Length > 6 && !string.IsNullOrEmpty(values[6])){
                // The five SP cost fields come from columns 6 to 10, and each is 0 when its cell
                // is empty or not a number.
                int.TryParse(values[6], out info.m_nSPCostFront);
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                int.TryParse(values[7], out info.m_nSPCostRecover);
            }
            if (values.Length > 8 && !string.IsNullOrEmpty(values[8])){
                int.TryParse(values[8], out info.m_nSPCostImmunity);
            }
            if (values.Length > 9 && !string.IsNullOrEmpty(values[9])){
                int.TryParse(values[9], out info.m_nSPCostBomb);
            }
            if (values.Length > 10 && !string.IsNullOrEmpty(values[10])){
                int.TryParse(values[10], out info.m_nSPCostAtk);
            }
            if (values.Length > 11 && !string.IsNullOrEmpty(values[11])){
                int.TryParse(values[11], out info.m_nWave1);
            }
            if (values.Length > 12 && !string.IsNullOrEmpty(values[12])){
                // Example: a row of 12 cells fills ID through m_nWave1 (column 11), leaves
                // m_nWave2 onward at 0 and leaves m_nTimeMonster null.
                int.TryParse(values[12], out info.m_nWave2);
            }
            if (values.Length > 13 && !string.IsNullOrEmpty(values[13])){
                int.TryParse(values[13], out info.m_nWave3);
            }
            if (values.Length > 14 && !string.IsNullOrEmpty(values[14])){
                int.TryParse(values[14], out info.m_nWave4);
            }
            if (values.Length > 15 && !string.IsNullOrEmpty(values[15])){
                int.TryParse(values[15], out info.m_nWave5);
            }
            if (values.Length > 16 && !string.IsNullOrEmpty(values[16])){
                int.TryParse(values[16], out info.m_nWave6);
            }
            if (values.Length > 17 && !string.IsNullOrEmpty(values[17])){
                int.TryParse(values[17], out info.m_nWave7);
            }
            if (values.Length > 18){
                // m_nTimeMonster is the only list column here, and it stays null when the row has
                // 18 cells or fewer.
                info.m_nTimeMonster = CsvHelper.ToIntArray(values[18]);
            }
            if (values.Length > 19 && !string.IsNullOrEmpty(values[19])){
                // m_nFirstClearGem, in column 19, is the last cell read, and any extra cells are
                // ignored.
                int.TryParse(values[19], out info.m_nFirstClearGem);
            }
            // Indexer assignment means a repeated ID replaces the earlier entry, and an unreadable
            // ID cell gives key 0.
            dic[info.ID] = info;
        }
    }
}
