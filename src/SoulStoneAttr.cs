/*
 * Loads the SoulStoneAttr table into the static dic, keyed by SoulID rather than a separate ID
 * column. Each data row from the fourth on fills 29 fields by position: six integers in columns 0
 * to 5, twelve per-level values as floats in columns 6 to 17, and eleven per-level experience
 * integers in columns 18 to 28. A cell that is blank, missing or fails to parse leaves its field
 * at 0.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

/// <summary>
/// One soul stone, keyed by its item id: quality, attribute, the value and experience per level (1 to 12), and what converting to it needs.
/// </summary>
[System.Serializable]
public class SoulStoneAttr
{
    public int SoulID;
    public int Quality;
    public int AttrType;
    public int NeedNum;
    public int NeedLv;
    public int Exp;
    /// <summary>
    /// BaseNum is the level 1 value and NumNN the level NN value; level n sits in column n + 5, so
    /// level 1 is column 6 and level 12 is column 17.
    /// </summary>
    public float BaseNum;
    public float Num02;
    public float Num03;
    public float Num04;
    public float Num05;
    public float Num06;
    public float Num07;
    public float Num08;
    public float Num09;
    public float Num10;
    public float Num11;
    public float Num12;
    /// <summary>
    /// The experience run has no level 1 entry: level n sits in column n + 16, so Exp02 is column
    /// 18 and Exp12 is column 28.
    /// </summary>
    public int Exp02;
    public int Exp03;
    public int Exp04;
    public int Exp05;
    public int Exp06;
    public int Exp07;
    public int Exp08;
    public int Exp09;
    public int Exp10;
    public int Exp11;
    public int Exp12;

    /// <summary>
    /// Shared static table; OnLoaded clears and refills this same instance.
    /// </summary>
    public static Dictionary<int, SoulStoneAttr> dic = new Dictionary<int, SoulStoneAttr>();
    public static void load()
    {
        CsvHelper.ParseCSV("SoulStoneAttr", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // The loop starts at index 3, so the first three rows of the table never become entries.
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            // A row with no cells is skipped, but a row with cells and a blank first column is
            // still stored, under SoulID 0.
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SoulStoneAttr();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                // A SoulID that fails to parse also becomes 0 and so shares that key with the
                // blank ones.
                int.TryParse(str[0], out config.SoulID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.Quality);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                int.TryParse(str[2], out config.AttrType);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                // NeedNum and NeedLv, columns 3 and 4, are stored as read; nothing here checks
                // them against Quality or AttrType.
                int.TryParse(str[3], out config.NeedNum);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.NeedLv);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.Exp);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                // Float columns use InvariantCulture, so a value like 2.5 reads the same whatever
                // the device locale.
                float.TryParse(str[6], NumberStyles.Float, CultureInfo.InvariantCulture, out config.BaseNum);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                float.TryParse(str[7], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num02);
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                float.TryParse(str[8], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num03);
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                float.TryParse(str[9], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num04);
            }

            if (str.Length > 10 && !string.IsNullOrEmpty(str[10]))
            {
                float.TryParse(str[10], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num05);
            }

            if (str.Length > 11 && !string.IsNullOrEmpty(str[11]))
            {
                float.TryParse(str[11], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num06);
            }

            if (str.Length > 12 && !string.IsNullOrEmpty(str[12]))
            {
                float.TryParse(str[12], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num07);
            }

            if (str.Length > 13 && !string.IsNullOrEmpty(str[13]))
            {
                float.TryParse(str[13], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num08);
            }

            if (str.Length > 14 && !string.IsNullOrEmpty(str[14]))
            {
                float.TryParse(str[14], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num09);
            }

            if (str.Length > 15 && !string.IsNullOrEmpty(str[15]))
            {
                float.TryParse(str[15], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num10);
            }

            if (str.Length > 16 && !string.IsNullOrEmpty(str[16]))
            {
                float.TryParse(str[16], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num11);
            }

            if (str.Length > 17 && !string.IsNullOrEmpty(str[17]))
            {
                // Level 12 value: column 17, the last float column; a row that ends before it
                // leaves Num12 at 0.
                float.TryParse(str[17], NumberStyles.Float, CultureInfo.InvariantCulture, out config.Num12);
            }

            if (str.Length > 18 && !string.IsNullOrEmpty(str[18]))
            {
                // Experience columns parse as int, so a cell such as 12.5 fails TryParse and the
                // field becomes 0.
                int.TryParse(str[18], out config.Exp02);
            }

            if (str.Length > 19 && !string.IsNullOrEmpty(str[19]))
            {
                int.TryParse(str[19], out config.Exp03);
            }

            if (str.Length > 20 && !string.IsNullOrEmpty(str[20]))
            {
                int.TryParse(str[20], out config.Exp04);
            }

            if (str.Length > 21 && !string.IsNullOrEmpty(str[21]))
            {
                int.TryParse(str[21], out config.Exp05);
            }

            if (str.Length > 22 && !string.IsNullOrEmpty(str[22]))
            {
                int.TryParse(str[22], out config.Exp06);
            }

            if (str.Length > 23 && !string.IsNullOrEmpty(str[23]))
            {
                int.TryParse(str[23], out config.Exp07);
            }

            if (str.Length > 24 && !string.IsNullOrEmpty(str[24]))
            {
                int.TryParse(str[24], out config.Exp08);
            }

            if (str.Length > 25 && !string.IsNullOrEmpty(str[25]))
            {
                int.TryParse(str[25], out config.Exp09);
            }

            if (str.Length > 26 && !string.IsNullOrEmpty(str[26]))
            {
                int.TryParse(str[26], out config.Exp10);
            }

            if (str.Length > 27 && !string.IsNullOrEmpty(str[27]))
            {
                int.TryParse(str[27], out config.Exp11);
            }

            if (str.Length > 28 && !string.IsNullOrEmpty(str[28]))
            {
                // Column 28 is the last one read; any later columns are ignored.
                int.TryParse(str[28], out config.Exp12);
            }

            // Keyed by SoulID, so a repeated SoulID keeps only the values of its last row.
            dic[config.SoulID] = config;
        }
    }
}
