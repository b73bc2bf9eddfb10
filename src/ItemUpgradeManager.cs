using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Upgrading an item into the next one (ItemUpgradeConfig: the material CostType[0], CostNum[0]
/// of it, the result UpgradeID) and the inheritance of one equipment's attributes by another.
/// </summary>
public class ItemUpgradeManager
{
    public delegate void VoidDelegate();

    static ItemUpgradeManager s_Instance;
    public static ItemUpgradeManager MyItemUpgradeManager
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ItemUpgradeManager();
            }
            return s_Instance;
        }
    }

    // 继承: the item giving its attributes and the one taking them
    public InvGameItem itemSource;
    public InvGameItem itemDestination;

    public VoidDelegate onUpgradeSuccess;
    public VoidDelegate onRefreshInherit;

    ItemUpgradeManager()
    {
        Game.Instance.onGameEvent += OnGameEvent;
    }

    void OnGameEvent(GameEventArgs args)
    {
        if (args.Type == GameETypes.ItemUpgrade_Success && onUpgradeSuccess != null)
        {
            onUpgradeSuccess();
        }
    }

    public void Init()
    {
        itemSource = null;
        itemDestination = null;
    }

    static ItemUpgradeConfig GetConfig(InvGameItem item)
    {
        ItemUpgradeConfig cfg = null;
        if (item != null)
        {
            ItemUpgradeConfig.dic.TryGetValue((int)item.baseItem.uid, out cfg);
        }
        return cfg;
    }

    static int GetNeedItemID(ItemUpgradeConfig cfg)
    {
        return (cfg != null && cfg.CostType != null && cfg.CostType.Length > 0) ? cfg.CostType[0] : 0;
    }

    public InvGameItem GetUpgradeItem(InvGameItem item)
    {
        ItemUpgradeConfig cfg = GetConfig(item);
        return cfg != null ? InvGameItem.createNewItem(cfg.UpgradeID, 1, item.m_nItemUpgradeLevel) : null;
    }

    public InvGameItem GetUpgradeNeedItem(InvGameItem item)
    {
        int nID = GetNeedItemID(GetConfig(item));
        return nID > 0 ? InvGameItem.createNewItem(nID) : null;
    }

    public int GetUpgradeCost(InvGameItem item)
    {
        ItemUpgradeConfig cfg = GetConfig(item);
        return (cfg != null && cfg.CostNum != null && cfg.CostNum.Length > 0) ? cfg.CostNum[0] : 0;
    }

    public int GetUpgradeNeedNumInPack(InvGameItem item)
    {
        int nID = GetNeedItemID(GetConfig(item));
        return nID > 0 ? Hero.MyHero.ItemNumInPack(nID) : 0;
    }

    public bool IsCanUp(InvGameItem item)
    {
        return GetConfig(item) != null;
    }

    /// <summary>
    /// Online the server is asked (the cost operation for upgrading equipment) and its item update
    /// does it; offline the item becomes its upgrade, keeping its id, level and attributes, and the
    /// material is used up. Both need the material in the bag.
    /// </summary>
    public void UpgradeItem(InvGameItem item)
    {
        ItemUpgradeConfig cfg = GetConfig(item);
        if (cfg == null)
        {
            return;
        }
        int nCost = GetUpgradeCost(item);
        if (GetUpgradeNeedNumInPack(item) < nCost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughItem", null, true);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(NET_COST_OPERATE.CostOperate_UpEquip, item.ItemUID);
            return;
        }
        ItemBase upgrade = GameConfig.Instance.ItemDatabase.FindItemByID(cfg.UpgradeID);
        if (upgrade == null)
        {
            return;
        }
        List<InvGameItem> materials = Hero.MyHero.HeroBackpack.FindGPItemById(new int[] { GetNeedItemID(cfg) });
        foreach (InvGameItem material in materials)
        {
            int nTake = Mathf.Min(nCost, material.m_ItemNum);
            Hero.MyHero.HeroBackpack.RemoveStackItemByItem(material, nTake);
            nCost -= nTake;
            if (nCost <= 0)
            {
                break;
            }
        }
        item.baseItem = upgrade;
        Game.Instance.AddNewEvent(GameETypes.ItemUpgrade_Success);
    }

    /// <summary>
    /// Only equipment with core attributes takes part in inheritance.
    /// </summary>
    public bool CheckCanPut(InvGameItem item)
    {
        return item != null && item.IsEquipment() && item.m_ExAttr.Count > 0 && item != itemSource && item != itemDestination;
    }

    /// <summary>
    /// The first item put in gives, the second takes.
    /// </summary>
    public void InheritPutIn(InvGameItem item)
    {
        if (!CheckCanPut(item))
        {
            return;
        }
        if (itemSource == null)
        {
            itemSource = item;
        }
        else
        {
            itemDestination = item;
        }
        ShowInheritItems();
        if (onRefreshInherit != null)
        {
            onRefreshInherit();
        }
    }

    public void OpenInheritUI()
    {
        itemSource = null;
        itemDestination = null;
        ShowInheritItems();
    }

    /// <summary>
    /// The inherit frame's two slots show the items put in, the giving one first.
    /// </summary>
    void ShowInheritItems()
    {
        InheritFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INHERIT_FRAME) as InheritFrame;
        if (null != frame)
        {
            frame.m_Items[0].Item = itemSource;
            frame.m_Items[1].Item = itemDestination;
        }
    }

    /// <summary>
    /// The inheritance cost from the table of game defines, once both items are in.
    /// </summary>
    public int InheritCost
    {
        get
        {
            if (itemDestination == null)
            {
                return 0;
            }
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_InheritEq_Cost);
        }
    }

    /// <summary>
    /// Asks the server to move the source's attributes to the destination; its answer clears both.
    /// </summary>
    public void ApplyChangeAttr()
    {
        if (itemSource == null || itemDestination == null)
        {
            return;
        }
        NetLogic.Instance.EquipInherit(itemSource.ItemUID, itemDestination.ItemUID);
    }
}
