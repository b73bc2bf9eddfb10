/*
 * Loads the GuildMission table into the static dic, keyed by ID. load passes OnLoaded to
 * CsvHelper.ParseCSV as a callback, so dic holds data only after the parser has called OnLoaded
 * with the rows. Each call to OnLoaded empties dic, skips the first three rows, and turns every
 * later non-empty row into one GuildMission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class GuildMission{
		public int ID;
		public int MissionType;
		public int Target;
		public int[] Param;
		public int[] Reward;
		public int Chance;
		public string[] Description;
		public int UIID;
		public int nLimitType;
		public int nLimitValue;
		public int nActionType;
/// <summary>
/// All readers share this one map. A later row with the same ID replaces an earlier one.
/// </summary>
public static Dictionary<int, GuildMission> dic = new Dictionary<int, GuildMission>();
			public static void load()
		{
			CsvHelper.ParseCSV("GuildMission",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			// Rows 0 to 2 are never read as data, so a table with three or fewer rows leaves dic
			// empty.
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				GuildMission data = new GuildMission();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.ID );
if(rowInformation.Length > 1 && !string.IsNullOrEmpty (rowInformation[1]))	int.TryParse( rowInformation[1] , out data.MissionType );
if(rowInformation.Length > 2 && !string.IsNullOrEmpty (rowInformation[2]))	int.TryParse( rowInformation[2] , out data.Target );
//int[]
if(rowInformation.Length > 3)	data.Param 	= CsvHelper.ToIntArray( rowInformation[3] );
if(rowInformation.Length > 4)	data.Reward 	= CsvHelper.ToIntArray( rowInformation[4] );
if(rowInformation.Length > 5 && !string.IsNullOrEmpty (rowInformation[5]))	int.TryParse( rowInformation[5] , out data.Chance );
//string[]
if(rowInformation.Length > 6)	data.Description 	= CsvHelper.ToStringArray( rowInformation[6] );
if(rowInformation.Length > 7 && !string.IsNullOrEmpty (rowInformation[7]))	int.TryParse( rowInformation[7] , out data.UIID );
if(rowInformation.Length > 8 && !string.IsNullOrEmpty (rowInformation[8]))	int.TryParse( rowInformation[8] , out data.nLimitType );
if(rowInformation.Length > 9 && !string.IsNullOrEmpty (rowInformation[9]))	int.TryParse( rowInformation[9] , out data.nLimitValue );
if(rowInformation.Length > 10 && !string.IsNullOrEmpty (rowInformation[10]))	int.TryParse( rowInformation[10] , out data.nActionType );
				// A row whose ID cell is empty or not a number is stored under key 0.
				dic[data.ID] = data;
			}				
		}
}
