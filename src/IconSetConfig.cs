/*
 * Loads IconSetConfig rows into the static dic, mapping each icon name in column 0 to its row,
 * which also carries the column 1 text in m_File. OnLoaded clears dic and skips the first three
 * rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;
[System.Serializable]
public class IconSetConfig{
		public string m_Icon;
		public string m_File;
public static Dictionary<string, IconSetConfig> dic = new Dictionary<string, IconSetConfig>();
			public static void load()
		{
			CsvHelper.ParseCSV("IconSetConfig",OnLoaded,true);
		}

		public static void OnLoaded(List<CsvRow> rows)
		{
			dic.Clear ();
			for (int i=3; i<rows.Count; ++i) 
			{
				string[] rowInformation = rows[i].ToArray();
				if(rowInformation.Length <= 0)	continue;
				IconSetConfig data = new IconSetConfig();
// The earlier continue guarantees at least one cell, so m_Icon is always set before it is used as
// the key.
if(rowInformation.Length > 0)	data.m_Icon 	= rowInformation[0] ;
if(rowInformation.Length > 1)	data.m_File 	= rowInformation[1] ;
				// A later row with the same icon name replaces the earlier one.
				dic[data.m_Icon] = data;
			}				
		}
}
