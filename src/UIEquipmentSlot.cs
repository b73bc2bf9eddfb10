using UnityEngine;

/// <summary>
/// A slot of the hero's equipment: slot n shows Equipments[n - 1], or FashionEquipments[n - 2] in
/// the fashion frames. An item dropped on any slot of a frame is worn in the slot of its EQslot
/// (the bag drops on the frame's first slot); online the server is asked and its answer moves the
/// items, offline it is done here: the worn item goes back to the bag and the hero's attributes
/// follow. A click shows the worn item with its UnEquip button, which takes it off the same way;
/// in the gem inlay frame it picks that equipment for its sockets.
/// When the item shown changes, the frame plays its effect on the slot.
/// </summary>
public class UIEquipmentSlot : UIItemSlot
{
    public delegate void VoidDelegate();

    public ItemBase.Slot slot;
    /// <summary>
    /// The frame the slot shows in (role, fashion, gem inlay).
    /// </summary>
    public IFrame equipFrame;
    public VoidDelegate OnSlotChange;

    bool m_bShown = false;

    public override int GetSlotType()
    {
        return TYPE_EQUIPMENTSLOT;
    }

    public override bool IsLock()
    {
        return false;
    }

    bool IsFashionFrame
    {
        get { return equipFrame is FashionAvatarFrame || equipFrame is FashionInsetFrame; }
    }

    protected override InvGameItem observedItem
    {
        get
        {
            InvGameItem[] items = IsFashionFrame ? Hero.MyHero.myRoleData.FashionEquipments : Hero.MyHero.myRoleData.Equipments;
            int nIndex = (int)slot - (IsFashionFrame ? 2 : 1);
            return (nIndex >= 0 && nIndex < items.Length) ? items[nIndex] : null;
        }
    }

    static bool CanWear(InvGameItem item)
    {
        return item != null && (item.IsEquipment() || (int)item.baseItem.type == (int)ItemType.ItemType_Fashion)
            && item.baseItem.slot != ItemBase.Slot.None && Hero.MyHero.TestToEquip(item);
    }

    public override bool IsCanDrop()
    {
        return mDraggedItem == null || CanWear(mDraggedItem);
    }

    /// <summary>
    /// Puts item on; hands back the item itself when it can't be worn.
    /// </summary>
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        if (drag || item == null)
        {
            return null;
        }
        if (!CanWear(item))
        {
            return item;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ChangeEquip((int)item.baseItem.slot, item.ItemUID, true);
            return null;
        }
        Equip(item);
        return null;
    }

    /// <summary>
    /// Offline: item leaves the bag for its slot, the one worn there goes back to the bag.
    /// </summary>
    static void Equip(InvGameItem item)
    {
        bool bFashion = (int)item.baseItem.type == (int)ItemType.ItemType_Fashion;
        InvGameItem[] items = bFashion ? Hero.MyHero.myRoleData.FashionEquipments : Hero.MyHero.myRoleData.Equipments;
        int nIndex = (int)item.baseItem.slot - (bFashion ? 2 : 1);
        InvGameItem old = items[nIndex];
        Hero.MyHero.HeroBackpack.DeleteItemByUID(item.ItemUID);
        if (old != null)
        {
            TakeOff(old);
        }
        items[nIndex] = item;
        item.m_bEquipped = true;
        Hero.MyHero.AttrData.onBaseAttrCallback += item.GetBaseAttrData;
        Hero.MyHero.AttrData.onAttrCallback += item.GetAttrData;
        if (old != null)
        {
            Hero.MyHero.HeroBackpack.AddItem(old);
        }
        Hero.MyHero.RefreshPlayerEquipment();
        Hero.MyHero.RefreshMainFrameAttr();
    }

    /// <summary>
    /// Offline: the item no longer counts as worn, nor adds to the hero's attributes.
    /// </summary>
    static void TakeOff(InvGameItem item)
    {
        Hero.MyHero.AttrData.onBaseAttrCallback -= item.GetBaseAttrData;
        Hero.MyHero.AttrData.onAttrCallback -= item.GetAttrData;
        item.m_bEquipped = false;
    }

    protected override void UpdateItem()
    {
        InvGameItem old = mItem;
        base.UpdateItem();
        if (m_bShown && mItem != old)
        {
            if (mItem != null && equipFrame != null)
            {
                equipFrame.ShowEffect(transform.position);
            }
            if (OnSlotChange != null)
            {
                OnSlotChange();
            }
        }
        m_bShown = true;
    }

    protected override void OnSingleClick()
    {
        // In the gem inlay frame a gear slot picks the equipment whose sockets the frame shows.
        InsertFrame insert = equipFrame as InsertFrame;
        if (null != insert && insert.selectSlot != this)
        {
            insert.ShowInsert(slot);
            return;
        }
        if (observedItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, new Callback[] { OnUnEquip }, new string[] { "UnEquip" });
        }
    }

    /// <summary>
    /// Takes the worn item off: online the server is asked and its item events move it to the bag;
    /// offline it goes back to the bag here when there is room.
    /// </summary>
    void OnUnEquip()
    {
        InvGameItem item = observedItem;
        if (item == null || IsFashionFrame)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ChangeEquip((int)slot, item.ItemUID, false);
            return;
        }
        if (Hero.MyHero.HeroBackpack.AddItem(item))
        {
            Hero.MyHero.myRoleData.Equipments[(int)slot - 1] = null;
            TakeOff(item);
            Hero.MyHero.RefreshPlayerEquipment();
            Hero.MyHero.RefreshMainFrameAttr();
        }
    }
}
