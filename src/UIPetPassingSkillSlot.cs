/*
 * Item slot that mirrors UIPetSkillParamsPassing.PassingItem, the skill picked for levelling up.
 * It is never locked and accepts drops. It refuses replacement by returning null from Replace and
 * ignores clicks, so it only displays that static value.
 */
using UnityEngine;

public class UIPetPassingSkillSlot : UIItemSlot
{
	protected override void Start ()
	{
		base.Start ();
	}

	void OnEnable()
	{
	}

	public override int GetSlotType ()
	{
		return (int)(SLOT_TYPE.SLOT_PET_PASSING_SKILL);
	}

	public override bool IsLock ()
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
                return UIPetSkillParamsPassing.PassingItem;
            }
        }

	protected override InvGameItem Replace (InvGameItem item, bool drag)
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

	protected override void OnDoublecClick ()
	{
		
	}
}
