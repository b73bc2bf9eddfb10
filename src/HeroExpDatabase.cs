/*
 * Loads the HeroExp CSV and keeps column 1 of each data row in a 999-entry table, where row n
 * after the header gives the experience needed at level n; the table stays null until loading
 * succeeds.
 */
using System.Collections.Generic;

public class HeroExpDatabase
{
	public static readonly HeroExpDatabase Instance = new HeroExpDatabase();

	public int[] m_ExpData;

	private void OnResourceLoaded(List<CSVHelper.CsvRow> rows)
	{
		int rowCount = rows.Count;
		rowCount--;
		// One row is the header, so a file with no data rows leaves m_ExpData untouched.
		if (rowCount <= 0)
		{
			return;
		}
		this.m_ExpData = new int[999];
		int index = 0;
		bool headerSkipped = false;
		foreach (CSVHelper.CsvRow current in rows)
		{
			string[] array = current.ToArray();
			if (array.Length == 0)
			{
				continue;
			}
			if (!headerSkipped)
			{
				headerSkipped = true;
				continue;
			}
			if (index >= 999)
			{
				return;
			}
			// Stores column 1 of each non-empty row after the header at consecutive indexes. A
			// value that does not parse becomes 0.
			int.TryParse(array[1], out this.m_ExpData[index]);
			index++;
		}
	}

	public void Init()
	{
		List<CSVHelper.CsvRow> rows = CSVHelper.CsvHelper.ParseCSV("HeroExp", new CSVHelper.CsvHelper.OnResourceLoaded(this.OnResourceLoaded), false);
	}

	public int GetUpExpByLevel(int nLevel)
	{
		if (nLevel <= 0 || nLevel > 999)
		{
			return 0;
		}
		if (this.m_ExpData != null)
		{
			// Level 1 reads index 0; levels outside 1–999 return 0, and 100 is used before
			// loading.
			return this.m_ExpData[nLevel - 1];
		}
		return 100;
	}
}
