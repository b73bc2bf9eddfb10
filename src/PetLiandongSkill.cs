/*
 * Fills dic with PetLiandongSkill entries keyed by ID from the PetLiandongSkill table. load hands
 * OnLoaded to CsvHelper.ParseCSV. OnLoaded rebuilds dic from scratch and maps columns 0 to 8 of
 * every row past the third onto the fields.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PetLiandongSkill 
{
    public int ID;
    public int nType;
    public int nSite;
    public int[] PetIDs;
    public int nProperty;
    public int nPropertyType;
    public int nValue;
    public string LianDongName;
    public string Description;


    public static void load()
	{
		CsvHelper.ParseCSV("PetLiandongSkill", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetLiandongSkill config = new PetLiandongSkill();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.ID);
			if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
				int.TryParse(values[1], out config.nType);
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.nSite);
			// PetIDs is the one list column, parsed by CsvHelper.ToIntArray; it stays null only
			// when the row ends before column 3.
			if(values.Length > 3)
                config.PetIDs = CsvHelper.ToIntArray(values[3]);
			if(values.Length > 4 && !string.IsNullOrEmpty(values[4]))
				int.TryParse(values[4], out config.nProperty);
			if(values.Length > 5 && !string.IsNullOrEmpty(values[5]))
				int.TryParse(values[5], out config.nPropertyType);
			if(values.Length > 6 && !string.IsNullOrEmpty(values[6]))
				int.TryParse(values[6], out config.nValue);
			// LianDongName and Description are kept verbatim, so a blank cell gives an empty
			// string, not null.
			if(values.Length > 7)
                config.LianDongName = values[7];
			if(values.Length > 8)
                config.Description = values[8];

			dic[config.ID] = config;
		}
	}

	public static Dictionary<int, PetLiandongSkill> dic = new Dictionary<int,PetLiandongSkill>();
}
