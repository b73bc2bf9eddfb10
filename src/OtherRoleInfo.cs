/*
 * Holds a viewed player's role data: identity, stats, model IDs, and equipment in two slot arrays,
 * shared through the static Instance. Clear resets the fields and allocates the arrays, which
 * WeaponID and DressingModels then read to choose model IDs, preferring a fashion item over gear.
 * The set methods treat an item's Broadcast value as a key into SetConfig.dic and count matching
 * fashion items against the set's thresholds.
 */
using System.Collections.Generic;

/// <summary>
/// 其他玩家的角色信息
/// </summary>
public class OtherRoleInfo
{
    private const int EquipSlotCount = 12;
    private const int DressingModelCount = 6;
    private const int SetItemType = 20;

    public long nRoleID;
    public string name;
    public int roleType;
    public int roleSex;
    public int Level;
    public int nPow;
    public int nVipLevel;
    public int pkIndex;
    public int peerlevel;
    public string guildname;
    public int EquipModel_Weapon;
    public int EquipModel_Head;
    public int EquipModel_Body;
    public int EquipModel_Hand;
    public int EquipModel_Shoes;
    public int EquipModel_Shoulder;
    public int EquipModel_Wing;
    public InvGameItem[] equipments;
    public InvGameItem Wing;
    public InvGameItem[] FashionEquipments;

    /// <summary>
    /// A single shared instance created when the type loads; its slot arrays stay null until Clear
    /// runs.
    /// </summary>
    public static OtherRoleInfo Instance = new OtherRoleInfo();

    public OtherRoleInfo()
    {
    }

    public void Clear()
    {
        nRoleID = 0L;
        name = string.Empty;
        roleType = 0;
        roleSex = 0;
        nPow = 0;
        nVipLevel = 0;
        // pkIndex and peerlevel reset to -1, unlike the other numbers, which reset to 0.
        pkIndex = -1;
        peerlevel = -1;
        EquipModel_Weapon = 0;
        EquipModel_Head = 0;
        EquipModel_Body = 0;
        EquipModel_Hand = 0;
        EquipModel_Shoes = 0;
        EquipModel_Shoulder = 0;
        EquipModel_Wing = 0;
        int slotCount = EquipSlotCount;
        equipments = new InvGameItem[slotCount];
        // Gear gets 12 slots and fashion gets 11, since fashion slots are indexed by part - 2 and
        // gear slots by part - 1.
        FashionEquipments = new InvGameItem[slotCount - 1];
    }

    /// <summary>
    /// 武器模型ID，没有武器时为-1
    /// </summary>
    public int WeaponID
    {
        get
        {
            // Slot 0 holds the weapon, and an empty slot yields -1.
            InvGameItem weapon = equipments[0];
            if (weapon == null)
            {
                return -1;
            }
            return (int)weapon.baseItem.eqpartID;
        }
    }

    /// <summary>
    /// 外观模型ID，时装优先
    /// </summary>
    public int[] DressingModels
    {
        get
        {
            int count = DressingModelCount;
            int[] models = new int[count];
            for (int i = 0; i < count; i++)
            {
                // Gear slot is part - 1 and fashion slot is part - 2; the weapon (part 1) has no
                // fashion slot. For example, part 3 reads equipments[2] and FashionEquipments[1].
                int part = (byte)ItemBase.ConvertFromEPart((EquipPart)i);
                InvGameItem item = equipments[part - 1];
                if (part >= 2 && FashionEquipments[part - 2] != null)
                {
                    item = FashionEquipments[part - 2];
                }
                if (item == null)
                {
                    // An empty slot falls back to model ID 1, not the -1 that WeaponID uses.
                    models[i] = 1;
                }
                else
                {
                    models[i] = (int)item.baseItem.eqpartID;
                }
            }
            return models;
        }
    }

    public int SetAttrNum(InvGameItem item)
    {
        // Only items of type 20 count as set items; any other item has no thresholds.
        if ((int)item.baseItem.type != SetItemType)
        {
            return 0;
        }
        // Broadcast carries the set ID; -1 or an ID missing from SetConfig.dic yields 0.
        int setId = (int)item.baseItem.Broadcast;
        if (setId > -1 && SetConfig.dic.ContainsKey(setId))
        {
            return SetConfig.dic[setId].EquipAttrNum.Length;
        }
        return 0;
    }

    public bool SetAttrActive(InvGameItem item, int index)
    {
        int count = 0;
        // Counts fashion items whose Broadcast matches the given item; gear slots are not counted.
        foreach (InvGameItem fashion in FashionEquipments)
        {
            if (fashion != null && (int)item.baseItem.Broadcast == (int)fashion.baseItem.Broadcast)
            {
                count++;
            }
        }
        // A need of 0 (non-set item or index past the end) makes this true. Example: EquipAttrNum
        // {2, 4}, index 1, three matching fashion items: 3 >= 4 is false.
        return count >= SetAttrNeedEquipNum(item, index);
    }

    public int SetAttrNeedEquipNum(InvGameItem item, int index)
    {
        if ((int)item.baseItem.type != SetItemType)
        {
            return 0;
        }
        int setId = (int)item.baseItem.Broadcast;
        // Index picks one threshold from EquipAttrNum; an index past its end returns 0.
        if (setId > -1 && SetConfig.dic.ContainsKey(setId) && index < SetConfig.dic[setId].EquipAttrNum.Length)
        {
            return SetConfig.dic[setId].EquipAttrNum[index];
        }
        return 0;
    }

    public List<ExtraAttr> SetAttr(InvGameItem item)
    {
        List<ExtraAttr> attrs = new List<ExtraAttr>();
        // No type check here, so any item whose Broadcast is a known set ID gets that set's
        // attributes.
        int setId = (int)item.baseItem.Broadcast;
        if (setId > -1 && SetConfig.dic.ContainsKey(setId))
        {
            // AttrType and AttrNum are read pairwise by index, so AttrNum needs at least as many
            // entries as AttrType.
            for (int i = 0; i < SetConfig.dic[setId].AttrType.Length; i++)
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)SetConfig.dic[setId].AttrType[i];
                attr.m_Attr = SetConfig.dic[setId].AttrNum[i];
                attrs.Add(attr);
            }
        }
        return attrs;
    }
}
