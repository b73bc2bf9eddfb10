using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// The "LoginInfo" config table: one setting a row, its key in the first column and its value in
/// the second, data from the fourth row as in the other tables. Get returns null for a key the
/// table does not hold.
/// </summary>
public class LoginInfo
{
    public static LoginInfo Instance = new LoginInfo();

    /// <summary>
    /// Names of the settings read by name.
    /// </summary>
    public static class MyLoginInfo
    {
        public const string RIP = "RIP";
    }

    private Dictionary<string, string> m_Values = new Dictionary<string, string>();

    public void Init()
    {
        CsvHelper.ParseCSV("LoginInfo", OnLoaded, true);
    }

    void OnLoaded(List<CsvRow> rows)
    {
        m_Values.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            CsvRow row = rows[i];
            if (row.Count < 2 || string.IsNullOrEmpty(row[0]))
                continue;
            m_Values[row[0]] = row[1];
        }
    }

    public string Get(string key)
    {
        string value;
        if (key != null && m_Values.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Whether the gated features show: only the value "0" closes them, as with the other
    /// switches of this table.
    /// </summary>
    public bool sluiceOpen
    {
        get { return Get("SluiceOpen") != "0"; }
    }
}
