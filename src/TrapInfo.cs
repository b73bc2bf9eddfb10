/*
 * Loads the trap table into the static dic, keyed by nTrapId, with one TrapInfo for each row from
 * row 3 on. load passes OnLoaded to the CSV parser, and each call of OnLoaded clears dic before
 * refilling it, so a reload drops any trap missing from the new rows. Columns 0 to 23 map to the
 * fields in the order they are declared.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

/// <summary>
/// One trap: its logic, timing, damage, buffs, effects and area.
/// </summary>
[System.Serializable]
public class TrapInfo
{
    /// <summary>
    /// This is the key in dic. An empty or unparsable id gives 0, and a repeated id keeps the last
    /// row.
    /// </summary>
    public int nTrapId;
    public int nType;
    public int nSubType;
    /// <summary>
    /// TrapLogicManager.GetLogicByID only knows TRAPLOGIC_SKILL and TRAPLOGIC_OBJ and gives null
    /// for any other id.
    /// </summary>
    public int nLogicId;
    public int nCount;
    public int nFriend;
    public float fActiveTime;
    public float fContinueTime;
    public float fInvental;
    public int nActiveCount;
    public float fDist;
    public float fDegree;
    public int nDamageType;
    public float fFirstDam;
    public float fDamagePer;
    public float fDamage;
    public int nBuffId0;
    public int nBuffId1;
    public int nBuffId2;
    public int nBuffId3;
    public int nFBuff0;
    public int nFBuff1;
    public int nSt_eff;
    public int nEnd_eff;

    public static Dictionary<int, TrapInfo> dic = new Dictionary<int, TrapInfo>();
    public static void load()
    {
        CsvHelper.ParseCSV("TrapInfo", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            // A row with no cells is skipped. A shorter row leaves its missing trailing fields at
            // 0.
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new TrapInfo();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // TryParse sets the field to 0 when the text isn't a whole number, so 12.0 gives 0
                // and a bad cell reads like an empty one.
                int.TryParse(str[0], out config.nTrapId);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.nType);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.nSubType);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.nLogicId);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.nCount);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.nFriend);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                // Floats are read with the invariant culture, so 1.5 parses as one and a half even
                // on a device whose locale writes decimals with a comma.
                float.TryParse(str[6], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fActiveTime);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                float.TryParse(str[7], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fContinueTime);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                float.TryParse(str[8], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fInvental);
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out config.nActiveCount);
            }

            if (str.Length > 10 && !string.IsNullOrEmpty(str[10]))
            {
                float.TryParse(str[10], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fDist);
            }

            if (str.Length > 11 && !string.IsNullOrEmpty(str[11]))
            {
                float.TryParse(str[11], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fDegree);
            }

            if (str.Length > 12 && !string.IsNullOrEmpty(str[12]))
            {
                int.TryParse(str[12], out config.nDamageType);
            }

            // fFirstDam, fDamagePer and fDamage come from columns 13 to 15, each read as a float
            // the same way.
            if (str.Length > 13 && !string.IsNullOrEmpty(str[13]))
            {
                float.TryParse(str[13], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fFirstDam);
            }

            if (str.Length > 14 && !string.IsNullOrEmpty(str[14]))
            {
                float.TryParse(str[14], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fDamagePer);
            }

            if (str.Length > 15 && !string.IsNullOrEmpty(str[15]))
            {
                float.TryParse(str[15], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fDamage);
            }

            if (str.Length > 16 && !string.IsNullOrEmpty(str[16]))
            {
                // Four buff id columns, 16 to 19, are followed by two more at 20 and 21. An empty
                // cell leaves the id at 0.
                int.TryParse(str[16], out config.nBuffId0);
            }

            if (str.Length > 17 && !string.IsNullOrEmpty(str[17]))
            {
                int.TryParse(str[17], out config.nBuffId1);
            }

            if (str.Length > 18 && !string.IsNullOrEmpty(str[18]))
            {
                int.TryParse(str[18], out config.nBuffId2);
            }

            if (str.Length > 19 && !string.IsNullOrEmpty(str[19]))
            {
                int.TryParse(str[19], out config.nBuffId3);
            }

            if (str.Length > 20 && !string.IsNullOrEmpty(str[20]))
            {
                int.TryParse(str[20], out config.nFBuff0);
            }

            if (str.Length > 21 && !string.IsNullOrEmpty(str[21]))
            {
                int.TryParse(str[21], out config.nFBuff1);
            }

            if (str.Length > 22 && !string.IsNullOrEmpty(str[22]))
            {
                // Effect ids come from columns 22 and 23. A row with only 22 cells leaves both at
                // 0.
                int.TryParse(str[22], out config.nSt_eff);
            }

            if (str.Length > 23 && !string.IsNullOrEmpty(str[23]))
            {
                int.TryParse(str[23], out config.nEnd_eff);
            }

            // The whole row is built before it is stored, so a row that parses only partly still
            // replaces any earlier entry with the same id.
            dic[config.nTrapId] = config;
        }
    }
}
