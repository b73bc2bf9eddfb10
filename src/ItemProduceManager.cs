using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Crafting from a print (drawing): the print's PrintConfig row names the materials, their counts
/// and the product.
/// </summary>
public class ItemProduceManager
{
    public delegate void voidDelgate();

    static ItemProduceManager s_Instance;
    public static ItemProduceManager MyItemProduceManager
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ItemProduceManager();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// The print in use, null when none is open.
    /// </summary>
    public InvGameItem PrintItem;
    /// <summary>
    /// The copy that drops the material the player went looking for (WayToMaterial), 0 for none.
    /// </summary>
    public int m_nWayCopyID;

    public voidDelgate onOpenUI;
    public voidDelgate onProduce;
    public voidDelgate onRefreshPlayerEquit;

    ItemProduceManager()
    {
        Game.Instance.onGameEvent += OnGameEvent;
        onOpenUI = OpenDrawing;
    }

    /// <summary>
    /// A print in use opens the drawing frame (a window over the bag).
    /// </summary>
    static void OpenDrawing()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_DRAWING_FRAME, null, false);
    }

    void OnGameEvent(GameEventArgs args)
    {
        if (args.Type == GameETypes.ItemProduce_OnProduceBack)
        {
            if (onProduce != null)
            {
                onProduce();
            }
            if (onRefreshPlayerEquit != null)
            {
                onRefreshPlayerEquit();
            }
        }
    }

    PrintConfig Print
    {
        get
        {
            PrintConfig cfg = null;
            if (PrintItem != null)
            {
                PrintConfig.dic.TryGetValue((int)PrintItem.baseItem.uid, out cfg);
            }
            return cfg;
        }
    }

    public void UsePrint(InvGameItem item)
    {
        PrintItem = item;
        if (onOpenUI != null)
        {
            onOpenUI();
        }
    }

    public void ClosePrint()
    {
        PrintItem = null;
    }

    public string GetPrintName()
    {
        return PrintItem != null ? PrintItem.name : string.Empty;
    }

    public InvGameItem GetProduct()
    {
        PrintConfig cfg = Print;
        return cfg != null ? InvGameItem.createNewItem(cfg.Product) : null;
    }

    public int GetMaterialNum()
    {
        PrintConfig cfg = Print;
        return (cfg != null && cfg.Materials != null) ? cfg.Materials.Length : 0;
    }

    /// <summary>
    /// How many of material i the hero has.
    /// </summary>
    public int GetMaterialNum(int i)
    {
        return Hero.MyHero.ItemNumInPack(Print.Materials[i]);
    }

    public int GetMaterialNeedNum(int i)
    {
        return Print.MaterialNum[i];
    }

    ItemBase GetMaterial(int i)
    {
        return GameConfig.Instance.ItemDatabase.FindItemByID(Print.Materials[i]);
    }

    public string GetMaterialIcon(int i)
    {
        ItemBase item = GetMaterial(i);
        return item != null ? item.iconName : string.Empty;
    }

    public string GetMaterialName(int i)
    {
        ItemBase item = GetMaterial(i);
        return item != null ? item.name : string.Empty;
    }

    public Color GetMaterialColor(int i, ref int nQuality)
    {
        ItemBase item = GetMaterial(i);
        nQuality = item != null ? (int)item.quality : 0;
        return InvGameItem.GetItemColorByQuality(nQuality);
    }

    /// <summary>
    /// Every material is there in the count the print asks.
    /// </summary>
    public bool IsCanProduce
    {
        get
        {
            if (Print == null)
            {
                return false;
            }
            for (int i = 0; i < GetMaterialNum(); i++)
            {
                if (GetMaterialNum(i) < GetMaterialNeedNum(i))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Online the server is asked (the cost operation for producing equipment from the print) and
    /// its answer brings the produce event; offline the print and its materials are used up, the
    /// product goes to the bag and the result comes back as that event.
    /// </summary>
    public void ApplyProduceItem()
    {
        if (!IsCanProduce)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(NET_COST_OPERATE.CostOperate_ProduceEquip, PrintItem.ItemUID);
            return;
        }
        PrintConfig cfg = Print;
        for (int i = 0; i < GetMaterialNum(); i++)
        {
            RemoveFromPack(cfg.Materials[i], cfg.MaterialNum[i]);
        }
        Hero.MyHero.HeroBackpack.RemoveStackItemByItem(PrintItem, 1);
        InvGameItem.AddItemToPack(InvGameItem.createNewItem(cfg.Product));
        Game.Instance.AddNewEvent(GameETypes.ItemProduce_OnProduceBack, null);
    }

    static void RemoveFromPack(int nID, int nNum)
    {
        List<InvGameItem> items = Hero.MyHero.HeroBackpack.FindGPItemById(new int[] { nID });
        if (items == null)
        {
            return;
        }
        foreach (InvGameItem item in items)
        {
            int nTake = Mathf.Min(nNum, item.m_ItemNum);
            Hero.MyHero.HeroBackpack.RemoveStackItemByItem(item, nTake);
            nNum -= nTake;
            if (nNum <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Goes to the first copy of the print's row that drops material index; false when it names
    /// none.
    /// </summary>
    public bool WayToMaterial(int index)
    {
        PrintConfig cfg = Print;
        if (cfg == null || cfg.Copy == null || index >= cfg.Copy.Length || cfg.Copy[index] <= 0)
        {
            return false;
        }
        m_nWayCopyID = cfg.Copy[index];
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME);
        return true;
    }
}
