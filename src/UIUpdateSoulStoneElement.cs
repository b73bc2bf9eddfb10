/*
 * One row in a soul stone picker. Setting m_nIndex binds the row to an entry in the hero's soul
 * stones, points the sibling UISoulStoneUpdateSlot at it, and shows the name, level and quality
 * colour. The checkbox adds or removes that stone in the static UISoulStoneParamsPassing list and
 * refreshes the summed experience.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIUpdateSoulStoneElement : MonoBehaviour {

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
			// Unticking before the index changes takes the previous index's stone out of the list
			// and the total, and keeps its choice off this row.
			cb_Item.isChecked = false;
            nIndex = value;
            SetSlotNum();
			UpdateText();
        }
    }

    private void SetSlotNum()
    {
        UISoulStoneUpdateSlot _Comp = this.gameObject.GetComponent<UISoulStoneUpdateSlot>();
        // A null entry leaves the slot index unchanged here, and UpdateText leaves the labels
        // unchanged, so the row still shows the earlier stone.
        if (Hero.MyHero.myRoleData.SoulStones[m_nIndex] !=null)
        {
            _Comp.Slot = m_nIndex;
        }
    }

    private void UpdateText()
    {
        if (Hero.MyHero.myRoleData.SoulStones[m_nIndex] != null)
        {

            loc_ItemName.Key = Hero.MyHero.myRoleData.SoulStones[m_nIndex].name;
            lb_ItemLevel.text = "LV."+Hero.MyHero.myRoleData.SoulStones[m_nIndex].mSoulStone.m_nLevel;
            UILabel _Comp = loc_ItemName.gameObject.GetComponent<UILabel>();
            // The name label's colour follows the stone's quality grade.
            _Comp.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.SoulStones[m_nIndex].ItemQuality);
        }
    }

    private void OnCheckChange()
    {
        if (cb_Item.isChecked)
        {
            sp_Yes.gameObject.SetActive(true);
            // The first tick creates the shared list. Either branch then adds the stone at most
            // once and recomputes TotalExp over the whole list.
            if (UISoulStoneParamsPassing.choosedItemList == null)
            {
                UISoulStoneParamsPassing.choosedItemList = new List<InvGameItem>();
                // A row whose GameObject is named "elem" never adds its stone, yet it still
                // recomputes and shows the total.
                if (!UISoulStoneParamsPassing.choosedItemList.Contains(Hero.MyHero.myRoleData.SoulStones[m_nIndex]) && gameObject.name != "elem")
                {
                    UISoulStoneParamsPassing.choosedItemList.Add(Hero.MyHero.myRoleData.SoulStones[m_nIndex]);
                }
				UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
                lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();
            }
            else
            {
                if (!UISoulStoneParamsPassing.choosedItemList.Contains(Hero.MyHero.myRoleData.SoulStones[m_nIndex]) && gameObject.name != "elem")
                {
                    UISoulStoneParamsPassing.choosedItemList.Add(Hero.MyHero.myRoleData.SoulStones[m_nIndex]);
                }
				UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
                lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();
            }
        }
        else
        {
            sp_Yes.gameObject.SetActive(false);
            // Unticking skips everything when the list is null or empty. Removing an absent stone
            // leaves the list unchanged, and the total is recomputed anyway.
            if (UISoulStoneParamsPassing.choosedItemList!=null&&UISoulStoneParamsPassing.choosedItemList.Count !=0)
            {
                UISoulStoneParamsPassing.choosedItemList.Remove(Hero.MyHero.myRoleData.SoulStones[m_nIndex]);
				UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
                lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();
            }
        }
    }
}
