using UnityEngine;

/// <summary>
/// A mall item of the mall frame: a click selects it by its index, its buy button buys it through
/// the mall, and it shows its price.
/// </summary>
public class UIMailItemSlot : UIItemSlot
{
    public UISprite sp_h;
    public UIEventListener btn_Buy;
    public UILabel lb_cost;

    [System.NonSerialized]
    public InvGameItem m_MailItem;

    public int m_Index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem = null;

    [System.NonSerialized]
    public MailFrame m_mf;

    protected override void Start()
    {
        base.Start();
        btn_Buy.onClick += delegate(GameObject go) { MallManager.MyMallManager.BuyItem(m_Index); };
    }

    /// <summary>
    /// The price of the item at this slot's index on the mall's page.
    /// </summary>
    protected override void LateUpdateitem()
    {
        lb_cost.text = MallManager.MyMallManager.ItemCost(m_Index).ToString();
    }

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
