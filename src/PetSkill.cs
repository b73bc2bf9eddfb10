/*
 * Loads the PetSkill table into dic keyed by nPetSkillID, holding values in the ObscuredInt and
 * ObscuredFloat types of the CodeStage AntiCheat library instead of plain int and float. load
 * passes OnLoaded to CsvHelper.ParseCSV, and OnLoaded clears dic and parses each row after the
 * first three.
 */
using System.Collections.Generic;
using CSVHelper;
using System;
using CodeStage.AntiCheat.ObscuredTypes;


[Serializable]
public class PetSkill 
{
    public ObscuredInt nPetSkillID;
    public ObscuredInt nType;
    public ObscuredInt nNeedBuff;
    public ObscuredInt nAttrType;
    public ObscuredFloat[] nBuffID;
    public ObscuredInt[] nDescNum;
    public ObscuredInt[] nDescNum1;


    public static void load()
	{
		CsvHelper.ParseCSV("PetSkill", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PetSkill config = new PetSkill();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				ObscuredInt.TryParse(values[0], out config.nPetSkillID);
			if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
				ObscuredInt.TryParse(values[1], out config.nType);
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				ObscuredInt.TryParse(values[2], out config.nNeedBuff);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				ObscuredInt.TryParse(values[3], out config.nAttrType);
			// nBuffID is read as floats, while nDescNum and nDescNum1 are read as ints, through
			// CsvHelper's obscured array helpers.
			if(values.Length > 4)
                config.nBuffID = CsvHelper.ToObscuredFloatArray(values[4]);
			if(values.Length > 5)
                config.nDescNum = CsvHelper.ToObscuredIntArray(values[5]);
			if(values.Length > 6)
                config.nDescNum1 = CsvHelper.ToObscuredIntArray(values[6]);

			dic[config.nPetSkillID] = config;
		}
	}

	/// <summary>
	/// Keyed by ObscuredInt, so lookups rely on that type's equality and hashing rather than int's.
	/// </summary>
	public static Dictionary<ObscuredInt, PetSkill> dic = new Dictionary<ObscuredInt,PetSkill>();
}
