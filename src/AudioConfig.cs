/*
 * Loads the AudioConfig CSV table into the static dic keyed by m_Id, reading an id, a name, a
 * float volume and a byte flag from each row. load hands OnLoaded to CsvHelper.ParseCSV, which
 * calls it with the parsed rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

[System.Serializable]
public class AudioConfig
{
    public int m_Id;
    public string m_Name;
    public float m_Volume;
    public byte m_Is3D;
    public static Dictionary<int, AudioConfig> dic = new Dictionary<int, AudioConfig>();
    public static void load() {
        CsvHelper.ParseCSV("AudioConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            if (values.Length <= 0)
                continue;

            AudioConfig info = new AudioConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                int.TryParse(values[0], out info.m_Id);
            }
            if (values.Length > 1){
                info.m_Name = values[1];
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                // float.TryParse uses the invariant culture, so a decimal written with a period
                // reads the same under any locale.
                float.TryParse(values[2], NumberStyles.Float, CultureInfo.InvariantCulture, out info.m_Volume);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                // byte.TryParse accepts only 0 to 255, so "300" or "-1" fails and leaves m_Is3D at
                // 0.
                byte.TryParse(values[3], out info.m_Is3D);
            }
            // A repeated m_Id keeps only the last row.
            dic[info.m_Id] = info;
        }
    }
}
