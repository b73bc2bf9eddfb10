/*
 * Guild store slot showing one item, its name, its price and a buy button. Assigning
 * m_GuildShowItem sets the price label, and both observedItem overrides return that item to the
 * base slot logic. Drags on the button page the owning GuildStoreFrame. Replace, IsCanDrop and
 * IsLock stop items from being dropped into or swapped out of the slot.
 */
using UnityEngine;
using Lite;

public class UIGuildStoreItemSlot : UIItemSlot
{
    public UIEventListener btn_Buy;
    public UILabel lb_cost;

    public UISprite sp_h;

    InvGameItem m_guildShowItem;
    public InvGameItem m_GuildShowItem
    {
        get
        {
            return m_guildShowItem;
        }
        set
        {

            // The value must be non-null, since the cost lookup dereferences its baseItem right
            // away.
            m_guildShowItem = value;
            lb_cost.text = GuildStoreManage.Instance.ItemCost((int)m_guildShowItem.baseItem.uid).ToString();
        }
    }

    public int m_Index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem = null;

    public GuildStoreFrame m_mf;

    private float lastTime = 0;
    public float m_DragTime = 0.5f;

    public UILabel lb_ItemName;

    public UISprite spr_Buy;
    public UILabel lab_btnTitle;

    protected override void OnSingleClick()
    {
        if (OnClickItem != null)
        {
            OnClickItem(m_Index);
        }
    }

    protected override void Start()
    {
        base.Start();
        btn_Buy.onClick += delegate(GameObject go)
        {
            // A click is ignored while the manager's BuyGuildStoreItemID already equals this
            // item's uid.
            if (GuildStoreManage.Instance.BuyGuildStoreItemID == (int)m_guildShowItem.baseItem.uid)
                return;
            GuildStoreManage.Instance.BuyItem((int)m_guildShowItem.baseItem.uid);
        };
        btn_Buy.onDrag += delegate(GameObject go, Vector2 delta)
        {
            OnDrag(delta);
        };
    }
    /// <summary>
    /// 0 makes the button clickable with the "btn_Buy" title. 1 disables its collider, shows
    /// "btn_Buyed" and drops the sprite alpha to 38/255. Any other value changes nothing.
    /// </summary>
    public void SetBuyBtnState(int isBuy)
    {
        if (isBuy == 0)
        {
            btn_Buy.collider2D.enabled = true;
            lab_btnTitle.text = Localization.Localize("btn_Buy");
            Color bC_buy = new Color(255f, 255f, 255f, 255f);
            spr_Buy.color = bC_buy;
        }
        else if (isBuy == 1)
        {
            btn_Buy.collider2D.enabled = false;
            lab_btnTitle.text = Localization.Localize("btn_Buyed");
            Color bC_buy = spr_Buy.color;
            bC_buy.a = 38f / 255f;
            spr_Buy.color = bC_buy;
        }
    }
    void OnDrag(Vector2 delta)
    {
        // Throttles paging to one turn per m_DragTime seconds. With 0.5, drags at 1.0 s and 1.3 s
        // turn once, and the next turn needs 1.5 s or later. The timestamp is also updated when
        // delta.x is 0.
        if (Time.time - lastTime < m_DragTime)
        {
            return;
        }
        lastTime = Time.time;
        // Dragging left (negative x) goes to the next page, and dragging right goes to the
        // previous page.
        if (delta.x < 0)
        {
            m_mf.NextPage();
        }
        if (delta.x > 0)
        {
            m_mf.LastPage();
        }
    }
    public override int GetSlotType()
    {
        return (int)eSlotType.E_TYPE_GUILDSHOW;
    }
    /// <summary>
    /// Refreshes the item name and its quality colour as a side effect whenever the base slot asks,
    /// then reports the slot as never locked.
    /// </summary>
    public override bool IsLock()
    {
        if (observedItem != null)
        {
            lb_ItemName.text = Localization.instance.Get(observedItem.baseItem.name);
            lb_ItemName.color = InvGameItem.GetItemColorByQuality((int)observedItem.baseItem.quality);
        }
        return false;
    }
    /// <summary>
    /// Returning null and refusing drops keep the slot display-only.
    /// </summary>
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
        get { return m_GuildShowItem; }
    }
    public override InvGameItem ObservedItem
    {
        get { return m_GuildShowItem; }
    }
}
