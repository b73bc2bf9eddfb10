/*
 * Loads the DigitalSignature CSV into a table from integer id to signature text. The table is
 * emptied first so a reload replaces it, and the first three rows and empty rows are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class DigitalSignature
{
    public int id;
    public string signature;

	public static Dictionary<int, DigitalSignature> dic = new Dictionary<int, DigitalSignature>();

	public static void load()
	{
		CsvHelper.ParseCSV("DigitalSignature", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		for (int i = 3; i < rows.Count; i++)
		{
			var row = rows[i];
			var str = row.ToArray();
			if (str.Length<=0) {
                continue;
            }
			var config = new DigitalSignature();

			if(str.Length > 0 && !string.IsNullOrEmpty(str[0]))
			{
				int.TryParse(str[0],out config.id); //id
			}

			if(str.Length > 1)
			{
				config.signature = str[1]; //signature
			}

			// An empty or non-integer id cell puts the row under key 0.
			dic[config.id] = config;
		}
	}
}
