/*
 * Fills the static dic from the OrnamentsSuit table, keyed by ID: load passes the table to
 * CsvHelper, and OnLoaded clears dic and refills it from row index 3 on, each row giving a level
 * and two type and value attribute pairs.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One ornament strengthening tier: the level it needs and the attributes it adds (-1 for none).
/// </summary>
[System.Serializable]
public class OrnamentsSuit
{
    public int ID;
    public int StrengthenLV;
    public int AttributeType1;
    public int Numerical1;
    public int AttributeType2;
    public int Numerical2;

    public static Dictionary<int, OrnamentsSuit> dic = new Dictionary<int, OrnamentsSuit>();
    public static void load()
    {
        CsvHelper.ParseCSV("OrnamentsSuit", OnLoaded, true);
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
            var config = new OrnamentsSuit();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.StrengthenLV);
            }

            if (str.Length > 2 && !string.IsNullOrEmpty(str[2]))
            {
                // Columns 2 and 3 form the first pair and columns 4 and 5 the second; a type cell
                // reading -1 parses to -1, but a blank cell skips the parse and leaves 0, not -1.
                int.TryParse(str[2], out config.AttributeType1);
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.Numerical1);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.AttributeType2);
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.Numerical2);
            }

            // A repeated ID replaces the earlier tier.
            dic[config.ID] = config;
        }
    }
}
