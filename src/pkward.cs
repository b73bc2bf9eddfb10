/*
 * Loads the "pkward" table into a static map keyed by nLevel. load hands OnLoaded to
 * CsvHelper.ParseCSV, and OnLoaded rebuilds dic from row index 3 onward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class pkward
{
	public static Dictionary<int, pkward> dic = new Dictionary<int, pkward>();
	public int nLevel;
	public int nMoney;
	public int reputation;
	public int pkPoint;

	public static void load()
	{
		CSVHelper.CsvHelper.ParseCSV("pkward", OnLoaded, true);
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
	
			pkward item = new pkward();
			if (cols.Length>0 && !string.IsNullOrEmpty(cols[0])) int.TryParse(cols[0], out item.nLevel);
			if (cols.Length>1 && !string.IsNullOrEmpty(cols[1])) int.TryParse(cols[1], out item.nMoney);
			if (cols.Length>2 && !string.IsNullOrEmpty(cols[2])) int.TryParse(cols[2], out item.reputation);
			if (cols.Length>3 && !string.IsNullOrEmpty(cols[3])) int.TryParse(cols[3], out item.pkPoint);

			// Empty cells are skipped and int.TryParse yields 0 on failure, so a row with a
			// missing or unreadable level lands under key 0. A duplicate level keeps only the last
			// row.
			dic[item.nLevel] = item;
		}
	}
}
