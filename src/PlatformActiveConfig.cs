/*
 * Builds dic, keyed by Platform, from the PlatformActiveConfig table. load hands OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded clears dic and turns each row after the first three into one entry,
 * with columns 1 to 3 read as lists and the rest as single values.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PlatformActiveConfig 
{
    public int Platform;
    public int[] ActiveType;
    public int[] GiftType;
    public string[] Name;
    public string Icon;
    public string PlatformName;


    public static void load()
	{
		CsvHelper.ParseCSV("PlatformActiveConfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PlatformActiveConfig config = new PlatformActiveConfig();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.Platform);
			if(values.Length > 1)
                config.ActiveType = CsvHelper.ToIntArray(values[1]);
			if(values.Length > 2)
                config.GiftType = CsvHelper.ToIntArray(values[2]);
			// Name is a list of strings from CsvHelper.ToStringArray, unlike Icon and
			// PlatformName, which keep the raw cell text.
			if(values.Length > 3)
                config.Name = CsvHelper.ToStringArray(values[3]);
			if(values.Length > 4)
                config.Icon = values[4];
			if(values.Length > 5)
                config.PlatformName = values[5];

			dic[config.Platform] = config;
		}
	}

	public static Dictionary<int, PlatformActiveConfig> dic = new Dictionary<int,PlatformActiveConfig>();
}
