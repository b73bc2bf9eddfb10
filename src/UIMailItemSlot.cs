using UnityEngine;

/// <summary>
/// A mall item of the mall frame: a click selects it by its index.
/// </summary>
public class UIMailItemSlot : UIItemSlot
{
    public UISprite sp_h;

    [System.NonSerialized]
    public InvGameItem m_MailItem;

    public int m_Index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem = null;

    [System.NonSerialized]
    public MailFrame m_mf;

    protected override void OnSingleClick()
    {
        if (OnClickItem != null)
        {
            OnClickItem(m_Index);
        }
    }

    public override int GetSlotType()
    {
        return TYPE_STORE_SLOT;
    }

    public override bool IsLock()
    {
        return false;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    protected override InvGameItem observedItem
    {
        get { return m_MailItem; }
    }
}
