/*
 * Loads the PowerRoad table into dic keyed by Id. load passes OnLoaded to CsvHelper.ParseCSV.
 * OnLoaded clears dic and reads each row after the first three, where only Id, SystemName and
 * UIType are single values and columns 3 to 10 are all lists.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PowerRoad 
{
    public int Id;
    public string SystemName;
    public int UIType;
    public string[] SingleIcon;
    public string[] SingleName;
    public int[] ActionType;
    public int[] UIId;
    public int[] QuestType;
    public int[] Quest;
    public string[] TIPDesc;
    public int[] ProgressConf;


    public static void load()
	{
		CsvHelper.ParseCSV("PowerRoad", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PowerRoad config = new PowerRoad();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.Id);
			if(values.Length > 1)
                config.SystemName = values[1];
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.UIType);
			// String lists go through CsvHelper.ToStringArray and number lists through ToIntArray;
			// the element count of each comes from its own cell, so nothing here forces these
			// arrays to the same length.
			if(values.Length > 3)
                config.SingleIcon = CsvHelper.ToStringArray(values[3]);
			if(values.Length > 4)
                config.SingleName = CsvHelper.ToStringArray(values[4]);
			if(values.Length > 5)
                config.ActionType = CsvHelper.ToIntArray(values[5]);
			if(values.Length > 6)
                config.UIId = CsvHelper.ToIntArray(values[6]);
			if(values.Length > 7)
                config.QuestType = CsvHelper.ToIntArray(values[7]);
			if(values.Length > 8)
                config.Quest = CsvHelper.ToIntArray(values[8]);
			if(values.Length > 9)
                config.TIPDesc = CsvHelper.ToStringArray(values[9]);
			if(values.Length > 10)
                config.ProgressConf = CsvHelper.ToIntArray(values[10]);

			// A repeated Id replaces the earlier entry, and a blank Id cell files the row under 0.
			dic[config.Id] = config;
		}
	}

	public static Dictionary<int, PowerRoad> dic = new Dictionary<int,PowerRoad>();
}
