/*
 * Loads the InlaidStones table into the static dic, keyed by StoneID. Every number is held as an
 * ObscuredInt from the CodeStage AntiCheat library rather than a plain int. load hands OnLoaded to
 * CsvHelper.ParseCSV, and OnLoaded clears dic, skips the first three rows, and reads columns 0 to
 * 7 of each later non-empty row. Columns 0 to 6 go through ObscuredInt.TryParse and column 7
 * through CsvHelper.ToObscuredIntArray.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class InlaidStones{
		public ObscuredInt StoneID;
		public ObscuredInt AfterCombine;
		public ObscuredInt AttrType;
		public ObscuredInt BaseNum;
		public ObscuredInt CombineNum;
		public ObscuredInt NeedGold;
		public ObscuredInt Quality;
		public ObscuredInt[] NeedGem;
public static Dictionary<ObscuredInt, InlaidStones> dic = new Dictionary<ObscuredInt, InlaidStones>();
			public static void load()
		{
			CsvHelper.ParseCSV("InlaidStones",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				InlaidStones data = new InlaidStones();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	ObscuredInt.TryParse( rowInformation[0] , out data.StoneID );
if(rowInformation.Length > 1 && !string.IsNullOrEmpty (rowInformation[1]))	ObscuredInt.TryParse( rowInformation[1] , out data.AfterCombine );
if(rowInformation.Length > 2 && !string.IsNullOrEmpty (rowInformation[2]))	ObscuredInt.TryParse( rowInformation[2] , out data.AttrType );
if(rowInformation.Length > 3 && !string.IsNullOrEmpty (rowInformation[3]))	ObscuredInt.TryParse( rowInformation[3] , out data.BaseNum );
if(rowInformation.Length > 4 && !string.IsNullOrEmpty (rowInformation[4]))	ObscuredInt.TryParse( rowInformation[4] , out data.CombineNum );
if(rowInformation.Length > 5 && !string.IsNullOrEmpty (rowInformation[5]))	ObscuredInt.TryParse( rowInformation[5] , out data.NeedGold );
if(rowInformation.Length > 6 && !string.IsNullOrEmpty (rowInformation[6]))	ObscuredInt.TryParse( rowInformation[6] , out data.Quality );
//int[]
if(rowInformation.Length > 7)	data.NeedGem 	= CsvHelper.ToObscuredIntArray( rowInformation[7] );
				// A later row with the same StoneID replaces the earlier one.
				dic[data.StoneID] = data;
			}				
		}
}
