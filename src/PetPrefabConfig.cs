/*
 * Maps m_Id to m_Name from the PetPrefabConfig table. OnLoaded, registered by load with
 * CsvHelper.ParseCSV, clears dic and adds one entry per row after the first three, with a repeated
 * m_Id keeping the last row.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PetPrefabConfig 
{
    public int m_Id;
    public string m_Name;


    public static void load()
	{
		CsvHelper.ParseCSV("PetPrefabConfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetPrefabConfig config = new PetPrefabConfig();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.m_Id);
			if(values.Length > 1)
                config.m_Name = values[1];

			dic[config.m_Id] = config;
		}
	}

	public static Dictionary<int, PetPrefabConfig> dic = new Dictionary<int,PetPrefabConfig>();
}
