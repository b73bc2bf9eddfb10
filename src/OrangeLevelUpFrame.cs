/*
 * The upgrade screen for the item held in UIOrangeLUItem.Item. The level-up button asks
 * ItemUpgradeManager to upgrade it. The success event then plays a sound, restarts the effect,
 * re-reads the item from the backpack by UID, and shows the next result and the material count.
 * Gold, gem and InheritCrystal labels follow Hero attribute changes. Other buttons open the
 * inherit frame, or the orange store stocked with NPC 1006's cost-type-5 items grouped by page.
 * Events are subscribed in OnLoad and removed in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OrangeLevelUpFrame : IFrame {
    public UIEventListener btn_Exchange;
    public UIEventListener btn_LU;
    public UIEventListener btn_Inherit;
    public UILabel lb_Courage;
    public UILabel lb_Gold;
    public UILabel lb_Dimand;
    public GameObject go_Effect;
    public UILvUpMaterial m_Material;

    /// <summary>
    /// Set only by the exchange button, before LoadSellItem filters the store table with it.
    /// </summary>
    private int npcId;
    /// <summary>
    /// Both dictionaries map a store PageId to its items. Items with CostType 5 go to
    /// OrangeSellList, and all other cost types go to SellList.
    /// </summary>
    private Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>> ();
    private Dictionary<int, List<SellItem>> OrangeSellList = new Dictionary<int, List<SellItem>> ();
    public override void OnLoad () {
        Hero.onAttrDataChanged += OnAttrUpdate;
        btn_LU.onClick += OnLvUP;
        btn_Exchange.onClick += delegate (GameObject go) {
            npcId = 1006;
            // The items are loaded before ShowUI so that OrangeSellList is filled when
            // OnStoreOpenCallBack runs.
            LoadSellItem ();
            CommonUIManager.Instance.ShowUI (ID_FRAME.ID_ORANGLE_STORE_FRAME, OnStoreOpenCallBack);
        };

        btn_Inherit.onClick += delegate (GameObject go) {
            CommonUIManager.Instance.ShowUI (ID_FRAME.ID_INHERIT_FRAME);
        };

        ItemUpgradeManager.MyItemUpgradeManager.onUpgradeSuccess += OnResult;
        base.OnLoad ();
    }
    private void OnStoreOpenCallBack () {
        OrangeStoreFrame store = CommonUIManager.Instance.GetFrame (ID_FRAME.ID_ORANGLE_STORE_FRAME) as OrangeStoreFrame;
        if (store != null) {
            // Only page 0 is passed to the store. The dictionary indexer throws if no cost-type-5
            // item has PageId 0.
            store.UpdateItems (OrangeSellList[0], OrangeStoreFrame.STORE_TYPE.ALL_LEVEL, npcId);
        }
    }
    public void LoadSellItem () {
        SellList.Clear ();
        OrangeSellList.Clear ();
        // Both dictionaries are rebuilt from the whole NpcStore table, and each item takes the
        // first CostNum entry as its cost. For example, matching CostType 5 rows on pages 0 and 1
        // give OrangeSellList the keys 0 and 1.
        foreach (int Id in NpcStore.dic.Keys) {
            if (NpcStore.dic[Id].NPCID == npcId) {
                NpcStore nStore = NpcStore.dic[Id];
                SellItem item = new SellItem ();
                item.CostType = nStore.CostType;
                item.ItemCost = nStore.CostNum[0];
                item.ItemID = nStore.ItemId;
                if (item.CostType == 5) {
                    if (OrangeSellList.ContainsKey (nStore.PageId)) {
                        // A key whose list is null gets a new list before the item is added.
                        if (OrangeSellList[nStore.PageId] == null) {
                            OrangeSellList[nStore.PageId] = new List<SellItem> ();
                        }
                        OrangeSellList[nStore.PageId].Add (item);
                    } else {
                        OrangeSellList.Add (nStore.PageId, new List<SellItem> ());
                        OrangeSellList[nStore.PageId].Add (item);
                    }
                } else {
                    if (SellList.ContainsKey (nStore.PageId)) {
                        if (SellList[nStore.PageId] == null) {
                            SellList[nStore.PageId] = new List<SellItem> ();
                        }
                        SellList[nStore.PageId].Add (item);
                    } else {
                        SellList.Add (nStore.PageId, new List<SellItem> ());
                        SellList[nStore.PageId].Add (item);
                    }
                }

            }
        }
    }
    private void OnDestroy () {
        Hero.onAttrDataChanged -= OnAttrUpdate;
        ItemUpgradeManager.MyItemUpgradeManager.onUpgradeSuccess -= OnResult;
    }
    private void OnResult () {
        Hero.PlaySound (227);
        NGUITools.ResetGameObject (go_Effect);
        // The item is fetched again by UID after the upgrade. If it is no longer in the backpack,
        // the result and material are cleared. If it has no further upgrade, the selection is
        // cleared as well.
        if (UIOrangeLUItem.Item != null) {
            UIOrangeLUItem.Item = Hero.MyHero.GetBackpackItemByUID (UIOrangeLUItem.Item.ItemUID);

            if (UIOrangeLUItem.Item != null) {
                InvGameItem iGame = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeItem (UIOrangeLUItem.Item);
                if (iGame != null) {
                    UIOrangeLUResult.Item = iGame;
                    InvGameItem material = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem (UIOrangeLUItem.Item);
                    SetMaterial (material);
                } else {
                    UIOrangeLUResult.Item = null;
                    UIOrangeLUItem.Item = null;
                    SetMaterial (null);
                }
            } else {
                UIOrangeLUResult.Item = null;
                SetMaterial (null);
            }
        }
    }
    private void OnLvUP (GameObject go) {
        // With no item selected, the level-up button does nothing.
        if (UIOrangeLUItem.Item == null) {
            return;
        }
        ItemUpgradeManager.MyItemUpgradeManager.UpgradeItem (UIOrangeLUItem.Item);
    }
    /// <summary>
    /// The type argument is ignored, and every call refreshes all three labels.
    /// </summary>
    private void OnAttrUpdate (Hero.E_ATTR_DATA type) {
        if (Hero.MyHero == null) {
            return;
        }
        string txt = String.Empty;
        // Values above 10,000,000 are divided by 1000 and suffixed with K, so 20,000,000 shows as
        // 20000K. Exactly 10,000,000 still shows in full.
        if (Hero.MyHero.Gold > 10000000) {
            txt = (Hero.MyHero.Gold / 1000).ToString () + "K";
        } else {
            txt = Hero.MyHero.Gold.ToString ();
        }

        // A label is written only when its text would change.
        if (txt != lb_Gold.text) {
            lb_Gold.text = txt;
        }

        string txt1 = String.Empty;
        if (Hero.MyHero.Gem > 10000000) {
            txt1 = (Hero.MyHero.Gem / 1000).ToString () + "K";
        } else {
            txt1 = Hero.MyHero.Gem.ToString ();
        }

        if (txt1 != lb_Dimand.text) {
            lb_Dimand.text = txt1;

        }

        string txt2 = Hero.MyHero.InheritCrystal.ToString ();
        if (txt2 != lb_Courage.text) {
            lb_Courage.text = txt2;
        }
    }
    public void SetMaterial (InvGameItem item) {
        if (item != null) {
            int nedNum = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedNumInPack (UIOrangeLUItem.Item);
            int costNum = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeCost (UIOrangeLUItem.Item);
            // Green when the backpack holds at least the cost. For example, 3 in the pack against
            // a cost of 5 shows a red "3/5".
            Color c = (nedNum >= costNum) ? Color.green : Color.red;
            m_Material.lb_Num.color = c;
            m_Material.lb_Num.text = nedNum.ToString () + "/" + costNum.ToString ();
            m_Material.lb_Num.enabled = true;
            m_Material.Item = item;
        } else {
            m_Material.lb_Num.enabled = false;
            m_Material.Item = null;
        }
    }
    protected override void OnActive (bool active) {
        base.OnActive (active);
        if (active) {
            // LGood is 1 while the frame is shown and 0 when it is hidden.
            UIStorageSlot.LGood = 1;
            // Passing GOLD refreshes all three labels, and the selection, result, effect and
            // material are all reset on each showing.
            OnAttrUpdate (Hero.E_ATTR_DATA.GOLD);
            UIOrangeLUItem.Item = null;
            UIOrangeLUResult.Item = null;
            go_Effect.SetActive (false);
            SetMaterial (null);
        } else {
            UIStorageSlot.LGood = 0;
        }
    }
}
