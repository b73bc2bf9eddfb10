/*
 * Loads the GuildTitleConfig table into the static dic, keyed by ID, once CsvHelper.ParseCSV calls
 * back into OnLoaded. OnLoaded empties dic, skips the first three rows, and reads columns 0 to 8
 * of each later non-empty row. It checks the row length before every column, so short rows keep
 * default field values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class GuildTitleConfig{
		public int ID;
		public string Name;
		public string Icon;
		public string[] Desc;
		public int BuffTime;
		public int[] BuffID;
		public int BuffCostType;
		public int BuffCost;
		public int UseLevel;
public static Dictionary<int, GuildTitleConfig> dic = new Dictionary<int, GuildTitleConfig>();
			public static void load()
		{
			CsvHelper.ParseCSV("GuildTitleConfig",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				GuildTitleConfig data = new GuildTitleConfig();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.ID );
if(rowInformation.Length > 1)	data.Name 	= rowInformation[1] ;
if(rowInformation.Length > 2)	data.Icon 	= rowInformation[2] ;
//string[]
if(rowInformation.Length > 3)	data.Desc 	= CsvHelper.ToStringArray( rowInformation[3] );
if(rowInformation.Length > 4 && !string.IsNullOrEmpty (rowInformation[4]))	int.TryParse( rowInformation[4] , out data.BuffTime );
//int[]
if(rowInformation.Length > 5)	data.BuffID 	= CsvHelper.ToIntArray( rowInformation[5] );
if(rowInformation.Length > 6 && !string.IsNullOrEmpty (rowInformation[6]))	int.TryParse( rowInformation[6] , out data.BuffCostType );
if(rowInformation.Length > 7 && !string.IsNullOrEmpty (rowInformation[7]))	int.TryParse( rowInformation[7] , out data.BuffCost );
if(rowInformation.Length > 8 && !string.IsNullOrEmpty (rowInformation[8]))	int.TryParse( rowInformation[8] , out data.UseLevel );
				// A later row with the same ID overwrites the earlier entry, and an unparsable ID
				// goes to key 0.
				dic[data.ID] = data;
			}				
		}
}
