using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One game server of the server list, keyed by its name. m_Page and m_NewPage are the page and
/// place (both from 1) in the full list and in the new-server list; NewServer 1 puts it in the
/// latter. m_IsDns 0 means IP is an address, otherwise a host name to resolve.
/// </summary>
[System.Serializable]
public class ServerConfig
{
    public string name;
    public int m_serverid;
    public string IP;
    public int port;
    public int m_IsDns;
    public int[] m_Page;
    public int NewServer;
    public int[] m_NewPage;

    public static Dictionary<string, ServerConfig> dic = new Dictionary<string, ServerConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("ServerConfig", OnLoaded, true);
    }

    /// <summary>
    /// Reads the table at once, for the GM tool, which runs without the config download.
    /// </summary>
    public static void Init()
    {
        CsvHelper.ParseCSV("ServerConfig", OnLoaded, false);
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
            var config = new ServerConfig();

            if (str.Length > 0)
            {
                config.name = str[0];
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.m_serverid);
            }

            if (str.Length > 2)
            {
                config.IP = str[2];
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.port);
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.m_IsDns);
            }

            if (str.Length > 5)
            {
                config.m_Page = CsvHelper.ToIntArray(str[5]);
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.NewServer);
            }

            if (str.Length > 7)
            {
                config.m_NewPage = CsvHelper.ToIntArray(str[7]);
            }

            dic[config.name] = config;
        }
    }
}
