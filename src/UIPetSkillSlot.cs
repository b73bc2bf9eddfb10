/*
 * Equipped pet skill slot that shows Hero.MyHero.myRoleData.m_PetSkill[slot]. Its lock state
 * follows how many skill slots the role has opened. Clicking a locked slot asks PetManager to open
 * one, while clicking a filled slot offers LevelUp and UnEquip. LevelUp hands the skill to the
 * update frame through the static UIPetSkillParamsPassing.PassingItem.
 */
using UnityEngine;

public class UIPetSkillSlot : UIItemSlot
{
	public int slot;
        public UILabel lb_Name;
        public UILabel lb_Level;

	protected override void Start ()
	{
		base.Start ();
	}

	void OnEnable()
	{
	}

	public override int GetSlotType ()
	{
		return (int)(SLOT_TYPE.SLOT_PET_SKILL);
	}

	/// <summary>
	/// Also refreshes lb_Level. In the pet avatar frame only slot 0 gets its level shown, while in
	/// the pet attribute frame every slot does; an empty slot clears the text.
	/// </summary>
	public override bool IsLock ()
	{
                IFrame petFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);

                IFrame attrFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_ATTRIBUTE_FRAME);
                if ((null != petFrame) && (petFrame.bActive))
                {
                    if (slot == 0)
                    {
                        if (null != lb_Level)
                        {
                            if (observedItem != null)
                            {
                                lb_Level.text = "Lv." + observedItem.mPetSkill.m_nLevel;
                            }
                            else
                            {
                                lb_Level.text = string.Empty;
                            }
                        }
                    }
                }
            if ((null != attrFrame) && (attrFrame.bActive))
            {
                if (null != lb_Level)
                {
                    if (observedItem != null)
                    {
                        lb_Level.text = "Lv." + observedItem.mPetSkill.m_nLevel;
                    }
                    else
                    {
                        lb_Level.text = string.Empty;
                    }
                }
            }
            
                int maxSlot = Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot;
                // Slots 0 through m_nOpenedPetSkillSlot are open. With the value 2, slots 0, 1 and
                // 2 return false and slot 3 returns true.
                if(slot < (maxSlot + 1))
                {
                        return false;
                }
                return true;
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
            // Empty when role data is missing; otherwise slot is used directly as the index into
            // m_PetSkill, so it must fit that array.
            get { return Hero.MyHero.myRoleData != null ? Hero.MyHero.myRoleData.m_PetSkill[slot] : null; }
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
            if (IsLock())
            {
                PetManager.MyPetManager.ApplyOpenPetSkillSlot();
                return;
            }
            if (observedItem != null)
            {
            ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[] { OnUpdateSkill, OnUnEquip }, new string[] { "LevelUp", "UnEquip"}, true, false, false);
            }
        }

	protected override void OnDoublecClick ()
	{
                // Unequips by slot index whatever frame is open, unlike the tooltip path in
                // OnUnEquip.
                PetManager.MyPetManager.UnequipSkill(slot);
	}

	void OnUpdateSkill()
	{
                if (observedItem != null)
                {
                    // A skill at its maximum level only shows the PetSkillMax tip and does not
                    // open the update frame. If the slot is empty, PassingItem keeps its earlier
                    // value and the frame still opens.
                    if (!observedItem.PetSkillMax)
                    {
                        UIPetSkillParamsPassing.PassingItem = observedItem;
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("PetSkillMax");
                        return;
                    }
                }
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_SKILL_UPDATE_FRAME, null, false);
                // After the frame opens, this tip is added when PetManager holds no skill items to
                // feed the upgrade.
                if (PetManager.MyPetManager.m_PetSkillItems.Count == 0)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughSkillBooksTip");
                }
	}

	void OnUnEquip()
	{
                if (observedItem != null)
                {
                    IFrame petFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);
                    IFrame attrFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_ATTRIBUTE_FRAME);
                    // Unequipping through the tooltip needs the pet avatar frame or the pet
                    // attribute frame to be active.
                    if ((null != petFrame) && (petFrame.bActive))
                    {
                        PetManager.MyPetManager.UnequipSkill(slot);
                    }
                    if((null != attrFrame) && (attrFrame.bActive))
                    {
                        PetManager.MyPetManager.UnequipSkill(slot);
                    }
                   
                }
	}

	void OnOpenHoleOk(object[] args)
	{
                // Adds a socket when the pack holds at least the needed number of socket items.
                // Otherwise it opens the buy frame preset to that socket item's ID.
                if (observedItem.SocketItemNeedNum <= observedItem.SocketItemInPack)
                {
                    observedItem.ApplyAddSocket();
                }
                else
                {
                    BuyItemFrame.BuyItemID = observedItem.SocketItemID;
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME, null, false);
                }
	}
}
