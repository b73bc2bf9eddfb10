/*
 * Loads the ItemAttr table into the static dic, keyed by AttrID, with twenty attribute and chance
 * pairs per row. load hands OnLoaded to CsvHelper.ParseCSV, and OnLoaded skips the first three
 * rows and reads columns 0 to 40 of each later non-empty row. Cells are indexed directly with no
 * length checks, so each data row must have at least 41 cells or OnLoaded throws
 * IndexOutOfRangeException. dic is not cleared here, so a second call adds or overwrites entries
 * and keeps keys that the new data lacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class ItemAttr{
		/// <summary>
		/// Attr and Chance fields come in numbered pairs. Pair n reads its text from column 2n-1
		/// and its number from column 2n; for example, pair 3 uses columns 5 and 6.
		/// </summary>
		public int AttrID;
		public string Attr1;
		public int Chance1;
		public string Attr2;
		public int Chance2;
		public string Attr3;
		public int Chance3;
		public string Attr4;
		public int Chance4;
		public string Attr5;
		public int Chance5;
		public string Attr6;
		public int Chance6;
		public string Attr7;
		public int Chance7;
		public string Attr8;
		public int Chance8;
		public string Attr9;
		public int Chance9;
		public string Attr10;
		public int Chance10;
		public string Attr11;
		public int Chance11;
		public string Attr12;
		public int Chance12;
		public string Attr13;
		public int Chance13;
		public string Attr14;
		public int Chance14;
		public string Attr15;
		public int Chance15;
		public string Attr16;
		public int Chance16;
		public string Attr17;
		public int Chance17;
		public string Attr18;
		public int Chance18;
		public string Attr19;
		public int Chance19;
		public string Attr20;
		public int Chance20;
public static Dictionary<int, ItemAttr> dic = new Dictionary<int, ItemAttr>();
			public static void load()
		{
			CsvHelper.ParseCSV("ItemAttr",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				ItemAttr data = new ItemAttr();
				//int
if(!string.IsNullOrEmpty (rowInformation[0]))	int.TryParse( rowInformation[0] , out data.AttrID );
// Attr cells are copied raw, so an empty cell yields an empty string rather than null.
data.Attr1 = rowInformation[1];
if(!string.IsNullOrEmpty (rowInformation[2]))	int.TryParse( rowInformation[2] , out data.Chance1 );
data.Attr2 = rowInformation[3];
if(!string.IsNullOrEmpty (rowInformation[4]))	int.TryParse( rowInformation[4] , out data.Chance2 );
data.Attr3 = rowInformation[5];
if(!string.IsNullOrEmpty (rowInformation[6]))	int.TryParse( rowInformation[6] , out data.Chance3 );
data.Attr4 = rowInformation[7];
if(!string.IsNullOrEmpty (rowInformation[8]))	int.TryParse( rowInformation[8] , out data.Chance4 );
data.Attr5 = rowInformation[9];
if(!string.IsNullOrEmpty (rowInformation[10]))	int.TryParse( rowInformation[10] , out data.Chance5 );
data.Attr6 = rowInformation[11];
if(!string.IsNullOrEmpty (rowInformation[12]))	int.TryParse( rowInformation[12] , out data.Chance6 );
data.Attr7 = rowInformation[13];
if(!string.IsNullOrEmpty (rowInformation[14]))	int.TryParse( rowInformation[14] , out data.Chance7 );
data.Attr8 = rowInformation[15];
if(!string.IsNullOrEmpty (rowInformation[16]))	int.TryParse( rowInformation[16] , out data.Chance8 );
data.Attr9 = rowInformation[17];
if(!string.IsNullOrEmpty (rowInformation[18]))	int.TryParse( rowInformation[18] , out data.Chance9 );
data.Attr10 = rowInformation[19];
if(!string.IsNullOrEmpty (rowInformation[20]))	int.TryParse( rowInformation[20] , out data.Chance10 );
data.Attr11 = rowInformation[21];
if(!string.IsNullOrEmpty (rowInformation[22]))	int.TryParse( rowInformation[22] , out data.Chance11 );
data.Attr12 = rowInformation[23];
if(!string.IsNullOrEmpty (rowInformation[24]))	int.TryParse( rowInformation[24] , out data.Chance12 );
data.Attr13 = rowInformation[25];
if(!string.IsNullOrEmpty (rowInformation[26]))	int.TryParse( rowInformation[26] , out data.Chance13 );
data.Attr14 = rowInformation[27];
if(!string.IsNullOrEmpty (rowInformation[28]))	int.TryParse( rowInformation[28] , out data.Chance14 );
data.Attr15 = rowInformation[29];
if(!string.IsNullOrEmpty (rowInformation[30]))	int.TryParse( rowInformation[30] , out data.Chance15 );
data.Attr16 = rowInformation[31];
if(!string.IsNullOrEmpty (rowInformation[32]))	int.TryParse( rowInformation[32] , out data.Chance16 );
data.Attr17 = rowInformation[33];
if(!string.IsNullOrEmpty (rowInformation[34]))	int.TryParse( rowInformation[34] , out data.Chance17 );
data.Attr18 = rowInformation[35];
if(!string.IsNullOrEmpty (rowInformation[36]))	int.TryParse( rowInformation[36] , out data.Chance18 );
data.Attr19 = rowInformation[37];
if(!string.IsNullOrEmpty (rowInformation[38]))	int.TryParse( rowInformation[38] , out data.Chance19 );
// Attr20 is read from column 2*20-1 = 39 and Chance20 from column 40. Column 40 is the highest
// index read, which is where the 41-cell minimum comes from.
data.Attr20 = rowInformation[39];
if(!string.IsNullOrEmpty (rowInformation[40]))	int.TryParse( rowInformation[40] , out data.Chance20 );
				// Duplicate AttrIDs keep the last row read. An AttrID that fails to parse is
				// stored under key 0.
				dic[data.AttrID] = data;
			}				
		}
}
