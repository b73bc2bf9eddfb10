/*
 * Loads the HotchpotchConfig table into the static dic, keyed by nDID. load registers OnLoaded
 * with CsvHelper.ParseCSV. OnLoaded clears dic, skips the first three rows, and reads columns 0 to
 * 12 from each later non-empty row. Int columns use int.TryParse and stay 0 when empty or
 * unparsable, text columns 3 to 5 are copied as they are, and columns 10 and 11 are split by
 * CsvHelper.ToStringArray.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class HotchpotchConfig{
		public int nDID;
		public int nPage;
		public int nMark;
		public string Icon;
		public string namekey;
		public string Desc;
		public int nAction;
		public int nActionNum;
		public int nLimitType;
		public int nLimitNum;
		public string[] GiftIcon;
		public string[] GiftDesc;
		public int nIntervence;
public static Dictionary<int, HotchpotchConfig> dic = new Dictionary<int, HotchpotchConfig>();
			public static void load()
		{
			CsvHelper.ParseCSV("HotchpotchConfig",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				HotchpotchConfig data = new HotchpotchConfig();
				//int
if(rowInformation.Length > 0 && !string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.nDID );
if(rowInformation.Length > 1 && !string.IsNullOrEmpty (rowInformation[1]))	int.TryParse( rowInformation[1] , out data.nPage );
if(rowInformation.Length > 2 && !string.IsNullOrEmpty (rowInformation[2]))	int.TryParse( rowInformation[2] , out data.nMark );
// Icon, namekey and Desc take the raw cell text with no trimming, and empty strings are kept.
if(rowInformation.Length > 3)	data.Icon 	= rowInformation[3] ;
if(rowInformation.Length > 4)	data.namekey 	= rowInformation[4] ;
if(rowInformation.Length > 5)	data.Desc 	= rowInformation[5] ;
if(rowInformation.Length > 6 && !string.IsNullOrEmpty (rowInformation[6]))	int.TryParse( rowInformation[6] , out data.nAction );
if(rowInformation.Length > 7 && !string.IsNullOrEmpty (rowInformation[7]))	int.TryParse( rowInformation[7] , out data.nActionNum );
if(rowInformation.Length > 8 && !string.IsNullOrEmpty (rowInformation[8]))	int.TryParse( rowInformation[8] , out data.nLimitType );
if(rowInformation.Length > 9 && !string.IsNullOrEmpty (rowInformation[9]))	int.TryParse( rowInformation[9] , out data.nLimitNum );
//string[]
if(rowInformation.Length > 10)	data.GiftIcon 	= CsvHelper.ToStringArray( rowInformation[10] );
if(rowInformation.Length > 11)	data.GiftDesc 	= CsvHelper.ToStringArray( rowInformation[11] );
// nIntervence sits after the two string-array columns, at index 12, so the table must keep this
// column order.
if(rowInformation.Length > 12 && !string.IsNullOrEmpty (rowInformation[12]))	int.TryParse( rowInformation[12] , out data.nIntervence );
				// The key is nDID. Duplicates keep the last row, and an unparsable nDID becomes
				// key 0.
				dic[data.nDID] = data;
			}				
		}
}
