/*
 * A storage slot for a directly assigned item that cannot be dragged. A single click shows its
 * tooltip, LV shows or hides a level label, and CanChoose fades the slot's widgets when the item
 * is not selectable.
 */
using UnityEngine;

public class UITreasureSlot : UIStorageSlot
{

    public UISprite icon_h;
    private InvGameItem m_tItem;
    public UILabel lb_lv;
    private bool m_can = true;

    public string LV
    {
        set
        {
            // The string "-1" hides the level label; any other value is shown as given.
            if (value == "-1") {
				lb_lv.gameObject.SetActive(false);
			} else {
				lb_lv.gameObject.SetActive(true);
				lb_lv.text = value;
			}
        }
    }
    public InvGameItem m_invItem
    {
        get
        {
            return m_tItem;
        }
        set
        {
            m_tItem = value;
        }
    }
    public bool CanChoose
    {
        get
        {
            return m_can;
        }
        set
        {
            // Widgets are recoloured only when the value actually changes.
            if (m_can != value)
            {
                m_can = value;
                UpdateWs();
            }
        }
    }
    private void UpdateWs()
    {
        UIWidget[] wsAll = gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ws in wsAll)
        {
            // icon_h keeps its alpha; every other child widget drops to alpha 0.15 while not
            // choosable and returns to 1 when choosable.
            if (ws != icon_h)
            {
                Color color = ws.color;
                color.a = m_can ? 1f : 0.15f;
                ws.color = color;
            }

        }

    }

    protected override InvGameItem observedItem
    {
        get
        {
            return m_invItem;
        }
    }

    public override InvGameItem ObservedItem
    {
        get
        {
            return m_invItem;
        }
    }

    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
    }

    protected override void OnDoublecClick()
    {
        base.OnDoublecClick();
    }
    protected override bool CanDrag
    {
        get
        {
            return false;
        }
    }
}
