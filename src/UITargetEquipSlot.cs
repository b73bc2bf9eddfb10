/// <summary>
/// A read-only equipment slot showing another role's gear: it can't be dragged from or dropped on.
/// Its item comes from OtherRoleInfo. In fashion view it reads FashionEquipments at slot minus 2.
/// Otherwise the wing slot reads Wing and other slots read equipments at slot minus 1, returning
/// null when the slot number exceeds the array length. A single click shows the item's tooltip; a
/// double click does nothing.
/// </summary>
public class UITargetEquipSlot : UIEquipmentSlot
{
    #region 变量
    /// <summary>
    /// 盖否可拖拽
    /// </summary>
    protected override bool CanDrag
    {
        get
        {
            return false;
        }
    }

    // 装备能否放进
    public override bool IsCanDrop()
    {
        return false;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            if (TargetFrame.bShowFashion)
            {
                return OtherRoleInfo.Instance.FashionEquipments[(byte)slot - 2];
            }
            else
            { 
                if (ItemBase.Slot.Wing != slot)
                {
                    if (OtherRoleInfo.Instance.equipments.Length < (byte)slot)
                    {
                        return null;
                    }
                    InvGameItem item = OtherRoleInfo.Instance.equipments[(byte)slot - 1];
                    return item;
                }
                else
                {
                    return OtherRoleInfo.Instance.Wing;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 内部单击事件
    /// </summary>
    override protected void OnSingleClick()
    {
        if (observedItem != null)
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
    }

    /// <summary>
    /// 内部双击事件
    /// </summary>
    override protected void OnDoublecClick()
    {
       
    }
}
