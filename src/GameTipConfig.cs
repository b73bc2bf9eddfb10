/*
 * Loads the GameTipConfig CSV into GameTipConfig records keyed by m_ID, reading eight columns in
 * field order. Integers are read by TryParse, m_Type as a byte, m_Op and m_Params as int arrays,
 * and the icon and text as raw strings. OnLoaded empties dic first and skips the first three rows
 * and empty rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GameTipConfig
{
    public int m_ID;
    public byte m_Type;
    public string m_Icon;
    public string m_des;
    public int[] m_Op;
    public int[] m_Params;
    public int m_Menu;
    public int m_Scene;

	public static Dictionary<int, GameTipConfig> dic = new Dictionary<int, GameTipConfig>();

	public static void load()
	{
		CsvHelper.ParseCSV("GameTipConfig", OnLoaded, true);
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
			var config = new GameTipConfig();

			if(str.Length > 0 && !string.IsNullOrEmpty(str[0]))
			{
				int.TryParse(str[0],out config.m_ID); //m_ID
			}

			if(str.Length > 1 && !string.IsNullOrEmpty(str[1]))
			{
				// byte.TryParse accepts only 0 to 255, so a cell such as "300" or "-1" leaves
				// m_Type at 0.
				byte.TryParse(str[1],out config.m_Type); //m_Type
			}

			if(str.Length > 2)
			{
				config.m_Icon = str[2]; //m_Icon
			}

            if(str.Length > 3)
			{
				config.m_des = str[3]; //m_des
			}

			if(str.Length > 4)
			{
				config.m_Op = CsvHelper.ToIntArray(str[4]); //m_Op
			}

			if(str.Length > 5)
			{
				config.m_Params = CsvHelper.ToIntArray(str[5]); //m_Params
			}

			if(str.Length > 6 && !string.IsNullOrEmpty(str[6]))
			{
				int.TryParse(str[6],out config.m_Menu); //m_Menu
			}

			if(str.Length > 7 && !string.IsNullOrEmpty(str[7]))
			{
				int.TryParse(str[7],out config.m_Scene); //m_Scene
			}

			// A repeated m_ID keeps the later row.
			dic[config.m_ID] = config;
		}
	}
}
