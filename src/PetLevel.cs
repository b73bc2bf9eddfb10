/*
 * Loads the PetLevel table into dic, one PetLevel per level, keyed by nPetLevel from column 0.
 * OnLoaded, passed to CsvHelper.ParseCSV by load, clears dic and reads columns 0 to 7 of each row
 * after the first three, all as whole numbers.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PetLevel 
{
    public int nPetLevel;
    public int nExp;
    public int nLife;
    public int nAttack;
    public int nArmorClass;
    public int nResistance;
    public int nDodge;
    public int nCritical;


    public static void load()
	{
		CsvHelper.ParseCSV("PetLevel", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetLevel config = new PetLevel();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nPetLevel);
			// Every column here is numeric, so each blank or unparsable cell, and each column past
			// the row's end, leaves that stat at 0.
			if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
				int.TryParse(values[1], out config.nExp);
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.nLife);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				int.TryParse(values[3], out config.nAttack);
			if(values.Length > 4 && !string.IsNullOrEmpty(values[4]))
				int.TryParse(values[4], out config.nArmorClass);
			if(values.Length > 5 && !string.IsNullOrEmpty(values[5]))
				int.TryParse(values[5], out config.nResistance);
			if(values.Length > 6 && !string.IsNullOrEmpty(values[6]))
				int.TryParse(values[6], out config.nDodge);
			if(values.Length > 7 && !string.IsNullOrEmpty(values[7]))
				int.TryParse(values[7], out config.nCritical);

			// Indexer assignment means two rows with the same level keep only the later one.
			dic[config.nPetLevel] = config;
		}
	}

	public static Dictionary<int, PetLevel> dic = new Dictionary<int,PetLevel>();
}
