/*
 * Loads the RoleBaseAttr CSV once into a table of 20 integer columns, whose column 0 is the ID;
 * lookups scan the rows in order and use the first row with a matching ID. Before loading, the row
 * count is 0, so every lookup misses.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleAttrDatabase
{
	public static readonly RoleAttrDatabase Instance = new RoleAttrDatabase();

	private int[,] m_DataHandler;

	private int m_nLine;

	public RoleAttrDatabase()
	{
		this.m_DataHandler = null;
	}

	public void OnLoaded(List<CSVHelper.CsvRow> rows)
	{
		this.m_nLine = rows.Count;
		// Two rows are not data: 12 rows give 10 data rows, stored from row index 1 onward at row
		// - 1.
		this.m_nLine -= 2;
		int row = 0;
		if (this.m_nLine <= 0)
		{
			return;
		}
		this.m_DataHandler = new int[this.m_nLine, 20];
		int columnCount = 20;
		foreach (CSVHelper.CsvRow current in rows)
		{
			string[] array = current.ToArray();
			if (array.Length == 0)
			{
				continue;
			}
			if (row >= this.m_nLine + 1)
			{
				return;
			}
			if (row >= 1)
			{
				for (int i = 0; i < columnCount; i++)
				{
					// Every data row needs at least 20 fields; a field that does not parse is
					// stored as 0.
					int.TryParse(array[i], out this.m_DataHandler[row - 1, i]);
				}
			}
			row++;
		}
	}

	public void Init()
	{
		// A second call does nothing once the table exists.
		if (this.m_DataHandler != null)
		{
			return;
		}
		CSVHelper.CsvHelper.ParseCSV("RoleBaseAttr", new CSVHelper.CsvHelper.OnResourceLoaded(this.OnLoaded), true);
	}

	public int GetAttrData(int nID, RoleAttrIndex eIndex)
	{
		for (int i = 0; i < this.m_nLine; i++)
		{
			if (this.m_DataHandler[i, 0] == nID)
			{
				return this.m_DataHandler[i, (int)eIndex];
			}
		}
		return 0;
	}

	public bool GetAttrGroupData(int nID, ref int[] datagroup)
	{
		for (int i = 0; i < this.m_nLine; i++)
		{
			if (this.m_DataHandler[i, 0] == nID)
			{
				for (int j = 0; j < 20; j++)
				{
					// The caller's array needs at least 20 entries; on a miss it is left unchanged
					// and false is returned.
					datagroup[j] = this.m_DataHandler[i, j];
				}
				return true;
			}
		}
		return false;
	}
}
