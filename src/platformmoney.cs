/*
 * Loads the "platformmoney" table into dic keyed by Platform. OnLoaded, the ParseCSV callback,
 * clears dic and reads rows from index 3 onward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class platformmoney
{
	public static Dictionary<int, platformmoney> dic = new Dictionary<int, platformmoney>();
	public int Platform;
	public int MoneyX;
	public string disc;

	public static void load()
	{
		CSVHelper.CsvHelper.ParseCSV("platformmoney", OnLoaded, true);
	}

	public static void OnLoaded(List<CSVHelper.CsvRow> rows)
	{
		dic.Clear();
		for(int i=3;i<rows.Count;i++)
		{
			var cols = rows[i].ToArray();
		if (cols.Length<=0)
		{
			continue;
		}
	
			platformmoney item = new platformmoney();
			if (cols.Length>0 && !string.IsNullOrEmpty(cols[0])) int.TryParse(cols[0], out item.Platform);
			if (cols.Length>1 && !string.IsNullOrEmpty(cols[1])) int.TryParse(cols[1], out item.MoneyX);
			if (cols.Length>2) item.disc =cols[2];

			// A Platform cell that is empty or not a number stores the row under key 0, and a
			// repeated Platform replaces the earlier row.
			dic[item.Platform] = item;
		}
	}
}
