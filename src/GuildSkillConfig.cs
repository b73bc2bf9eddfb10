/*
 * Loads the GuildSkillConfig table into the static dic, keyed by ID. load passes OnLoaded to
 * CsvHelper.ParseCSV, and dic is refilled each time OnLoaded runs. OnLoaded clears dic, skips the
 * first three rows, and maps columns 0 to 14 of each later non-empty row onto the fields in
 * declaration order. Plain text columns are copied as they are, list-like columns go through
 * CsvHelper.ToIntArray or ToStringArray, and single numbers go through int.TryParse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class GuildSkillConfig{
		public int ID;
		public string SkillName;
		public string[] Description;
		public string IconName;
		public int SkillType;
		public int AddAttrType;
		public int SkillOpenLevel;
		public int[] OpenCostType;
		public int[] OpenSkillCost;
		public int[] SkillLevelMax;
		public int[] UpdateCostType;
		public int[] SkillUpCostValue;
		public int[] NumCoef;
		public string[] OpenCostIconName;
		public string[] UpdateCostIconName;
public static Dictionary<int, GuildSkillConfig> dic = new Dictionary<int, GuildSkillConfig>();
			public static void load()
		{
			CsvHelper.ParseCSV("GuildSkillConfig",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			// Clearing first means that IDs removed from the table also disappear from dic after a
			// reload.
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				GuildSkillConfig data = new GuildSkillConfig();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.ID );
// Text cells are assigned even when empty, unlike the int columns. SkillName becomes an empty
// string rather than staying null once the row reaches column 1.
if(rowInformation.Length > 1)	data.SkillName 	= rowInformation[1] ;
//string[]
if(rowInformation.Length > 2)	data.Description 	= CsvHelper.ToStringArray( rowInformation[2] );
if(rowInformation.Length > 3)	data.IconName 	= rowInformation[3] ;
if(rowInformation.Length > 4 && !string.IsNullOrEmpty (rowInformation[4]))	int.TryParse( rowInformation[4] , out data.SkillType );
if(rowInformation.Length > 5 && !string.IsNullOrEmpty (rowInformation[5]))	int.TryParse( rowInformation[5] , out data.AddAttrType );
if(rowInformation.Length > 6 && !string.IsNullOrEmpty (rowInformation[6]))	int.TryParse( rowInformation[6] , out data.SkillOpenLevel );
//int[]
if(rowInformation.Length > 7)	data.OpenCostType 	= CsvHelper.ToIntArray( rowInformation[7] );
if(rowInformation.Length > 8)	data.OpenSkillCost 	= CsvHelper.ToIntArray( rowInformation[8] );
if(rowInformation.Length > 9)	data.SkillLevelMax 	= CsvHelper.ToIntArray( rowInformation[9] );
if(rowInformation.Length > 10)	data.UpdateCostType 	= CsvHelper.ToIntArray( rowInformation[10] );
if(rowInformation.Length > 11)	data.SkillUpCostValue 	= CsvHelper.ToIntArray( rowInformation[11] );
if(rowInformation.Length > 12)	data.NumCoef 	= CsvHelper.ToIntArray( rowInformation[12] );
//string[]
if(rowInformation.Length > 13)	data.OpenCostIconName 	= CsvHelper.ToStringArray( rowInformation[13] );
if(rowInformation.Length > 14)	data.UpdateCostIconName 	= CsvHelper.ToStringArray( rowInformation[14] );
				// A duplicate ID keeps the last row read. An ID that fails to parse becomes key 0.
				dic[data.ID] = data;
			}				
		}
}
