/*
 * Reads the PetClass table into dic keyed by nPetClass. load passes OnLoaded to
 * CsvHelper.ParseCSV. OnLoaded clears dic, skips the first three rows and turns each remaining
 * non-empty row into one PetClass, with a later row under the same key replacing an earlier one.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PetClass 
{
    public int nPetClass;
    public int[] nNeedItem;
    public int[] nNeedNum;
    public int nAddQua;
    public int nMaxProx;
    public int[] nNeedItemBuyID;
    public int nChanceShow;
    public int nChanceReal;


    public static void load()
	{
		CsvHelper.ParseCSV("PetClass", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetClass config = new PetClass();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nPetClass);
			// Array columns go to CsvHelper.ToIntArray even when the cell is blank, so what an
			// empty cell yields is up to that helper; only a row too short for the column leaves
			// the array null.
			if(values.Length > 1)
                config.nNeedItem = CsvHelper.ToIntArray(values[1]);
			if(values.Length > 2)
                config.nNeedNum = CsvHelper.ToIntArray(values[2]);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				int.TryParse(values[3], out config.nAddQua);
			if(values.Length > 4 && !string.IsNullOrEmpty(values[4]))
				int.TryParse(values[4], out config.nMaxProx);
			if(values.Length > 5)
                config.nNeedItemBuyID = CsvHelper.ToIntArray(values[5]);
			if(values.Length > 6 && !string.IsNullOrEmpty(values[6]))
				int.TryParse(values[6], out config.nChanceShow);
			if(values.Length > 7 && !string.IsNullOrEmpty(values[7]))
				int.TryParse(values[7], out config.nChanceReal);

			dic[config.nPetClass] = config;
		}
	}

	public static Dictionary<int, PetClass> dic = new Dictionary<int,PetClass>();
}
