/*
 * Loads the frag_SceneConfig table into the static dic keyed by scene name. Each row from index 3
 * on gives a name from column 0 and an integer m_nSeq from column 1. Unlike the integer-keyed
 * tables, the key is the first cell's text as it stands, and the default string comparer is
 * case-sensitive, so names differing in case or spacing become separate entries.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class frag_SceneConfig
{
    public string m_SceneName = string.Empty;
    public int m_nSeq = 0;
    public static Dictionary<string, frag_SceneConfig> dic = new Dictionary<string, frag_SceneConfig>();    
    
    public static void load()
    {
        CsvHelper.ParseCSV("frag_SceneConfig", OnLoaded, true);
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
            frag_SceneConfig data = new frag_SceneConfig();            
            if (items.Length > 0)
            {
                data.m_SceneName = items[0];
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                int.TryParse(items[1], out data.m_nSeq);
            }            
            dic[data.m_SceneName]= data;
        }
    }
}
