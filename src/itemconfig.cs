/*
 * Holds item definitions read from the "itemconfig" table and keeps them in a static lookup keyed
 * by item id. load passes OnLoaded as the callback to CsvHelper.ParseCSV, which supplies the
 * parsed rows. OnLoaded then rebuilds dic from scratch, turning each data row into one itemconfig
 * by fixed column position. Numeric fields use the anti-cheat ObscuredInt type, which keeps values
 * masked in memory, and list-valued columns become ObscuredInt arrays. Other code reads items
 * through dic once a load has completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[Serializable] 
public class itemconfig
{
	/// <summary>
	/// Shared by all callers and rebuilt by each OnLoaded run. It is keyed by the uid parsed from
	/// column 0, so it is empty until the CSV callback has fired.
	/// </summary>
	public static Dictionary<ObscuredInt, itemconfig> dic = new Dictionary<ObscuredInt, itemconfig>();
	public ObscuredInt uid;
	public string name;
	public ObscuredInt type;
	public ObscuredInt numberOfStack;
	public ObscuredInt quality;
	public string TypeString;
	public string iconName;
	public ObscuredInt eqpartID;
	public ObscuredInt dropPrefab;
	public ObscuredInt EQslot;
	public ObscuredInt limitrole;
	public ObscuredInt itemprice;
	public ObscuredInt limitlevel;
	public ObscuredInt needStr;
	public ObscuredInt needDex;
	public ObscuredInt needInt;
	public ObscuredInt needSta;
	/// <summary>
	/// Filled from columns 17 to 22 by CsvHelper.ToObscuredIntArray; each stays null when the row
	/// is too short to reach its column.
	/// </summary>
	public ObscuredInt[] atkValue;
	public ObscuredInt[] defValue;
	public ObscuredInt[] critical;
	public ObscuredInt[] dodge;
	public ObscuredInt[] HpValue;
	public ObscuredInt[] MpValue;
	public ObscuredInt ExtraAtkMin;
	public ObscuredInt ExtraAtkMax;
	public ObscuredInt ExtraHPMin;
	public ObscuredInt ExtraHPMax;
	/// <summary>
	/// Filled from columns 27 to 31 in the same way; a row that ends earlier leaves these null.
	/// </summary>
	public ObscuredInt[] AllRes;
	public ObscuredInt[] FireRes;
	public ObscuredInt[] ColdRes;
	public ObscuredInt[] LightRes;
	public ObscuredInt[] PoisonRes;
	public ObscuredInt itemLevel;
	public ObscuredInt SkillID;
	public ObscuredInt actionID;
	public ObscuredInt Consumable;
	public ObscuredInt Broadcast;
	public ObscuredInt Socket;
	public ObscuredInt LearnSkillID;
	public ObscuredInt EffectTime;
	public ObscuredInt ExistTime;
	public ObscuredInt CreateRule;
	public string Detail;
	public string description;
	public ObscuredInt SellType;

	public static void load()
	{
		CSVHelper.CsvHelper.ParseCSV("itemconfig", OnLoaded, true);
	}

	public static void OnLoaded(List<CSVHelper.CsvRow> rows)
	{
		// Clearing first means a repeated load drops items no longer in the table instead of
		// keeping stale ones.
		dic.Clear();
		// Rows 0 to 2 are never read as items and parsing starts at index 3, so a table with three
		// or fewer rows leaves dic empty.
		for(int i=3;i<rows.Count;i++)
		{
			var cols = rows[i].ToArray();
		// A row with no cells produces no item and never touches dic.
		if (cols.Length<=0)
		{
			continue;
		}
	
			itemconfig item = new itemconfig();
			// Every field is guarded by the column count, so a short row leaves its trailing
			// fields at their defaults. Empty numeric cells are skipped rather than parsed, which
			// leaves the field unset.
			if (cols.Length>0 && !string.IsNullOrEmpty(cols[0])) ObscuredInt.TryParse(cols[0], out item.uid);
			// String columns are copied as they are, empty cells included, with no trimming or
			// parsing.
			if (cols.Length>1) item.name =cols[1];
			if (cols.Length>2 && !string.IsNullOrEmpty(cols[2])) ObscuredInt.TryParse(cols[2], out item.type);
			if (cols.Length>3 && !string.IsNullOrEmpty(cols[3])) ObscuredInt.TryParse(cols[3], out item.numberOfStack);
			if (cols.Length>4 && !string.IsNullOrEmpty(cols[4])) ObscuredInt.TryParse(cols[4], out item.quality);
			if (cols.Length>5) item.TypeString =cols[5];
			if (cols.Length>6) item.iconName =cols[6];
			if (cols.Length>7 && !string.IsNullOrEmpty(cols[7])) ObscuredInt.TryParse(cols[7], out item.eqpartID);
			if (cols.Length>8 && !string.IsNullOrEmpty(cols[8])) ObscuredInt.TryParse(cols[8], out item.dropPrefab);
	        if (cols.Length > 9 && !string.IsNullOrEmpty(cols[9])) ObscuredInt.TryParse(cols[9], out item.EQslot);
	        if (cols.Length>10 && !string.IsNullOrEmpty(cols[10])) ObscuredInt.TryParse(cols[10], out item.limitrole);
	        if (cols.Length>11 && !string.IsNullOrEmpty(cols[11])) ObscuredInt.TryParse(cols[11], out item.itemprice);
	        if (cols.Length>12 && !string.IsNullOrEmpty(cols[12])) ObscuredInt.TryParse(cols[12], out item.limitlevel);
	        if (cols.Length>13 && !string.IsNullOrEmpty(cols[13])) ObscuredInt.TryParse(cols[13], out item.needStr);
	        if (cols.Length>14 && !string.IsNullOrEmpty(cols[14])) ObscuredInt.TryParse(cols[14], out item.needDex);
	        if (cols.Length>15 && !string.IsNullOrEmpty(cols[15])) ObscuredInt.TryParse(cols[15], out item.needInt);
	        if (cols.Length>16 && !string.IsNullOrEmpty(cols[16])) ObscuredInt.TryParse(cols[16], out item.needSta);
	        // Array columns skip the empty-string check, so an empty cell is still handed to
	        // ToObscuredIntArray and its result stored.
	        if (cols.Length>17) item.atkValue =CSVHelper.CsvHelper.ToObscuredIntArray(cols[17]);
	        if (cols.Length>18) item.defValue =CSVHelper.CsvHelper.ToObscuredIntArray(cols[18]);
	        if (cols.Length>19) item.critical =CSVHelper.CsvHelper.ToObscuredIntArray(cols[19]);
	        if (cols.Length>20) item.dodge =CSVHelper.CsvHelper.ToObscuredIntArray(cols[20]);
	        if (cols.Length>21) item.HpValue =CSVHelper.CsvHelper.ToObscuredIntArray(cols[21]);
	        if (cols.Length>22) item.MpValue =CSVHelper.CsvHelper.ToObscuredIntArray(cols[22]);
	        if (cols.Length>23 && !string.IsNullOrEmpty(cols[23])) ObscuredInt.TryParse(cols[23], out item.ExtraAtkMin);
	        if (cols.Length>24 && !string.IsNullOrEmpty(cols[24])) ObscuredInt.TryParse(cols[24], out item.ExtraAtkMax);
	        if (cols.Length>25 && !string.IsNullOrEmpty(cols[25])) ObscuredInt.TryParse(cols[25], out item.ExtraHPMin);
	        if (cols.Length>26 && !string.IsNullOrEmpty(cols[26])) ObscuredInt.TryParse(cols[26], out item.ExtraHPMax);
	        if (cols.Length>27) item.AllRes =CSVHelper.CsvHelper.ToObscuredIntArray(cols[27]);
	        if (cols.Length>28) item.FireRes =CSVHelper.CsvHelper.ToObscuredIntArray(cols[28]);
	        if (cols.Length>29) item.ColdRes =CSVHelper.CsvHelper.ToObscuredIntArray(cols[29]);
	        if (cols.Length>30) item.LightRes =CSVHelper.CsvHelper.ToObscuredIntArray(cols[30]);
	        if (cols.Length>31) item.PoisonRes =CSVHelper.CsvHelper.ToObscuredIntArray(cols[31]);
	        if (cols.Length>32 && !string.IsNullOrEmpty(cols[32])) ObscuredInt.TryParse(cols[32], out item.itemLevel);
	        if (cols.Length>33 && !string.IsNullOrEmpty(cols[33])) ObscuredInt.TryParse(cols[33], out item.SkillID);
	        if (cols.Length>34 && !string.IsNullOrEmpty(cols[34])) ObscuredInt.TryParse(cols[34], out item.actionID);
	        if (cols.Length>35 && !string.IsNullOrEmpty(cols[35])) ObscuredInt.TryParse(cols[35], out item.Consumable);
	        if (cols.Length>36 && !string.IsNullOrEmpty(cols[36])) ObscuredInt.TryParse(cols[36], out item.Broadcast);
	        if (cols.Length>37 && !string.IsNullOrEmpty(cols[37])) ObscuredInt.TryParse(cols[37], out item.Socket);
	        if (cols.Length>38 && !string.IsNullOrEmpty(cols[38])) ObscuredInt.TryParse(cols[38], out item.LearnSkillID);
	        if (cols.Length>39 && !string.IsNullOrEmpty(cols[39])) ObscuredInt.TryParse(cols[39], out item.EffectTime);
	        if (cols.Length>40 && !string.IsNullOrEmpty(cols[40])) ObscuredInt.TryParse(cols[40], out item.ExistTime);
	        if (cols.Length>41 && !string.IsNullOrEmpty(cols[41])) ObscuredInt.TryParse(cols[41], out item.CreateRule);
	        if (cols.Length>42) item.Detail =cols[42];
	        if (cols.Length>43) item.description =cols[43];
	        if (cols.Length>44 && !string.IsNullOrEmpty(cols[44])) ObscuredInt.TryParse(cols[44], out item.SellType);

			// A later row with the same uid overwrites the earlier one, so two rows with uid 1001
			// leave only the second in dic. A row whose uid cell is empty or unparsed keeps the
			// default uid and is stored under that key.
			dic[item.uid] = item;
		}
	}
}
