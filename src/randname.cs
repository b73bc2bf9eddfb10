/*
 * Builds random names by joining an entry from a first-part list to one from a second-part list,
 * with separate list pairs for male and female names. OnLoaded fills the four lists from row index
 * 3, and the Make methods record chosen index pairs in randedname to avoid repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class randname
{
	public static List<string> m_Man1 = new List<string>();
	public static List<string> m_Man2 = new List<string>();
	public static List<string> m_Women1 = new List<string>();
	public static List<string> m_Women2 = new List<string>();
	/// <summary>
	/// Both Make methods share this one set, so an index pair used for a male name also blocks that
	/// pair for female names. OnLoaded does not clear it.
	/// </summary>
	public static HashSet<int> randedname = new HashSet<int>();
	public static bool bMan = false;

	public static void load()
	{
		CSVHelper.CsvHelper.ParseCSV("randname", OnLoaded, true);
	}

	public static void OnLoaded(List<CSVHelper.CsvRow> rows)
	{
		m_Man1.Clear();
		m_Man2.Clear();
		m_Women1.Clear();
		m_Women2.Clear();
		for(int i=3;i<rows.Count;i++)
		{
			var cols = rows[i].ToArray();
		if (cols.Length<=0)
		{
			continue;
		}
	
			int id = 0;
			if (cols.Length>0 && !string.IsNullOrEmpty(cols[0])) int.TryParse(cols[0], out id);
			// Each column is appended separately, so short rows make the lists differ in length.
			if (cols.Length>1) m_Man1.Add(cols[1]);
			if (cols.Length>2) m_Man2.Add(cols[2]);
			if (cols.Length>3) m_Women1.Add(cols[3]);
			if (cols.Length>4) m_Women2.Add(cols[4]);
		
		}
	}
	public static string MakeManName()
	{
		bMan = true;
		// Loops until an unused pair is found; once every combination is used it returns a repeated
		// name, and Range(0, 0) on an empty list makes the indexing below throw.
		int used = 0;
		foreach (int k in randedname)
		{
			if ((k >> 15) < m_Man1.Count && (k & 0x7FFF) < m_Man2.Count)
				used++;
		}
		if (used >= m_Man1.Count * m_Man2.Count)
			return m_Man1[UnityEngine.Random.Range(0, m_Man1.Count)] + m_Man2[UnityEngine.Random.Range(0, m_Man2.Count)];
		while(true)
		{
			int len = m_Man1.Count;
			int a = UnityEngine.Random.Range(0, len);
			len = m_Man2.Count;
			int b = UnityEngine.Random.Range(0, len);
			// Packs both indices into one int, e.g. a=2 and b=5 give 65536 | 5 = 65541. This
			// packing is what the 0x7FFF mask above decodes.
			int key = a<<15 | b;
			bool ok = randedname.Add(key);
			if (ok)
				return m_Man1[a] + m_Man2[b];
		}
	}
	public static string MakeWomenName()
	{
		bMan = false;
		while(true)
		{
			int len = m_Women1.Count;
			int a = UnityEngine.Random.Range(0, len);
			len = m_Women2.Count;
			int b = UnityEngine.Random.Range(0, len);
			int key = a<<15 | b;
			bool ok = randedname.Add(key);
			if (ok)
				return m_Women1[a] + m_Women2[b];
		}
	}
}
