/*
 * Loads the WorldCopyAttackReward table into the static dic keyed by Index, reading three integer
 * columns from each row from index 3 on. For example, a row "2,500,3001" stores Index 2,
 * AttackAmount 500 and Reward 3001 under key 2. Blank or non-numeric cells give 0, and a repeated
 * Index replaces the earlier row.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class WorldCopyAttackReward
{
    public int Index = 0;
    public int AttackAmount = 0;
    public int Reward = 0;
    public static Dictionary<int, WorldCopyAttackReward> dic = new Dictionary<int, WorldCopyAttackReward>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("WorldCopyAttackReward", OnLoaded, true);
    }    
    
    public static void OnLoaded(List<CsvRow> rows)
    {
        // Emptied on every load, so rows removed from the table do not linger in the dictionary.
        dic.Clear();
        for (int i = 3; i < rows.Count; ++i)
        {            
            string[] items = rows[i].ToArray();
            if (items.Length <= 0)
            {
                continue;
            }
            WorldCopyAttackReward data = new WorldCopyAttackReward();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                int.TryParse(items[0], out data.Index);
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                int.TryParse(items[1], out data.AttackAmount);
            }            
            if (items.Length > 2 && !string.IsNullOrEmpty(items[2]))
            {
                int.TryParse(items[2], out data.Reward);
            }            
            dic[data.Index]= data;
        }
    }
}
