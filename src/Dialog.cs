/*
 * Loads the Dialog CSV into Dialog records keyed by dialogId, each with a count and eight text
 * slots taken from columns 2 to 9. OnLoaded, the callback load gives CsvHelper.ParseCSV, skips the
 * first three rows and any empty rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class Dialog
{
    public int dialogId;
    public int count;
    public string content1;
    public string content2;
    public string content3;
    public string content4;
    public string content5;
    public string content6;
    public string content7;
    public string content8;

    public static Dictionary<int, Dialog> dic = new Dictionary<int, Dialog>();

	public static void load()
	{
		CsvHelper.ParseCSV("Dialog", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		// Nothing clears dic first, so a repeated load keeps old dialogs that the new rows do not
		// overwrite.
		for (int i = 3; i < rows.Count; i++)
		{
			var row = rows[i];
			var str = row.ToArray();
			if (str.Length<=0) {
                continue;
            }
			var config = new Dialog();

			// Column 0 needs no length check because the empty-row test above guarantees at least
			// one cell.
			if(!string.IsNullOrEmpty(str[0]))
			{
				int.TryParse(str[0],out config.dialogId); //dialogId
			}

			if(str.Length > 1 && !string.IsNullOrEmpty(str[1]))
			{
				int.TryParse(str[1],out config.count); //count
			}


			// Columns 2 to 9 that are missing from a shorter row are read as empty
			// strings.
			config.content1 = str.Length > 2 ? str[2] : ""; //content1

			config.content2 = str.Length > 3 ? str[3] : ""; //content2

			config.content3 = str.Length > 4 ? str[4] : ""; //content3

			config.content4 = str.Length > 5 ? str[5] : ""; //content4

			config.content5 = str.Length > 6 ? str[6] : ""; //content5

			config.content6 = str.Length > 7 ? str[7] : ""; //content6

			config.content7 = str.Length > 8 ? str[8] : ""; //content7

			config.content8 = str.Length > 9 ? str[9] : ""; //content8

			// A later row with the same dialogId replaces the earlier one.
			dic[config.dialogId] = config;
		}
	}
}
