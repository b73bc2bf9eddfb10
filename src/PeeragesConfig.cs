/*
 * Loads the PeeragesConfig table into the static dic, keyed by ID. load hands OnLoaded to
 * CsvHelper.ParseCSV as the callback for the parsed rows. OnLoaded empties dic, builds one
 * PeeragesConfig per data row by column position, and stores it. Code reading dic sees entries
 * only after OnLoaded has run, and every later run replaces the whole set.
 */
using System.Collections.Generic;
using CSVHelper;
using System;


[Serializable]
public class PeeragesConfig 
{
    /// <summary>
    /// Taken from column 0; a blank or non-numeric cell leaves it 0, so such rows collide on key 0
    /// in dic.
    /// </summary>
    public int ID;
    public string Name;
    public int NeedExp;
    public int AwardType;
    public string MainIcon;
    public string Icon1;
    public string Icon2;
    public string Icon3;
    public string Icon4;
    public string GiftDesc;
    public int GiftID;
    /// <summary>
    /// Attr1 to Attr12 and Num1 to Num12 are read as pairs from columns 11 to 34: AttrN is at
    /// column 9+2N and NumN is just after it, so Attr3 is column 15 and Num3 is column 16.
    /// </summary>
    public int Attr1;
    public int Num1;
    public int Attr2;
    public int Num2;
    public int Attr3;
    public int Num3;
    public int Attr4;
    public int Num4;
    public int Attr5;
    public int Num5;
    public int Attr6;
    public int Num6;
    public int Attr7;
    public int Num7;
    public int Attr8;
    public int Num8;
    public int Attr9;
    public int Num9;
    public int Attr10;
    public int Num10;
    public int Attr11;
    public int Num11;
    public int Attr12;
    public int Num12;


    public static void load()
	{
		CsvHelper.ParseCSV("PeeragesConfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CsvRow> rows)
	{
		// Clearing first makes a reload drop IDs that have gone from the table instead of keeping
		// stale entries.
		dic.Clear();
		// Index 3 is the first data row; rows 0 to 2 are never parsed, and a table with three or
		// fewer rows leaves dic empty.
		for(int i = 3; i < rows.Count; i++) 
		{
			string[] values = rows[i].ToArray();
			if(values.Length <= 0)
				continue;

			PeeragesConfig config = new PeeragesConfig();
			// Each column is read only if the row reaches it, so a short row keeps defaults for
			// the rest: 0 for numbers, null for strings. A non-empty cell that is not a whole
			// number, such as "12a", makes TryParse write 0 and return false, and that result is
			// ignored.
			if(values.Length > 0 && !string.IsNullOrEmpty(values[0]))
				int.TryParse(values[0], out config.ID);
			// Strings are copied with no emptiness check, so an empty cell gives "" while a
			// missing column gives null.
			if(values.Length > 1)
                config.Name = values[1];
			if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
				int.TryParse(values[2], out config.NeedExp);
			if(values.Length > 3 && !string.IsNullOrEmpty(values[3]))
				int.TryParse(values[3], out config.AwardType);
			if(values.Length > 4)
                config.MainIcon = values[4];
			if(values.Length > 5)
                config.Icon1 = values[5];
			if(values.Length > 6)
                config.Icon2 = values[6];
			if(values.Length > 7)
                config.Icon3 = values[7];
			if(values.Length > 8)
                config.Icon4 = values[8];
			if(values.Length > 9)
                config.GiftDesc = values[9];
			if(values.Length > 10 && !string.IsNullOrEmpty(values[10]))
				int.TryParse(values[10], out config.GiftID);
			if(values.Length > 11 && !string.IsNullOrEmpty(values[11]))
				int.TryParse(values[11], out config.Attr1);
			if(values.Length > 12 && !string.IsNullOrEmpty(values[12]))
				int.TryParse(values[12], out config.Num1);
			if(values.Length > 13 && !string.IsNullOrEmpty(values[13]))
				int.TryParse(values[13], out config.Attr2);
			if(values.Length > 14 && !string.IsNullOrEmpty(values[14]))
				int.TryParse(values[14], out config.Num2);
			if(values.Length > 15 && !string.IsNullOrEmpty(values[15]))
				int.TryParse(values[15], out config.Attr3);
			if(values.Length > 16 && !string.IsNullOrEmpty(values[16]))
				int.TryParse(values[16], out config.Num3);
			if(values.Length > 17 && !string.IsNullOrEmpty(values[17]))
				int.TryParse(values[17], out config.Attr4);
			if(values.Length > 18 && !string.IsNullOrEmpty(values[18]))
				int.TryParse(values[18], out config.Num4);
			if(values.Length > 19 && !string.IsNullOrEmpty(values[19]))
				int.TryParse(values[19], out config.Attr5);
			if(values.Length > 20 && !string.IsNullOrEmpty(values[20]))
				int.TryParse(values[20], out config.Num5);
			if(values.Length > 21 && !string.IsNullOrEmpty(values[21]))
				int.TryParse(values[21], out config.Attr6);
			if(values.Length > 22 && !string.IsNullOrEmpty(values[22]))
				int.TryParse(values[22], out config.Num6);
			if(values.Length > 23 && !string.IsNullOrEmpty(values[23]))
				int.TryParse(values[23], out config.Attr7);
			if(values.Length > 24 && !string.IsNullOrEmpty(values[24]))
				int.TryParse(values[24], out config.Num7);
			if(values.Length > 25 && !string.IsNullOrEmpty(values[25]))
				int.TryParse(values[25], out config.Attr8);
			if(values.Length > 26 && !string.IsNullOrEmpty(values[26]))
				int.TryParse(values[26], out config.Num8);
			if(values.Length > 27 && !string.IsNullOrEmpty(values[27]))
				int.TryParse(values[27], out config.Attr9);
			if(values.Length > 28 && !string.IsNullOrEmpty(values[28]))
				int.TryParse(values[28], out config.Num9);
			if(values.Length > 29 && !string.IsNullOrEmpty(values[29]))
				int.TryParse(values[29], out config.Attr10);
			if(values.Length > 30 && !string.IsNullOrEmpty(values[30]))
				int.TryParse(values[30], out config.Num10);
			if(values.Length > 31 && !string.IsNullOrEmpty(values[31]))
				int.TryParse(values[31], out config.Attr11);
			if(values.Length > 32 && !string.IsNullOrEmpty(values[32]))
				int.TryParse(values[32], out config.Num11);
			if(values.Length > 33 && !string.IsNullOrEmpty(values[33]))
				int.TryParse(values[33], out config.Attr12);
			if(values.Length > 34 && !string.IsNullOrEmpty(values[34]))
				int.TryParse(values[34], out config.Num12);

			// This uses indexer assignment instead of Add: a repeated ID overwrites the earlier
			// row rather than throwing, so the last row with that ID wins.
			dic[config.ID] = config;
		}
	}

	public static Dictionary<int, PeeragesConfig> dic = new Dictionary<int,PeeragesConfig>();
}
