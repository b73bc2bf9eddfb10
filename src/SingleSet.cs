/*
 * Represents one equipment set: an id into SetConfig.dic plus the owned items, whose list
 * positions match the config's EquipmentsBuyID. Queries return null, 0, -1 or an empty list when
 * the id is -1 or missing from the config. Attribute totals count items that are active and
 * unexpired. Set bonuses also require those items to be equipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleSet
{
    public int m_SetId = -1;
    public List<InvGameItem> Equipments = new List<InvGameItem>();

    public string SetName
    {
        get
        {
            if (m_SetId > -1 && SetConfig.dic.ContainsKey(m_SetId))
            {
                return Localization.instance.Get(SetConfig.dic[m_SetId].Name);
            }
            return null;
        }
    }

    /// <summary>
    /// Finds the item by uid and returns the buy id at the same position; -1 when no item matches
    /// or the set id is invalid.
    /// </summary>
    public int GetItemBuyId(int itemid)
    {
        for(int i=0; i<Equipments.Count; i++)
        {
            if(itemid == (int)Equipments[i].baseItem.uid && m_SetId > -1 && SetConfig.dic.ContainsKey(m_SetId))
            {
                return SetConfig.dic[m_SetId].EquipmentsBuyID[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Sums the attribute over active, unexpired items, whether or not they are equipped.
    /// </summary>
    public int TotalAddAttr(ItemAddAttr nIndex)
    {
        int iTotal = 0;
        foreach(InvGameItem item in Equipments)
        {
            if(item.m_bActive && item.m_bUnexpired)
            {
                iTotal += item.GetBaseAttrData(nIndex);
            }
        }

        return iTotal;
    }

    /// <summary>
    /// Equips through FashionManager every active, unexpired item not yet equipped.
    /// </summary>
    public void OneKeyChange()
    {
        foreach (InvGameItem item in Equipments)
        {
            if(item.m_bActive && item.m_bUnexpired && !item.m_bEquipped)
            {
                FashionManager.MyFashionManager.ApplyEquipFashion(item, true);
            }
        }
    }

    public int SetAttrNum
    {
        get
        {            
            if (m_SetId > -1 && SetConfig.dic.ContainsKey(m_SetId))
            {                
                return SetConfig.dic[m_SetId].EquipAttrNum.Length;
            }           
            return 0;
        }
    }

    /// <summary>
    /// True when enough items are active, equipped and unexpired. An out-of-range index needs 0
    /// items, so it always counts as active.
    /// </summary>
    public bool SetAttrActive(int index)
    {
        int iActiveNum = 0;
        foreach (InvGameItem item in Equipments)
        {
            if (item.m_bActive && item.m_bEquipped && item.m_bUnexpired)
            {
                iActiveNum++;
            }
        }
        return iActiveNum >= SetAttrNeedEquipNum(index);
    }

    public int SetAttrNeedEquipNum(int index)
    {
        if (m_SetId > -1 && SetConfig.dic.ContainsKey(m_SetId) && index < SetConfig.dic[m_SetId].EquipAttrNum.Length)
        {
            return SetConfig.dic[m_SetId].EquipAttrNum[index];
        }
        return 0;
    }

    /// <summary>
    /// Pairs each AttrType entry with the AttrNum value at the same index.
    /// </summary>
    public List<ExtraAttr> SetAttr()
    {
        List<ExtraAttr> attrList = new List<ExtraAttr>();
        if (m_SetId > -1 && SetConfig.dic.ContainsKey(m_SetId))
        {
            for (int i = 0; i < SetConfig.dic[m_SetId].AttrType.Length; i++)
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)SetConfig.dic[m_SetId].AttrType[i];
                attr.m_Attr =  SetConfig.dic[m_SetId].AttrNum[i];
                
                attrList.Add(attr);
            }
        }
        return attrList;
    }
}
