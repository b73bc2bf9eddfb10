/*
 * One row in a pet skill item picker. Setting m_nIndex binds the row to an entry in the hero's pet
 * skill items, points the sibling UIPetSkillUpdateSlot at it, and fills in the name, level and
 * quality colour. Ticking or unticking the checkbox adds or removes that item in the static
 * UIPetSkillParamsPassing list and refreshes the total experience shown.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIUpdateSkillElement : MonoBehaviour {

    public UILocalize loc_ItemName;
    public UILabel lb_ItemLevel;
    public UISprite sp_Yes;
	public UICheckbox cb_Item;
    public UILabel lb_ObtainedExp;

    private int nIndex;

    public int m_nIndex
    {
        get { return nIndex; }
        set { 
			// Clearing the checkbox before the index changes takes the earlier index's item out of
			// the pick list and the total, and keeps its ticked state off the new row.
			cb_Item.isChecked = false;
            nIndex = value;
            SetSlotNum();
			UpdateText();
        }
    }

    private void SetSlotNum()
    {
        UIPetSkillUpdateSlot _Comp = this.gameObject.GetComponent<UIPetSkillUpdateSlot>();
        // For a null entry, the slot component's index is left unchanged here and the labels are
        // left unchanged in UpdateText, so the row keeps showing its earlier item.
        if (Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex] !=null)
        {
            _Comp.Slot = m_nIndex;
        }
    }

    private void UpdateText()
    {
        if (Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex] != null)
        {

            loc_ItemName.Key = Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex].name;
            lb_ItemLevel.text = "LV."+Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex].mPetSkill.m_nLevel;
            UILabel _Comp = loc_ItemName.gameObject.GetComponent<UILabel>();
            // The name label's colour follows the item's quality.
            _Comp.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex].ItemQuality);
        }
    }

    private void OnCheckChange()
    {
		if (cb_Item.isChecked)
		{
			sp_Yes.gameObject.SetActive(true );
            // The first tick creates the shared list. Either branch then adds the item at most
            // once and recomputes TotalExp over the whole list, not just this item.
            if (UIPetSkillParamsPassing.choosedItemList == null)
            {
                UIPetSkillParamsPassing.choosedItemList = new List<InvGameItem>();
                // A row whose GameObject is named "elem" never adds its item, yet it still
                // recomputes and shows the total.
                if (!UIPetSkillParamsPassing.choosedItemList.Contains(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex]) && gameObject.name !="elem")
                {
                    UIPetSkillParamsPassing.choosedItemList.Add(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex]);
                }
				UIPetSkillParamsPassing.TotalExp = PetManager.MyPetManager.CanGetExp(UIPetSkillParamsPassing.choosedItemList);
				lb_ObtainedExp.text = UIPetSkillParamsPassing.TotalExp.ToString();
            }
            else
            {
                if (!UIPetSkillParamsPassing.choosedItemList.Contains(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex]) && gameObject.name != "elem")
                {
                    UIPetSkillParamsPassing.choosedItemList.Add(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex]);
                }
				UIPetSkillParamsPassing.TotalExp = PetManager.MyPetManager.CanGetExp(UIPetSkillParamsPassing.choosedItemList);
				lb_ObtainedExp.text = UIPetSkillParamsPassing.TotalExp.ToString();
            }
        }
        else
        {
			sp_Yes.gameObject.SetActive(false);
            // Unticking does nothing to the list or total when the list is null or empty. Removing
            // an item that is not in the list leaves the list as it was, but the total is still
            // recomputed.
            if (UIPetSkillParamsPassing.choosedItemList!=null&&UIPetSkillParamsPassing.choosedItemList.Count != 0)
            {
                UIPetSkillParamsPassing.choosedItemList.Remove(Hero.MyHero.myRoleData.mPetSkillItems[m_nIndex]);
				UIPetSkillParamsPassing.TotalExp = PetManager.MyPetManager.CanGetExp(UIPetSkillParamsPassing.choosedItemList);
				lb_ObtainedExp.text = UIPetSkillParamsPassing.TotalExp.ToString();
            }
        }
		
    }
}
