/*
 * Builds a two-level lookup of system mail text keys: dic maps a mail type to a map of subtype to
 * the Message row holding strKey.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Text key of a system mail, looked up by mail type and then by its subtype.
/// </summary>
[System.Serializable]
public class Message
{
    public int nType;
    public int nSubType;
    public string strKey;

    public static Dictionary<int, Dictionary<int, Message>> dic = new Dictionary<int, Dictionary<int, Message>>();
    public static void load()
    {
        CsvHelper.ParseCSV("Message", OnLoaded, true);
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
            var config = new Message();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.nType);
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.nSubType);
            }

            if (str.Length > 2)
            {
                config.strKey = str[2];
            }

            // The inner map is made the first time a type appears; rows (1,2,a) and (1,3,b) both
            // end up under dic[1], at subtypes 2 and 3.
            Dictionary<int, Message> subTypes;
            if (!dic.TryGetValue(config.nType, out subTypes))
            {
                subTypes = new Dictionary<int, Message>();
                dic[config.nType] = subTypes;
            }
            // A repeated type and subtype pair keeps only the later row; blank numbers fall back
            // to 0.
            subTypes[config.nSubType] = config;
        }
    }
}
