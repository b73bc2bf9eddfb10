/*
 * Result slot of the gem compound screen, holding the combined gem in a static field that
 * UIDimandCompoundSlot sets. The result shows only while the source stack has more than one gem.
 * It refuses drops, ignores double clicks and shows the tooltip on a single click.
 */
using UnityEngine;

public class UIDimandCompoundResultSlot : UIDiamandBagSlot {
    static InvGameItem item = null;
    public static InvGameItem m_Item 
    {
        set
        {
            // Only a changed result resets the effect, and only when PlayEffect is set; clearing
            // it makes the reset happen once per request.
            if (item != value)
            {
                item = value;
                if (PlayEffect)
                {
                    NGUITools.ResetGameObject(instance.effect);
                    PlayEffect = false;
                }               
            }
        }
    }
    public GameObject effect;
    public static UIDimandCompoundResultSlot instance;
    public static bool PlayEffect = false;
    void Awake()
    {
        // The m_Item setter reaches the effect through this static instance, so it refers to the
        // last slot to wake.
        instance = this;
    }
    public override bool IsCanDrop()
    {
        return false;
    }
    public override void OnDrop(GameObject go)
    {
    }
    protected override void OnDoublecClick()
    {
    }
    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {           
            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true);
        }
    }

    protected override InvGameItem observedItem
    {
        get 
        {
            if (UIDimandCompoundSlot.m_item == null) return null;
            if (UIDimandCompoundSlot.m_item.m_ItemNum <= 1) return null;
            return item; }
    }
}
