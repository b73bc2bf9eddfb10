/*
 * Loads the PetProximity table into dic keyed by nPetProximity. load hands OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded clears dic and reads ten columns per row after the first three:
 * nine as whole numbers and column 3 as a float.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;
using System;


[Serializable]
public class PetProximity 
{
    public int nPetProximity;
    public int nExp;
    public int nNeedItemNum;
    /// <summary>
    /// Despite the n prefix this is a float, filled from column 3.
    /// </summary>
    public float nAttrPercent;
    public int nAddMaxHealth;
    public int nAddAttack;
    public int nAddArmorClass;
    public int nAddRes;
    public int nAddDodge;
    public int nAddCri;


    public static void load()
	{
		CsvHelper.ParseCSV("PetProximity", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetProximity config = new PetProximity();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nPetProximity);
			if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
				int.TryParse(values[1], out config.nExp);
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.nNeedItemNum);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				float.TryParse(values[3], NumberStyles.Float, CultureInfo.InvariantCulture, out config.nAttrPercent);
			if(values.Length > 4 && !string.IsNullOrEmpty(values[4]))
				int.TryParse(values[4], out config.nAddMaxHealth);
			if(values.Length > 5 && !string.IsNullOrEmpty(values[5]))
				int.TryParse(values[5], out config.nAddAttack);
			if(values.Length > 6 && !string.IsNullOrEmpty(values[6]))
				int.TryParse(values[6], out config.nAddArmorClass);
			if(values.Length > 7 && !string.IsNullOrEmpty(values[7]))
				int.TryParse(values[7], out config.nAddRes);
			if(values.Length > 8 && !string.IsNullOrEmpty(values[8]))
				int.TryParse(values[8], out config.nAddDodge);
			if(values.Length > 9 && !string.IsNullOrEmpty(values[9]))
				int.TryParse(values[9], out config.nAddCri);

			// Rows that share a proximity value overwrite each other here, so only the last is
			// kept.
			dic[config.nPetProximity] = config;
		}
	}

	public static Dictionary<int, PetProximity> dic = new Dictionary<int,PetProximity>();
}
