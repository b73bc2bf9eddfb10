/*
 * Loads the ItemExchangeActivity table into the static dic, keyed by nItemID. OnLoaded clears dic,
 * skips the first three rows, and reads columns 0 to 4. It checks the row length before each
 * column, so a short row leaves arrays null and ints at 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class ItemExchangeActivity{
		public int nItemID;
		public int nActivityID;
		public int[] nItemNeedID;
		public int[] nNum;
		public int nItemType;
public static Dictionary<int, ItemExchangeActivity> dic = new Dictionary<int, ItemExchangeActivity>();
			public static void load()
		{
			CsvHelper.ParseCSV("ItemExchangeActivity",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				ItemExchangeActivity data = new ItemExchangeActivity();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.nItemID );
if(rowInformation.Length > 1 && !string.IsNullOrEmpty (rowInformation[1]))	int.TryParse( rowInformation[1] , out data.nActivityID );
//int[]
if(rowInformation.Length > 2)	data.nItemNeedID 	= CsvHelper.ToIntArray( rowInformation[2] );
if(rowInformation.Length > 3)	data.nNum 	= CsvHelper.ToIntArray( rowInformation[3] );
if(rowInformation.Length > 4 && !string.IsNullOrEmpty (rowInformation[4]))	int.TryParse( rowInformation[4] , out data.nItemType );
				// Duplicate nItemIDs keep the last row read, and an unparsable nItemID becomes key
				// 0.
				dic[data.nItemID] = data;
			}				
		}
}
