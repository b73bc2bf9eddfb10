/*
 * Loads the DropItemConfig CSV into a table from m_Id to m_Name, emptied and refilled on each
 * call; the first three rows and empty rows are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class DropItemConfig
{
    public int m_Id;
    public string m_Name;

	public static Dictionary<int, DropItemConfig> dic = new Dictionary<int, DropItemConfig>();

	public static void load()
	{
        CsvHelper.ParseCSV("DropItemConfig", OnLoaded, true);
	}

    public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for (int i = 3; i < rows.Count; i++)
		{
			var row = rows[i];
			var str = row.ToArray();
			if (str.Length<=0) {
                continue;
            }
			var config = new DropItemConfig();

			if(str.Length > 0 && !string.IsNullOrEmpty(str[0]))
			{
				int.TryParse(str[0],out config.m_Id); //m_Id
			}

			if(str.Length > 1)
			{
				config.m_Name = str[1]; //m_Name
			}

			// A repeated ID keeps the later row's name.
			dic[config.m_Id] = config;
		}
	}
};
