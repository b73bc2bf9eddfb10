/*
 * One gem socket of equip, at index slot, showing insertItem. It is locked when equip's opened
 * socket count is not above slot. Clicking a locked socket shows the open-hole cost, and OK either
 * opens it or opens the buy frame for the socket item. Unlocked, a single click offers UnEquip in
 * the tooltip and a double click pulls the gem out directly. It can't be dragged or dropped onto.
 */
using UnityEngine;

public class UIDimandSlot : UIStorageSlot
{
    [HideInInspector]
    public InvGameItem insertItem = null;
    public InvGameItem equip;

    protected override InvGameItem observedItem
    {
        get { return insertItem; }
    }

    protected override bool CanDrag
    {
        get { return false; }
    }

    public override void OnDrop(GameObject go)
    {

    }
    public override bool IsCanDrop()
    {
        return false;
    }
    public override bool IsLock()
    {
        // Zero-based: with 2 sockets open, slots 0 and 1 are usable and 2 upward are locked.
        return equip.m_CurSocketNum <= slot;
    }
    protected override void OnSingleClick()
    {
        if (IsLock())
        {
            //open hole
            if (equip.SocketItemNeedNum <= equip.SocketItemInPack)
            {
                // The owned count is colored green when it covers the need and red otherwise; both
                // branches use the same OK callback.
                MessageBox.Show("tip", "OpenHoleDes", new string[] { Localization.Localize(equip.SocketItem.name), "[00ff00]" + 
                    equip.SocketItemInPack.ToString(), equip.SocketItemNeedNum.ToString() + "[-]" }, null, OnOpenHoleOk);
            }
            else
            {
                MessageBox.Show("tip", "OpenHoleDes", new string[] { Localization.Localize(equip.SocketItem.name), "[ff0000]" + 
                    equip.SocketItemInPack.ToString(), equip.SocketItemNeedNum.ToString() + "[-]" }, null, OnOpenHoleOk);
            }
        }
        else
        {
            //unEquip gem
            if (observedItem != null)
            {
                ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem,
                    new Callback[] { OnUnEquip }, new string[] { "UnEquip" }, false, true); 
            }
        }
    }

    void OnOpenHoleOk(object[] args)
    {

        // Materials are checked again on OK rather than relying on the state when the box opened.
        if (equip.SocketItemNeedNum <= equip.SocketItemInPack)
        {
            equip.ApplyAddSocket();
        }
        else
        {
            BuyItemFrame.BuyItemID = equip.SocketItemID;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
        }
    }

    void OnUnEquip()
    {
        if (observedItem != null)
        {
            // equip is passed by ref together with this socket's index.
            SocketGemManager.MySocketGemManager.PullOutGem(ref equip, slot);
        }
    }

    protected override void OnDoublecClick()
    {
        if (observedItem != null)
        {
            //unequip gem
            SocketGemManager.MySocketGemManager.PullOutGem(ref equip, slot);
        }
    }
}
