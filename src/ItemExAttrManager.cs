using System.Collections.Generic;

/// <summary>
/// Seal value ranges of the equipment properties, by property name, rebuilt from the SealValue
/// table each time it loads; and the create rules (ItemCreate) that give an item's extra
/// attributes their level.
/// </summary>
public class ItemExAttrManager
{
    public Dictionary<string, ValueItem> m_StringKeySealValue = new Dictionary<string, ValueItem>();

    public void Init()
    {
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoaded;
        ItemCreate.load();
    }

    void OnCSVLoaded(string name)
    {
        if (name != "SealValue")
        {
            return;
        }
        m_StringKeySealValue.Clear();
        foreach (SealValue seal in SealValue.dic.Values)
        {
            ValueItem item = new ValueItem();
            item.m_Level = seal.Level;
            m_StringKeySealValue[seal.Name] = item;
        }
    }
}
