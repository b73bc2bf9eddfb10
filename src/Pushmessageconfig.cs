/*
 * Loads the Pushmessageconfig table into dic keyed by nID. OnLoaded, registered by load with
 * CsvHelper.ParseCSV, clears dic and reads three int columns and two text columns from each row
 * after the first three.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class Pushmessageconfig 
{
    public int nID;
    public int nType;
    public int nTimeValue;
    public string strTitleKey;
    public string strContendKey;


    public static void load()
	{
		CsvHelper.ParseCSV("Pushmessageconfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			Pushmessageconfig config = new Pushmessageconfig();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nID);
			if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
				int.TryParse(values[1], out config.nType);
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.nTimeValue);
			// The two text columns are stored as written, so a blank cell yields an empty string,
			// and a row ending before column 3 or 4 leaves null.
			if(values.Length > 3)
                config.strTitleKey = values[3];
			if(values.Length > 4)
                config.strContendKey = values[4];

			dic[config.nID] = config;
		}
	}

	public static Dictionary<int, Pushmessageconfig> dic = new Dictionary<int,Pushmessageconfig>();
}
