/*
 * Shows one of the hero's soul stones, picked by index from myRoleData.SoulStones, as a
 * display-only slot. Replace and both click handlers do nothing, drops are always accepted, and
 * IsLock hides or shows the slot's GameObject depending on whether a stone is observed.
 */
using UnityEngine;

public class UISoulStoneUpdateSlot : UIItemSlot
{

    public UILabel lb_Name;
    public UILabel lb_Level;
    /// <summary>
    /// Index into the hero's SoulStones list; it can only be written, through Slot.
    /// </summary>
    private int slot;

    public int Slot
    {
        set { slot = value; }
    }



    protected override void Start()
    {

        base.Start();
    }

    void OnEnable()
    {
        

    }

    public override int GetSlotType()
    {
        return (int)EDRAG_TYPE.DRAG_TYPE_UPDATE_SOUL_STONE;
    }

    /// <summary>
    /// 判断此装备槽是否已开启
    /// </summary>
    public override bool IsLock()
    {
        // As a side effect, the slot shows or hides itself depending on whether it has a stone,
        // and it never reports locked.
        if (observedItem == null)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);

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
            // An empty list yields null; for a non-empty list, slot must be below Count.
            if (Hero.MyHero.myRoleData.SoulStones.Count != 0)
                return Hero.MyHero.myRoleData.SoulStones[slot];
            else
                return null;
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
