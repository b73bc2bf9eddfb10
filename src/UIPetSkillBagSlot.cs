/*
 * Slot in the paged pet skill bag. It reads its skill from the pet skill pack using the hero's
 * current bag page and its own slot index. Its lock state comes from the hero's backpack opened
 * count. A click on a locked slot asks to open it and stores the wanted slot on the storage; the
 * dialog's OK or Cancel sets it back to -1. On an unlocked slot a click opens a tooltip with an
 * Equip button. Equipping, from that button or a double-click, happens only while the pet avatar
 * frame is active.
 */
using UnityEngine;


public class UIPetSkillBagSlot : UIStorageSlot
{
	public UISprite sp_QualityBK;
	public UIAtlas Pannel3_2;

    public override int GetSlotType()
    {
        return (int)SLOT_TYPE.SLOT_PET_BAG_SKILL;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return PetManager.MyPetManager.m_HeroPetSkillPack.GetItemFromBag(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        }
    }

    public override InvGameItem ObservedItem
    {
        get
        {
            return PetManager.MyPetManager.m_HeroPetSkillPack.GetItemFromBag(Hero.MyHero.CurIndexOfBagForBackpack, slot);
        }
    }

    protected override bool IsColorMask()
    {
        return false;
    }

    /// <summary>
    /// Besides answering the lock question, this writes the skill level to the label and picks the
    /// quality background, so each call also refreshes the display. Qualities 1 to 6 map to
    /// sprites, and any other value leaves the previous sprite. An empty slot hides the background.
    /// </summary>
    public override bool IsLock()
    {
        if (observedItem != null)
        {
            label.text = "Lv." + observedItem.mPetSkill.m_nLevel;
            if (null != Pannel3_2 && null != sp_QualityBK)
            {
                sp_QualityBK.gameObject.SetActive(true);
                sp_QualityBK.atlas = Pannel3_2;
                if (observedItem.ItemQuality == 1)//绿色
                {
                    sp_QualityBK.spriteName = "petskillbk_green";
                }
                else if (observedItem.ItemQuality == 2)//蓝色
                {
                    sp_QualityBK.spriteName = "petskillbk_blue";
                }
                else if (observedItem.ItemQuality == 3)//紫色
                {
                    sp_QualityBK.spriteName = "petskillbk_violet";
                }
                else if (observedItem.ItemQuality == 4)//橙色
                {
                    sp_QualityBK.spriteName = "petskillbk_orange";
                }
                else if (observedItem.ItemQuality == 5)//金色
                {
                    sp_QualityBK.spriteName = "petskillbk_gold";
                }
                else if (observedItem.ItemQuality == 6)//红色
                {
                    sp_QualityBK.spriteName = "petskillbk_red";
                }
			}	
		}		
		else if (null != sp_QualityBK)
		{
			sp_QualityBK.gameObject.SetActive(false);
		}
		if (Hero.MyHero != null)
		{
            // The slot's overall index is page × NORMAL_SLOT_MAX + slot. For page 1, slot 3 that
            // is NORMAL_SLOT_MAX + 3, and the slot is locked when this index is greater than
            // m_nOpened.
            return (Hero.MyHero.CurIndexOfBagForBackpack * (int)Package.PACK_DEFINE.NORMAL_SLOT_MAX + slot) > Hero.MyHero.HeroBackpack.m_nOpened;
		}
	
		return false;
	}

	void Onsale()
	{
		
	}

	/// <summary>
	/// Skills in this bag cannot be dragged; equipping goes through the tooltip or a double-click.
	/// </summary>
	protected override bool CanDrag { get { return false; } }

	void OnOkSale(object[] args)
	{
	
	}

	protected override void OnSingleClick()
	{
		if (IsLock())
		{
                int gold = Hero.MyHero.HeroBackpack.CountOpenNeedMoney(Hero.MyHero.CurIndexOfBagForBackpack * (int)Package.PACK_DEFINE.NORMAL_SLOT_MAX + slot);
                int num = Hero.MyHero.HeroBackpack.CountOpenSlotNum(Hero.MyHero.CurIndexOfBagForBackpack * (int)Package.PACK_DEFINE.NORMAL_SLOT_MAX + slot);
			// A negative cost or a zero slot count shows the not-enough message instead of the
			// confirmation.
			if (gold >= 0 && num > 0)
			{
				MessageBox.Show("tip", "DesOpenBag", new string[]{num.ToString(), gold.ToString()+"[-]"}, null,
				       OnOpenBag, OnCancelBag, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
				if (null != storage)
				{
					// Remembered so the storage knows which slot the pending dialog is about;
					// OnOpenBag and OnCancelBag reset it to -1.
					storage.m_nWantToOpenSlot = slot;
				}
			}
			else
			{
				MessageBox.Show("tip", "NotEnoughDimand");
			}
		}
		else
        {
            if (observedItem == null)
            {
                return;
            }

			    ToolTipManager.instance.ShowToolTip(m_pos, true, false, observedItem, new Callback[]{OnEquip}, new string[]{"Equip"}, true, false, false);
        }
	}

	void OnEquip()
	{
                if (observedItem != null)
                {
                    IFrame petFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);
                    if ((null != petFrame) && (petFrame.bActive))
			{
				PetManager.MyPetManager.EquipSkill(observedItem);
			}
                }
           
	}

	void OnSell()
	{
        Hero.MyHero.SellItem(mItem, true);
	}

	protected override void OnDoublecClick ()
	{
        if (observedItem != null)
        {
            IFrame petFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);
            if ((null != petFrame) && (petFrame.bActive))
            {
                PetManager.MyPetManager.EquipSkill(observedItem);
            }
        }
	}

	void OnOpenBag(object[] args)
	{
                if (Hero.MyHero == null)
                {
                    return;
                }
                Hero.MyHero.HeroBackpack.OpenSlot(Hero.MyHero.CurIndexOfBagForBackpack * (int)Package.PACK_DEFINE.NORMAL_SLOT_MAX + slot);
		if (null != storage)
		{
			storage.m_nWantToOpenSlot = -1;
		}
	}

	void OnCancelBag(object[] args)
	{
        if (null != storage)
        {
            storage.m_nWantToOpenSlot = -1;
        }
	}
}
