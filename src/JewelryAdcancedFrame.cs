/*
 * Jewelry advancement screen in which item1 holds the piece. Its itemStrengthen row, keyed by base
 * item uid and indexed by upgrade level, gives both the material count and the success chance. The
 * advance button sends a request only when the pack holds enough material. ClearInfo runs on
 * activation and on SocketGemManager's unequip event; it empties the three slots and disables the
 * button until UpdateInfo enables it again.
 */
using UnityEngine;

public class JewelryAdcancedFrame : IFrame {

    public UIEventListener btn_Advanced;
    public UIJewelryAdvancedSlot item1;
    public UIJewelryAdvanceNeedItemSlot item2;
    public UIJewelryAdvancedFinishSlot item3;

    public UILocalize successRate;

    public UILabel successRateNum;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            ClearInfo();
        }
    }

    void Start()
    {
        btn_Advanced.onClick += new UIEventListener.VoidDelegate(OnClickBtnAdvanced);

        SocketGemManager.MySocketGemManager.onUnEquipItem += ClearInfo;
    }

    void OnDestroy()
    {
        SocketGemManager.MySocketGemManager.onUnEquipItem -= ClearInfo;
    }

    void OnClickBtnAdvanced(GameObject go)
    {
        int itemID = (int)item1.ObservedItem.baseItem.uid;
        int level = item1.ObservedItem.m_nItemUpgradeLevel;
        // The material is the first nItemID entry. For example, upItemNum[level] of 3 with only 2
        // in the pack shows NotEnoughItem and sends nothing.
        if (itemStrengthen.dic[itemID].upItemNum[level] <= Hero.MyHero.ItemNumInPack(itemStrengthen.dic[itemID].nItemID[0]))
        {
            NetLogic.Instance.Jewelry_jinjie(item1.ObservedItem.ItemUID);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotEnoughItem");
            return;
        }
    }

    public void UpdateInfo()
    {
        btn_Advanced.GetComponent<BoxCollider2D>().enabled = true;
        NGUITools.GrayGameObject(btn_Advanced.gameObject, false);
        successRate.gameObject.SetActive(true);
        successRateNum.gameObject.SetActive(true);
        // upChance is divided by 10000 and multiplied by 100 after a float cast, which keeps the
        // fraction; for example, 2500 shows as "25%".
        successRateNum.text = (float)itemStrengthen.dic[(int)item1.ObservedItem.baseItem.uid].upChance[item1.ObservedItem.m_nItemUpgradeLevel] / 10000 * 100 + "%";
    }

    public void ClearInfo()
    {
        if (item1 != null)
        {
            // m_item is static on each slot class, so clearing it affects every instance of that
            // slot type.
            UIJewelryAdvancedSlot.m_item = null;
        }
        if (item2 != null)
        {
            UIJewelryAdvanceNeedItemSlot.m_item = null;
        }
        if (item3 != null)
        {
            UIJewelryAdvancedFinishSlot.m_item = null;
        }
        btn_Advanced.GetComponent<BoxCollider2D>().enabled = false;
        NGUITools.GrayGameObject(btn_Advanced.gameObject, true);
        successRate.gameObject.SetActive(false);
        successRateNum.gameObject.SetActive(false);
    }

}
