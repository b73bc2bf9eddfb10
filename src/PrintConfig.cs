/*
 * Loads the PrintConfig table into dic keyed by nPrintID. OnLoaded, handed to CsvHelper.ParseCSV
 * by load, clears dic and builds one entry per row after the first three, reading columns 1, 2, 4
 * and 5 as int lists and columns 0 and 3 as single ints.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PrintConfig 
{
    public int nPrintID;
    public int[] Materials;
    public int[] MaterialNum;
    public int Product;
    public int[] NpcID;
    public int[] Copy;


    public static void load()
	{
		CsvHelper.ParseCSV("PrintConfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PrintConfig config = new PrintConfig();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nPrintID);
			if(values.Length > 1)
                config.Materials = CsvHelper.ToIntArray(values[1]);
			// Materials and MaterialNum are parsed independently, so their lengths match only if
			// the table cells do.
			if(values.Length > 2)
                config.MaterialNum = CsvHelper.ToIntArray(values[2]);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				int.TryParse(values[3], out config.Product);
			if(values.Length > 4)
                config.NpcID = CsvHelper.ToIntArray(values[4]);
			if(values.Length > 5)
                config.Copy = CsvHelper.ToIntArray(values[5]);

			dic[config.nPrintID] = config;
		}
	}

	public static Dictionary<int, PrintConfig> dic = new Dictionary<int,PrintConfig>();
}
