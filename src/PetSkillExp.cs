/*
 * Reads the PetSkillExp table into dic, one entry per nQuality from column 0, each holding the
 * nExp list from column 1. OnLoaded, registered by load with CsvHelper.ParseCSV, clears dic and
 * skips the first three rows.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PetSkillExp 
{
    public int nQuality;
    public int[] nExp;


    public static void load()
	{
		CsvHelper.ParseCSV("PetSkillExp", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetSkillExp config = new PetSkillExp();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nQuality);
			if(values.Length > 1)
                config.nExp = CsvHelper.ToIntArray(values[1]);

			dic[config.nQuality] = config;
		}
	}

	public static Dictionary<int, PetSkillExp> dic = new Dictionary<int,PetSkillExp>();
}
