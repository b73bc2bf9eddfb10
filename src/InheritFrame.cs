/*
 * Drives an inheritance screen. The inherit button forwards to ItemUpgradeManager, whose
 * onRefreshInherit event then updates the cost label and resets the effect object. Two side
 * buttons open an NPC store, filled from the NpcStore table for NPC 1006, and a levelling screen
 * gated at hero level 30. The gold, gem and InheritCrystal labels follow Hero.onAttrDataChanged,
 * and both event subscriptions made in OnLoad are removed in OnDestroy. Each activation hides the
 * effect, repaints the currency labels, calls OpenInheritUI and shows the manager's current cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class InheritFrame : IFrame
{
    public UILvUpMaterial[] m_Items;
    public UIEventListener btn_Inherit;
    public UIEventListener[] btn_Ohters;
    public UILabel lb_Cost;
    public GameObject go_Effect;
    public UILabel lb_Courage;
    public UILabel lb_Gold;
    public UILabel lb_Dimand;

    int npcId;
    /// <summary>
    /// Sell entries are grouped by store page id. Entries with cost type 5 go to OrangeSellList and
    /// all others go to SellList.
    /// </summary>
    Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>>();
    Dictionary<int, List<SellItem>> OrangeSellList = new Dictionary<int, List<SellItem>>();

    public override void OnLoad()
    {
        base.OnLoad();
        // The store frame is shown with OnStoreOpenCallBack, which reads OrangeSellList, so the
        // lists are rebuilt for this NPC just before ShowUI.
        btn_Ohters[0].onClick += (GameObject go) =>
            {
                npcId = 1006;
                LoadSellItem();
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORANGLE_STORE_FRAME, OnStoreOpenCallBack, false);
            };

        btn_Ohters[1].onClick += (GameObject go) =>
            {
                if (Hero.MyHero.Level >= 30)
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORANGE_LEVELUP_FRAME, null, false);
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("open50level");
                }
            };

        btn_Inherit.onClick += (GameObject go) =>
            {
                ItemUpgradeManager.MyItemUpgradeManager.ApplyChangeAttr();
            };

        Hero.onAttrDataChanged += OnAttrUpdate;
        ItemUpgradeManager.MyItemUpgradeManager.onRefreshInherit += onRefreshInherit;
    }

    void OnStoreOpenCallBack()
    {
        OrangeStoreFrame storeFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGLE_STORE_FRAME) as OrangeStoreFrame;
        if (null != storeFrame)
        {
            storeFrame.UpdateItems(OrangeSellList[0], OrangeStoreFrame.STORE_TYPE.ALL_LEVEL, npcId);
        }
    }

    public void LoadSellItem()
    {
        SellList.Clear();
        OrangeSellList.Clear();
        // Both lists are cleared and rebuilt by scanning every NpcStore entry and keeping only
        // those whose NPCID matches npcId. Only the first CostNum value becomes the price.
        foreach (int key in NpcStore.dic.Keys)
        {
            NpcStore store = NpcStore.dic[key];
            if (store.NPCID != npcId)
            {
                continue;
            }

            SellItem sell = new SellItem();
            sell.CostType = store.CostType;
            sell.ItemCost = store.CostNum[0];
            sell.ItemID = store.ItemId;

            Dictionary<int, List<SellItem>> target = sell.CostType == 5 ? OrangeSellList : SellList;
            List<SellItem> page;
            // A missing or null page list is created on first use, so entries with the same PageId
            // accumulate in one list in table iteration order.
            if (!target.TryGetValue(store.PageId, out page) || page == null)
            {
                page = new List<SellItem>();
                target[store.PageId] = page;
            }
            page.Add(sell);
        }
    }

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrUpdate;
        ItemUpgradeManager.MyItemUpgradeManager.onRefreshInherit -= onRefreshInherit;
    }

    /// <summary>
    /// The type argument is not consulted: any attribute change repaints all three labels, and each
    /// label is written only when its text differs.
    /// </summary>
    void OnAttrUpdate(Hero.E_ATTR_DATA type)
    {
        if (Hero.MyHero == null)
        {
            return;
        }

        string goldText;
        // Values above ten million are shown in thousands with a K suffix; for example, 20,000,000
        // gold shows as "20000K".
        if (Hero.MyHero.Gold > 10000000)
        {
            goldText = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
        {
            goldText = Hero.MyHero.Gold.ToString();
        }
        if (goldText != lb_Gold.text)
        {
            lb_Gold.text = goldText;
        }

        string gemText;
        if (Hero.MyHero.Gem > 10000000)
        {
            gemText = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            gemText = Hero.MyHero.Gem.ToString();
        }
        if (gemText != lb_Dimand.text)
        {
            lb_Dimand.text = gemText;
        }

        string crystalText = Hero.MyHero.InheritCrystal.ToString();
        if (crystalText != lb_Courage.text)
        {
            lb_Courage.text = crystalText;
        }
    }

    void onRefreshInherit()
    {
        lb_Cost.text = ItemUpgradeManager.MyItemUpgradeManager.InheritCost.ToString();
        // Each refresh reported by the manager updates the cost and resets the effect object
        // through NGUITools.
        NGUITools.ResetGameObject(go_Effect);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            go_Effect.SetActive(false);
            OnAttrUpdate(Hero.E_ATTR_DATA.GOLD);
            // The cost label is read only after OpenInheritUI has been called.
            ItemUpgradeManager.MyItemUpgradeManager.OpenInheritUI();
            lb_Cost.text = ItemUpgradeManager.MyItemUpgradeManager.InheritCost.ToString();
        }
    }
}
