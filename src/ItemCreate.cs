/*
 * Loads the ItemCreate table into the static dic, keyed by RuleId. Each row holds five ID, Chance
 * and Level triples. OnLoaded skips the first three rows and reads columns 0 to 15 with no length
 * checks, so every data row needs at least 16 cells. It does not clear dic first, so reloading
 * merges into the entries already there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class ItemCreate{
		/// <summary>
		/// Triple n reads its ID from column 3n-2, its Chance from 3n-1 and its Level from 3n. For
		/// example, n=2 reads ID2, Chance2 and Level2 from columns 4, 5 and 6.
		/// </summary>
		public int RuleId;
		public int ID1;
		public int Chance1;
		public int Level1;
		public int ID2;
		public int Chance2;
		public int Level2;
		public int ID3;
		public int Chance3;
		public int Level3;
		public int ID4;
		public int Chance4;
		public int Level4;
		public int ID5;
		public int Chance5;
		public int Level5;
public static Dictionary<int, ItemCreate> dic = new Dictionary<int, ItemCreate>();
			public static void load()
		{
			CsvHelper.ParseCSV("ItemCreate",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				ItemCreate data = new ItemCreate();
				//int
if(!string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.RuleId );
if(!string.IsNullOrEmpty (rowInformation[1]))	int.TryParse( rowInformation[1] , out data.ID1 );
if(!string.IsNullOrEmpty (rowInformation[2]))	int.TryParse( rowInformation[2] , out data.Chance1 );
if(!string.IsNullOrEmpty (rowInformation[3]))	int.TryParse( rowInformation[3] , out data.Level1 );
if(!string.IsNullOrEmpty (rowInformation[4]))	int.TryParse( rowInformation[4] , out data.ID2 );
if(!string.IsNullOrEmpty (rowInformation[5]))	int.TryParse( rowInformation[5] , out data.Chance2 );
if(!string.IsNullOrEmpty (rowInformation[6]))	int.TryParse( rowInformation[6] , out data.Level2 );
if(!string.IsNullOrEmpty (rowInformation[7]))	int.TryParse( rowInformation[7] , out data.ID3 );
if(!string.IsNullOrEmpty (rowInformation[8]))	int.TryParse( rowInformation[8] , out data.Chance3 );
if(!string.IsNullOrEmpty (rowInformation[9]))	int.TryParse( rowInformation[9] , out data.Level3 );
if(!string.IsNullOrEmpty (rowInformation[10]))	int.TryParse( rowInformation[10] , out data.ID4 );
if(!string.IsNullOrEmpty (rowInformation[11]))	int.TryParse( rowInformation[11] , out data.Chance4 );
if(!string.IsNullOrEmpty (rowInformation[12]))	int.TryParse( rowInformation[12] , out data.Level4 );
if(!string.IsNullOrEmpty (rowInformation[13]))	int.TryParse( rowInformation[13] , out data.ID5 );
if(!string.IsNullOrEmpty (rowInformation[14]))	int.TryParse( rowInformation[14] , out data.Chance5 );
// Level5 is read from column 3*5 = 15, the last index used, which gives the 16-cell minimum.
if(!string.IsNullOrEmpty (rowInformation[15]))	int.TryParse( rowInformation[15] , out data.Level5 );
				// A later row with the same RuleId overwrites the earlier one, and an unparsable
				// RuleId becomes key 0.
				dic[data.RuleId] = data;
			}				
		}
}
