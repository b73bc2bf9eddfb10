/*
 * A wing feather bag slot whose item is read from the feather pack on every access, using the
 * hero's current bag index and this slot's number. A single click opens a tooltip menu whose
 * actions depend on whether the wing feather frame is open: equip and sell for feathers, sell only
 * for other items, or compound and sell when the frame is closed. A double click runs those
 * actions directly instead.
 */
using UnityEngine;

public class UIWingBagSlot : UIStorageSlot
{

    protected override InvGameItem observedItem
    {
        get
        {
            return WingManager.MyWingManager.m_HeroFeatherPack.GetItemFromBag(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        }
    }

    public override InvGameItem ObservedItem
    {
        get
        {
            return WingManager.MyWingManager.m_HeroFeatherPack.GetItemFromBag(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        }
    }

    protected override bool IsColorMask()
    {
        return false;
    }

    void OnEquip()
    {
        if (observedItem != null)
        {
            if (observedItem.baseItem.type == (int)ItemType.WING_FEATHER)
            {
                WingManager.MyWingManager.Replace(observedItem, false);
            }
        }
    }

    void Onsale()
    {
        if (observedItem == null) return;
        // Stacks sell for the unit price times the count, and a count of 0 or 1 counts as one;
        // e.g. price 20 with 5 items gives 100.
        int nNum = observedItem.m_ItemNum > 1 ? observedItem.m_ItemNum : 1;
        int sellPrice = (int)observedItem.baseItem.itemprice * nNum;

        // The box shows the coloured localized name, the total price and the localized sell type
        // text, and OnOkSale is passed as its callback.
        MessageBox.Show("tip", "SaleItemTip",
            new string[] { "[" + observedItem.ItemColorHex + "]" + Localization.instance.Get(observedItem.name)+"[-]",
                           sellPrice.ToString(),Localization.instance.Get(observedItem.ItemSellType)}, null, OnOkSale, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);

    }

    protected override bool CanDrag
    {
        get
        {
            return false;
        }
    }

    void OnOkSale(object[] args)
    {
        // Sells mItem, the base slot's item field, rather than observedItem.
        Hero.MyHero.SellItem(mItem, true);
    }

    public override bool IsLock()
    {
        return false;
    }
    //拖到合成领域
    void OnCompound()
    {
        InvGameItem item = observedItem;
        if (item == null)
            return;
        // Compounding stops with a tip when the gem has no combined result, or when the stack is
        // smaller than the needed count. Otherwise the compound frame's slot shows the needed
        // count and receives this item.
        if (SocketGemManager.MySocketGemManager .GemAfterCombine (item) == null)
        {
            MessageBox.Show("tip", "DimandCompoundDiableTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            return;
        }
        if (item.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(item))
        {
            MessageBox.Show("tip", "DimandCompoundLackTip", new string[]{SocketGemManager.MySocketGemManager.GetCombineNeedNum(item).ToString()}, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
            return;
        }

        CompoundFrame _frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
        _frame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(observedItem).ToString();
        UIDimandCompoundSlot.m_item = observedItem;
    }
    //单击弹菜单 
    protected override void OnSingleClick()
    {
        if (ObservedItem != null)
        {
            IFrame _Frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_WING_FEATHER_FRAME);
            if (null != _Frame && _Frame.bActive)
            {
                if (observedItem.baseItem.type == (int)ItemType.WING_FEATHER)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnEquip, Onsale }, new string[] { "Equip", "Sale" });
                }
                else
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { Onsale }, new string[] { "Sale" });
                }
            }
            else
            {
                ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { OnCompound, Onsale }, new string[] { "Compound", "Sale" });
            }
        }
    }

    //双击快捷操作
    protected override void OnDoublecClick()
    {
        if (observedItem != null)
        {
            IFrame _Frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_WING_FEATHER_FRAME);
            // With the feather frame open, a non-feather does nothing here. Compound runs only
            // when the compound frame is also open, so both actions can run on one double click.
            if (null != _Frame && _Frame.bActive)
            {
                if (observedItem.baseItem.type == (int)ItemType.WING_FEATHER)
                {
                    WingManager.MyWingManager.Replace(observedItem, false);
                }
            }
            CompoundFrame _frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
            if (null != _frame && _frame.bActive)
            {
                OnCompound();
            }
        }
    }
}
