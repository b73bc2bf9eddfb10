/*
 * Builds an alternation pattern from the StringFilter table once a CSV whose name contains
 * "StringFilter" has loaded. Init must be called first to subscribe.
 */
using UnityEngine;
using System.Text;
using CSVHelper;


public class StringFilterSystem
{
    private string reg = string.Empty;
    public StringFilterSystem()
    {
    }

    public static StringFilterSystem instance = new StringFilterSystem();
    public void Init()
    {
        CsvHelper.onCSVLoaded += OnCSVLoaded;
    }

    public string Reg
    {
        get { return reg; }
    }

    void OnCSVLoaded(string name)
    {
        if (name.Contains("StringFilter"))
        {
            int num = 0;
            StringBuilder sb = new StringBuilder();
            foreach (var iter in StringFilter.dic)
            {
                // Entries are joined as (a)|(b)|(c), each filter string inserted unescaped; an
                // empty table leaves Reg empty.
                if (num != 0)
                {
                    sb.Append("|");
                }
                sb.Append("(");
                sb.Append(iter.Value.m_FitlerString);
                sb.Append(")");
                num++;
            }
            reg = sb.ToString();
        }
    }
}
