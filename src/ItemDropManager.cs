using System.Collections;
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Item drops by drop id: each row lists item ids and, at the same place, the percent chance
/// that each drops.
/// </summary>
public class ItemDropManager
{
    class DropEntry
    {
        public int[] ItemID;
        public int[] Rate;
    }

    Dictionary<int, DropEntry> m_Drops = new Dictionary<int, DropEntry>();

    public void Init()
    {
        CsvHelper.ParseCSV("ItemDrop", OnLoaded, true);
    }

    void OnLoaded(List<CsvRow> rows)
    {
        m_Drops.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var str = rows[i].ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            int id = 0;
            if (!string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out id);
            }
            DropEntry entry = new DropEntry();
            entry.ItemID = str.Length > 1 ? CsvHelper.ToIntArray(str[1]) : new int[0];
            entry.Rate = str.Length > 2 ? CsvHelper.ToIntArray(str[2]) : new int[0];
            m_Drops[id] = entry;
        }
    }

    /// <summary>
    /// Rolls each item of the drop once; returns the ids (boxed ints) that dropped, none for an
    /// unknown drop id.
    /// </summary>
    public ArrayList ItemDroppor(int nDropID)
    {
        ArrayList items = new ArrayList();
        DropEntry entry;
        if (!m_Drops.TryGetValue(nDropID, out entry))
        {
            return items;
        }
        for (int i = 0; i < entry.ItemID.Length && i < entry.Rate.Length; i++)
        {
            if (UnityEngine.Random.Range(0, 100) < entry.Rate[i])
            {
                items.Add(entry.ItemID[i]);
            }
        }
        return items;
    }
}
