/*
 * Loads the announcement display table into m_ShowMessage, keyed by the combined type and subtype
 * rather than by a single column. load passes OnLoaded to the CSV parser, which clears the map and
 * rebuilds it from row 3 on.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// How a server announcement is shown: its text key, where (nPlaytype 0 chat, 1 marquee, 2 both)
/// and the marquee style. Keyed by the announcement type and subtype, combined as KeyValue does.
/// </summary>
[System.Serializable]
public class TopShowMessage
{
    public int nType;
    public int nSubType;
    public string str;
    public int nPlaytype;
    public int nPlaystyle;
    public int nplayindex;

    public static Dictionary<int, TopShowMessage> m_ShowMessage = new Dictionary<int, TopShowMessage>();
    public static void load()
    {
        CsvHelper.ParseCSV("TopShowMessage", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        m_ShowMessage.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var cell = rows[i].ToArray();
            if (cell.Length <= 0)
            {
                continue;
            }
            var config = new TopShowMessage();

            // An empty numeric cell keeps 0, and TryParse also sets the field to 0 when the text
            // fails to parse.
            if (cell.Length > 0 && !string.IsNullOrEmpty(cell[0]))
            {
                int.TryParse(cell[0], out config.nType);
            }

            if (cell.Length > 1 && !string.IsNullOrEmpty(cell[1]))
            {
                int.TryParse(cell[1], out config.nSubType);
            }

            if (cell.Length > 2)
            {
                config.str = cell[2];
            }

            if (cell.Length > 3 && !string.IsNullOrEmpty(cell[3]))
            {
                int.TryParse(cell[3], out config.nPlaytype);
            }

            if (cell.Length > 4 && !string.IsNullOrEmpty(cell[4]))
            {
                int.TryParse(cell[4], out config.nPlaystyle);
            }

            if (cell.Length > 5 && !string.IsNullOrEmpty(cell[5]))
            {
                int.TryParse(cell[5], out config.nplayindex);
            }

            // nType is cast to byte first, so a type of 256 maps the same as 0. When two rows
            // share the same combined key, only the later one is kept.
            m_ShowMessage[new KeyValue((byte)config.nType, config.nSubType).nKey] = config;
        }
    }
}
