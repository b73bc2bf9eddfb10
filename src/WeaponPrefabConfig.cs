/*
 * Loads the WeaponPrefabConfig table into the static dic. Each row from index 3 on gives an m_ID
 * from column 0 and an m_szName from column 1. OnLoaded clears dic first. A blank or non-numeric
 * id becomes 0, and a later row with the same id replaces the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class WeaponPrefabConfig
{
    public int m_ID = 0;
    public string m_szName;
    public static Dictionary<int, WeaponPrefabConfig> dic = new Dictionary<int, WeaponPrefabConfig>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("WeaponPrefabConfig", OnLoaded, true);
    }    
    
    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        for (int i = 3; i < rows.Count; ++i)
        {            
            string[] items = rows[i].ToArray();
            if (items.Length <= 0)
            {
                continue;
            }
            WeaponPrefabConfig data = new WeaponPrefabConfig();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.m_ID);
            }            
            if (items.Length > 1)
            {
                data.m_szName = items[1];
            }            
            dic[data.m_ID]= data;
        }
    }
}
