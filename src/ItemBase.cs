using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One item of the item table (itemconfig), as the items in bags and on the hero refer to it.
/// </summary>
public class ItemBase
{
    /// <summary>
    /// Equipment slot codes, the EQslot column: slot n is RoleDataRaw.Equipments[n - 1]. ShortCut
    /// is one past the last and sizes the equipment arrays.
    /// </summary>
    public enum Slot
    {
        None = 0,
        Weapon = 1,
        Head = 2,
        Body = 3,
        Hands = 4,
        Belt = 5,
        Shoes = 6,
        Shoulder = 7,
        Neck = 8,
        Ring = 9,
        Medal = 10,
        Wing = 11,
        ShortCut = 12,
    }

    /// <summary>
    /// Kinds of the type column, by the item types of ItemType. Kinds that no ItemType names are
    /// negative, so no table row has them. TYPE_EQ is one of those: the bag's menus give worn
    /// equipment (ItemType_Equipment) its Equip, Refine and Sale buttons after the TYPE_EQ branch.
    /// </summary>
    public enum Type
    {
        TYPE_EQ = -6,
        TYPE_JEWELRY = global::ItemType.ItemType_SocketGem,
        TYPE_CHEST = global::ItemType.ItemType_Chest,
        TYPE_DRAWING = global::ItemType.ItemType_Print,
        TYPE_MATERIAL = global::ItemType.ItemType_Materials,
        TYPE_CONSUMABLE = global::ItemType.ItemType_Consumables,
        TYPE_STONE_COMPOUND = global::ItemType.ItemType_ConsumablesCanCombile,
        TYPE_SKILLBOOK = global::ItemType.ItemType_SkillBook,
        TYPE_POTION = -1,
        TYPE_TASKPROPS = -2,
        TYPE_CHANGE = -3,
        TYPE_GEMCOMPOUND = -4,
        TYPE_REJEWELRY = -5,
    }

    /// <summary>
    /// Item types the stores and shops test for, and the value of the Consumable column that
    /// marks an item as used up on use.
    /// </summary>
    public enum ItemType
    {
        ITEM_EQUIP_TYPE = global::ItemType.ItemType_Equipment,
        ITEM_WING_TYPE = global::ItemType.ItemType_Wing,
        ITEM_PET_TYPE = global::ItemType.ItemType_PetEgg,
        CONSUMABLE_YES = 1,
    }

    /// <summary>
    /// The quality column: 2 blue, 3 purple, 4 orange.
    /// </summary>
    public enum Quality
    {
        Q_PURPLE = 3,
        Q_ORANGE = 4,
    }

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
    public ObscuredInt itemLevel;
    public ObscuredInt actionID;
    public ObscuredInt Consumable;
    public ObscuredInt Broadcast;
    public ObscuredInt LearnSkillID;
    public ObscuredInt EffectTime;
    public ObscuredInt CreateRule;
    public string Detail;
    public string description;

    public ItemBase(itemconfig cfg)
    {
        uid = cfg.uid;
        name = cfg.name;
        type = cfg.type;
        numberOfStack = cfg.numberOfStack;
        quality = cfg.quality;
        TypeString = cfg.TypeString;
        iconName = cfg.iconName;
        eqpartID = cfg.eqpartID;
        dropPrefab = cfg.dropPrefab;
        EQslot = cfg.EQslot;
        limitrole = cfg.limitrole;
        itemprice = cfg.itemprice;
        limitlevel = cfg.limitlevel;
        itemLevel = cfg.itemLevel;
        actionID = cfg.actionID;
        Consumable = cfg.Consumable;
        Broadcast = cfg.Broadcast;
        LearnSkillID = cfg.LearnSkillID;
        EffectTime = cfg.EffectTime;
        CreateRule = cfg.CreateRule;
        Detail = cfg.Detail;
        description = cfg.description;
    }

    public Slot slot
    {
        get { return (Slot)(int)EQslot; }
    }

    /// <summary>
    /// The dress part an equipment slot shows on the model; EPartMax for slots without one.
    /// </summary>
    public static EquipPart ConvertFromSlot(Slot slot)
    {
        switch (slot)
        {
            case Slot.Weapon: return EquipPart.EPartWeapon;
            case Slot.Head: return EquipPart.EPartHead;
            case Slot.Body: return EquipPart.EPartBody;
            case Slot.Hands: return EquipPart.EPartHand;
            case Slot.Shoes: return EquipPart.EPartShoe;
            case Slot.Shoulder: return EquipPart.EPartShoulder;
            default: return EquipPart.EPartMax;
        }
    }

    /// <summary>
    /// The equipment slot of a dress part; None for EPartMax.
    /// </summary>
    public static Slot ConvertFromEPart(EquipPart part)
    {
        switch (part)
        {
            case EquipPart.EPartWeapon: return Slot.Weapon;
            case EquipPart.EPartHead: return Slot.Head;
            case EquipPart.EPartBody: return Slot.Body;
            case EquipPart.EPartHand: return Slot.Hands;
            case EquipPart.EPartShoe: return Slot.Shoes;
            case EquipPart.EPartShoulder: return Slot.Shoulder;
            default: return Slot.None;
        }
    }
}
