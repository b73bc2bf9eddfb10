/*
 * Reads the MonsterConfig sheet into MonsterConfig.dic, one entry per monster type id, holding
 * each type's level, experience, AI type, stats, defences, movement, patrol and drop values. load
 * gives CsvHelper OnLoaded as the callback. OnLoaded clears dic and rebuilds it from the rows,
 * parsing each column into the field at the same position. dic is public and static, so readers
 * see an empty map until OnLoaded has run.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

/// <summary>
/// One monster type: name, level, AI and combat values, looked up by monster type.
/// </summary>
[System.Serializable]
public class MonsterConfig
{
    /// <summary>
    /// Column 0, and the key in dic; the fields below follow the sheet's columns 1 to 31 in
    /// declaration order.
    /// </summary>
    public int ID;
    public string name;
    public int level;
    public int baseExp;
    public int baseAiType;
    public int MaxHP;
    public int MaxMP;
    /// <summary>
    /// The float fields parse with the invariant culture, while the int fields use the current
    /// culture.
    /// </summary>
    public float pow;
    public int hitRate;
    public int dodge;
    public int defPhysic;
    public int defIce;
    public int defFire;
    public int defThunder;
    public int defPoision;
    public float FoeceBackResistance;
    public float range;
    public float attackInterval;
    public float randomAttack;
    public float viewRange;
    public int attackType;
    public int callSupport;
    public float RunSpeed;
    public float WalkSpeed;
    public int backWhenLoseTarget;
    public int patrolRange;
    public float Patrol;
    public float randomPatrol;
    public int BossBloodBarNum;
    public int DROPID;
    public int DropMoneyRandom;
    public float DropMoneyRate;

    /// <summary>
    /// Shared by all callers and rebuilt whole on each OnLoaded call, so ids dropped from the sheet
    /// disappear, while objects already taken from the old map are left as they were.
    /// </summary>
    public static Dictionary<int, MonsterConfig> dic = new Dictionary<int, MonsterConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("MonsterConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Rows at index 0 to 2 are skipped; data begins at index 3.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            // A row with no cells is skipped, but a row with cells and a blank id still gets an
            // entry, under ID 0.
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new MonsterConfig();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // A blank id cell leaves ID at its default 0, and an unparsable one is set to 0 by
                // TryParse.
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                // The name is copied as it is, empty string included; it stays null only when the
                // row has a single cell.
                config.name = str[1];
            }

            // Blank cells are not parsed, and when trailing columns are missing the Length checks
            // leave the remaining fields at 0.
            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.level);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.baseExp);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.baseAiType);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.MaxHP);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.MaxMP);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                // With NumberStyles.Float and the invariant culture, "1.5" gives 1.5 and "2e-1"
                // gives 0.2. "1,5" fails because thousands separators are not allowed, and a
                // failed parse leaves the field at 0.
                float.TryParse(str[7], NumberStyles.Float, CultureInfo.InvariantCulture, out config.pow);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                int.TryParse(str[8], out config.hitRate);
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out config.dodge);
            }

            if (str.Length > 10 && !string.IsNullOrEmpty(str[10]))
            {
                int.TryParse(str[10], out config.defPhysic);
            }

            if (str.Length > 11 && !string.IsNullOrEmpty(str[11]))
            {
                int.TryParse(str[11], out config.defIce);
            }

            if (str.Length > 12 && !string.IsNullOrEmpty(str[12]))
            {
                int.TryParse(str[12], out config.defFire);
            }

            if (str.Length > 13 && !string.IsNullOrEmpty(str[13]))
            {
                int.TryParse(str[13], out config.defThunder);
            }

            if (str.Length > 14 && !string.IsNullOrEmpty(str[14]))
            {
                int.TryParse(str[14], out config.defPoision);
            }

            if (str.Length > 15 && !string.IsNullOrEmpty(str[15]))
            {
                float.TryParse(str[15], NumberStyles.Float, CultureInfo.InvariantCulture, out config.FoeceBackResistance);
            }

            if (str.Length > 16 && !string.IsNullOrEmpty(str[16]))
            {
                float.TryParse(str[16], NumberStyles.Float, CultureInfo.InvariantCulture, out config.range);
            }

            if (str.Length > 17 && !string.IsNullOrEmpty(str[17]))
            {
                float.TryParse(str[17], NumberStyles.Float, CultureInfo.InvariantCulture, out config.attackInterval);
            }

            if (str.Length > 18 && !string.IsNullOrEmpty(str[18]))
            {
                float.TryParse(str[18], NumberStyles.Float, CultureInfo.InvariantCulture, out config.randomAttack);
            }

            if (str.Length > 19 && !string.IsNullOrEmpty(str[19]))
            {
                float.TryParse(str[19], NumberStyles.Float, CultureInfo.InvariantCulture, out config.viewRange);
            }

            if (str.Length > 20 && !string.IsNullOrEmpty(str[20]))
            {
                int.TryParse(str[20], out config.attackType);
            }

            if (str.Length > 21 && !string.IsNullOrEmpty(str[21]))
            {
                int.TryParse(str[21], out config.callSupport);
            }

            if (str.Length > 22 && !string.IsNullOrEmpty(str[22]))
            {
                float.TryParse(str[22], NumberStyles.Float, CultureInfo.InvariantCulture, out config.RunSpeed);
            }

            if (str.Length > 23 && !string.IsNullOrEmpty(str[23]))
            {
                float.TryParse(str[23], NumberStyles.Float, CultureInfo.InvariantCulture, out config.WalkSpeed);
            }

            if (str.Length > 24 && !string.IsNullOrEmpty(str[24]))
            {
                int.TryParse(str[24], out config.backWhenLoseTarget);
            }

            if (str.Length > 25 && !string.IsNullOrEmpty(str[25]))
            {
                int.TryParse(str[25], out config.patrolRange);
            }

            if (str.Length > 26 && !string.IsNullOrEmpty(str[26]))
            {
                float.TryParse(str[26], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Patrol);
            }

            if (str.Length > 27 && !string.IsNullOrEmpty(str[27]))
            {
                float.TryParse(str[27], NumberStyles.Float, CultureInfo.InvariantCulture, out config.randomPatrol);
            }

            if (str.Length > 28 && !string.IsNullOrEmpty(str[28]))
            {
                int.TryParse(str[28], out config.BossBloodBarNum);
            }

            if (str.Length > 29 && !string.IsNullOrEmpty(str[29]))
            {
                int.TryParse(str[29], out config.DROPID);
            }

            if (str.Length > 30 && !string.IsNullOrEmpty(str[30]))
            {
                int.TryParse(str[30], out config.DropMoneyRandom);
            }

            if (str.Length > 31 && !string.IsNullOrEmpty(str[31]))
            {
                // Column 31 is the last one read; any cells after it are ignored.
                float.TryParse(str[31], NumberStyles.Float, CultureInfo.InvariantCulture, out config.DropMoneyRate);
            }

            // A later row with the same ID overwrites the earlier one in dic.
            dic[config.ID] = config;
        }
    }
}
