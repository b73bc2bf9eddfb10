/*
 * Slot in the skill update frame that shows entry Slot of Hero.MyHero.myRoleData.mPetSkillItems.
 * The owner sets the index through the write-only Slot property. The slot is never locked and
 * ignores clicks.
 */
using UnityEngine;

public class UIPetSkillUpdateSlot : UIItemSlot
{
	public UILabel lb_Name;
        public UILabel lb_Level;

    private int slot;
    public int Slot
    {
    	set
    	{
    		slot = value;
    	}
    }
	protected override void Start ()
	{
		base.Start ();
	}

	void OnEnable()
	{
	}

	public override int GetSlotType ()
	{
            return (int)(SLOT_TYPE.SLOT_PET_SKILL_UPDATE);
	}

	/// <summary>
	/// Hides its own game object when there is no item at the index and shows it otherwise, so
	/// surplus slots vanish; the lock answer is always false.
	/// </summary>
	public override bool IsLock ()
	{
            if (observedItem == null)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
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
            get {
                if(Hero.MyHero.myRoleData.mPetSkillItems.Count != 0)
                {
                    // Indices below 0, or at or past the list's count, give no item; with 3
                    // entries only 0 to 2 are valid.
                    if(slot > -1 && slot < Hero.MyHero.myRoleData.mPetSkillItems.Count)
                    {
                        return Hero.MyHero.myRoleData.mPetSkillItems[slot];
                    }
                    return null;
                }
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

	protected override void OnDoublecClick ()
	{
		
	}
}
