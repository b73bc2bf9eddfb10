/*
 * Loads the SkillTraining table into the static dic keyed by ID, with the same row loop as the
 * other table loaders: the first three rows are skipped, empty rows are dropped, and columns 0 to
 * 7 fill the fields in order.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

/// <summary>
/// One talent training entry: the attribute it raises and its growth numbers.
/// </summary>
[System.Serializable]
public class SkillTraining
{
    public int ID;
    public int AttrIndex;
    public float NumA;
    public float NumB;
    public float NumC;
    public float CoefWorrior;
    public float CoefArcher;
    public float CoefMage;

    public static Dictionary<int, SkillTraining> dic = new Dictionary<int, SkillTraining>();
    public static void load()
    {
        CsvHelper.ParseCSV("SkillTraining", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new SkillTraining();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                // AttrIndex is stored as a raw integer; nothing here checks it against any
                // attribute list.
                int.TryParse(str[1], out config.AttrIndex);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                // Parsing with InvariantCulture means a value such as 1.5 reads as one and a half
                // on every device, even where the locale uses a comma as the decimal separator; a
                // value that fails to parse sets the field to 0.
                float.TryParse(str[2], NumberStyles.Float, CultureInfo.InvariantCulture, out config.NumA);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                float.TryParse(str[3], NumberStyles.Float, CultureInfo.InvariantCulture, out config.NumB);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                float.TryParse(str[4], NumberStyles.Float, CultureInfo.InvariantCulture, out config.NumC);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                // Columns 5 to 7 fill CoefWorrior, CoefArcher and CoefMage; a row that ends early
                // leaves the rest at 0.
                float.TryParse(str[5], NumberStyles.Float, CultureInfo.InvariantCulture, out config.CoefWorrior);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                float.TryParse(str[6], NumberStyles.Float, CultureInfo.InvariantCulture, out config.CoefArcher);
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                float.TryParse(str[7], NumberStyles.Float, CultureInfo.InvariantCulture, out config.CoefMage);
            }

            // A later row with the same ID replaces the earlier one.
            dic[config.ID] = config;
        }
    }
}
