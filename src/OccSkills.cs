/*
 * Fills the static dic from the OccSkills table, keyed by ID: load passes the table to CsvHelper,
 * and OnLoaded clears dic and refills it from row index 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Icons, names and descriptions of a skill's four seals, keyed by skill id / 100.
/// </summary>
[System.Serializable]
public class OccSkills
{
    public int ID;
    public string sIcon1;
    public string sName1;
    public string sDesc1;
    public string sIcon2;
    public string sName2;
    public string sDesc2;
    public string sIcon3;
    public string sName3;
    public string sDesc3;
    public string sIcon4;
    public string sName4;
    public string sDesc4;

    public static Dictionary<int, OccSkills> dic = new Dictionary<int, OccSkills>();
    public static void load()
    {
        CsvHelper.ParseCSV("OccSkills", OnLoaded, true);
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
            var config = new OccSkills();

            // An ID that is blank or does not parse stays 0, so the row is stored under key 0.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            // Columns 1 to 12 hold the four seals in turn, three cells each: seal n's icon, name
            // and description sit at columns 3n-2, 3n-1 and 3n, so seal 3 uses columns 7, 8 and 9.
            if (str.Length > 1)
            {
                config.sIcon1 = str[1];
            }

            if (str.Length > 2)
            {
                config.sName1 = str[2];
            }

            if (str.Length > 3)
            {
                config.sDesc1 = str[3];
            }

            if (str.Length > 4)
            {
                config.sIcon2 = str[4];
            }

            if (str.Length > 5)
            {
                config.sName2 = str[5];
            }

            if (str.Length > 6)
            {
                config.sDesc2 = str[6];
            }

            if (str.Length > 7)
            {
                config.sIcon3 = str[7];
            }

            if (str.Length > 8)
            {
                config.sName3 = str[8];
            }

            if (str.Length > 9)
            {
                config.sDesc3 = str[9];
            }

            if (str.Length > 10)
            {
                config.sIcon4 = str[10];
            }

            if (str.Length > 11)
            {
                config.sName4 = str[11];
            }

            // A row cut short leaves the later seals' strings null, while cells that are present
            // but empty are kept as empty strings.
            if (str.Length > 12)
            {
                config.sDesc4 = str[12];
            }

            // A repeated ID replaces the earlier row.
            dic[config.ID] = config;
        }
    }
}
