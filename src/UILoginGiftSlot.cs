using UnityEngine;

/// <summary>
/// One chest of the login gift frame. A closed chest (no item) asks for its award when clicked;
/// an opened one shows its item, marked when it was got today.
/// </summary>
public class UILoginGiftSlot : UIStorageSlot
{
    public GameObject go_Got;
    public GameObject go_Double;
    public GameObject go_Closed;

    [System.NonSerialized]
    public int mIndex;

    InvGameItem m_Item;

    public InvGameItem ObItem
    {
        get { return m_Item; }
        set
        {
            m_Item = value;
            go_Closed.SetActive(null == value);
            go_Double.SetActive(false);
        }
    }

    public bool Got
    {
        set { go_Got.SetActive(value); }
    }

    /// <summary>
    /// Shows the award just got in this chest.
    /// </summary>
    public void ShowSlot()
    {
        ObItem = ExchangeManager.MyExchangeManager.ItemInChest[mIndex];
        Got = true;
    }

    public void ShowDouble()
    {
        go_Double.SetActive(true);
    }

    protected override InvGameItem observedItem
    {
        get { return m_Item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return m_Item; }
    }

    protected override void OnDoublecClick()
    {
    }

    protected override void OnSingleClick()
    {
        if (null == m_Item)
        {
            ExchangeManager.MyExchangeManager.ApplyGetLGAward(mIndex);
        }
        else if (null != m_Item.baseItem)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, m_Item);
        }
    }

    protected override bool CanDrag
    {
        get { return false; }
    }
}
