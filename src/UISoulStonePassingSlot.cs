/*
 * Display-only item slot that always shows UISoulStoneParamsPassing.PassingItem. Replace returns
 * null without changing anything, and clicks do nothing. The slot is never locked, accepts drops,
 * has no colour mask and requests an update every time IsUpdate is checked.
 */
using UnityEngine;

public class UISoulStonePassingSlot : UIItemSlot
{
    protected override void Start()
    {
        base.Start();
    }

    void OnEnable()
    {

    }

    public override int GetSlotType()
    {
        return (int)CItemType.AXIT_PassingBag;
    }

    public override bool IsLock()
    {
        return false;
    }

    public override bool IsCanDrop()
    {
        return true;
    }

    protected override bool IsColorMask()
    {
        return false;      
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return UISoulStoneParamsPassing.PassingItem;
        }
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    protected override bool IsUpdate()
    {
        return true;
    }

    protected override void OnSingleClick()
    {

    }

    protected override void OnDoublecClick()
    {
       
    }
}
