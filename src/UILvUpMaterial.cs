using UnityEngine;

/// <summary>
/// The material an upgrade or inherit needs, with its count.
/// </summary>
public class UILvUpMaterial : UIStorageSlot
{
    public UILabel lb_Num;

    [System.NonSerialized]
    public InvGameItem Item;

    protected override InvGameItem observedItem
    {
        get { return Item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return Item; }
    }

    protected override void OnDoublecClick()
    {
    }

    protected override void OnSingleClick()
    {
        if (observedItem != null && observedItem.baseItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
        }
    }

    protected override bool CanDrag
    {
        get { return false; }
    }
}
