/*
 * Builds the PetConfig lookup dic, keyed by nPetID, from the PetConfig table. load registers
 * OnLoaded with CsvHelper.ParseCSV. OnLoaded clears dic and maps each row after the first three
 * onto the fields by fixed column index, 0 through 21, so inserting or reordering a column in the
 * table shifts every field after it.
 */
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;
using System;


[Serializable]
public class PetConfig 
{
    public int nPetID;
    public string PetIcon;
    public string PetName;
    public int nPetPrefab;
    public int nQuality;
    public int nLife;
    public int nAttack;
    public int nArmorClass;
    public int nResistance;
    public int nDodge;
    public int nCritical;
    public int[] nClassLow;
    public int[] nClassHigh;
    public int[] nTalent;
    public int[] nSkill;
    public int nMaxClass;
    /// <summary>
    /// This is the only float column (16); a failed parse leaves 0f.
    /// </summary>
    public float fGrowCoef;
    public int nMonsterAttr;
    public int nNeedPiece;
    public int PieceID;
    /// <summary>
    /// Read from column 20 and independent of nPetID from column 0; only nPetID is used as the key
    /// in dic.
    /// </summary>
    public int PetID;
    public int[] nPetLDIDs;


    public static void load()
	{
		CsvHelper.ParseCSV("PetConfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			// A new object is made per row, so fields a short row does not reach keep their
			// defaults rather than values carried over from the previous row.
			PetConfig config = new PetConfig();
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.nPetID);
			if(values.Length > 1)
                config.PetIcon = values[1];
			if(values.Length > 2)
                config.PetName = values[2];
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				int.TryParse(values[3], out config.nPetPrefab);
			if(values.Length > 4 && !string.IsNullOrEmpty(values[4]))
				int.TryParse(values[4], out config.nQuality);
			if(values.Length > 5 && !string.IsNullOrEmpty(values[5]))
				int.TryParse(values[5], out config.nLife);
			if(values.Length > 6 && !string.IsNullOrEmpty(values[6]))
				int.TryParse(values[6], out config.nAttack);
			if(values.Length > 7 && !string.IsNullOrEmpty(values[7]))
				int.TryParse(values[7], out config.nArmorClass);
			if(values.Length > 8 && !string.IsNullOrEmpty(values[8]))
				int.TryParse(values[8], out config.nResistance);
			if(values.Length > 9 && !string.IsNullOrEmpty(values[9]))
				int.TryParse(values[9], out config.nDodge);
			if(values.Length > 10 && !string.IsNullOrEmpty(values[10]))
				int.TryParse(values[10], out config.nCritical);
			// Columns 11 to 14 and 21 are list cells parsed by CsvHelper.ToIntArray; the other
			// numeric columns are single values.
			if(values.Length > 11)
                config.nClassLow = CsvHelper.ToIntArray(values[11]);
			if(values.Length > 12)
                config.nClassHigh = CsvHelper.ToIntArray(values[12]);
			if(values.Length > 13)
                config.nTalent = CsvHelper.ToIntArray(values[13]);
			if(values.Length > 14)
                config.nSkill = CsvHelper.ToIntArray(values[14]);
			if(values.Length > 15 && !string.IsNullOrEmpty(values[15]))
				int.TryParse(values[15], out config.nMaxClass);
			// float.TryParse uses the invariant culture, so a decimal written with a period
			// reads the same under any locale.
			if(values.Length > 16 && !string.IsNullOrEmpty(values[16]))
				float.TryParse(values[16], NumberStyles.Float, CultureInfo.InvariantCulture, out config.fGrowCoef);
			if(values.Length > 17 && !string.IsNullOrEmpty(values[17]))
				int.TryParse(values[17], out config.nMonsterAttr);
			if(values.Length > 18 && !string.IsNullOrEmpty(values[18]))
				int.TryParse(values[18], out config.nNeedPiece);
			if(values.Length > 19 && !string.IsNullOrEmpty(values[19]))
				int.TryParse(values[19], out config.PieceID);
			if(values.Length > 20 && !string.IsNullOrEmpty(values[20]))
				int.TryParse(values[20], out config.PetID);
			if(values.Length > 21)
                config.nPetLDIDs = CsvHelper.ToIntArray(values[21]);

			// Keyed by nPetID, so a row whose column 0 is blank or not a number lands on key 0 and
			// replaces any earlier such row.
			dic[config.nPetID] = config;
		}
	}

	public static Dictionary<int, PetConfig> dic = new Dictionary<int,PetConfig>();
}
