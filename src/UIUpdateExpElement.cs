/*
 * Displays one candidate pet to sacrifice for experience, bound by index to PetManager's sacrifice
 * list. A static list shared by all rows holds the selected pets. Each tick or untick updates that
 * list and shows the summed SacrificeExp of every selected pet. Rebinding a row unticks it first,
 * so the previous pet is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUpdateExpElement : MonoBehaviour {
	
	public UILocalize loc_ItemName;
	public UILabel lb_ItemLevel;
	
	public UISprite sp_Yes;
	public UICheckbox cb_Item;
	/// <summary>
	/// Shared across all rows, so the shown total counts selections from every row.
	/// </summary>
	public static List<SinglePet> selectPetsList = new List<SinglePet>();
	
	public UILabel lb_ObtainedExp;
	
	public UISprite icon;
    public UISprite qualityMask;
    public UISlicedSprite background;
	
	int nIndex;
	public int m_nIndex
	{
		get{return nIndex;}
		set{
			// Untick while the index still points at the old pet, so OnCheckChange removes that pet.
			cb_Item.isChecked = false;
			nIndex = value;
			UpdateText();
		}
	}

	void UpdateText() {
		if(PetManager.MyPetManager.PetCanSacrifice[m_nIndex] != null)
		{
			loc_ItemName.Key = PetManager.MyPetManager.PetCanSacrifice[m_nIndex].m_Name;
			lb_ItemLevel.text = "LV." + PetManager.MyPetManager.PetCanSacrifice[m_nIndex].Level;
			UILabel labelItemLvel = loc_ItemName.gameObject.GetComponent<UILabel>();
			labelItemLvel.color = InvGameItem.GetItemColorByQuality(PetManager.MyPetManager.PetCanSacrifice[m_nIndex].m_Info.m_nQuality); 
			if (icon.spriteName != PetManager.MyPetManager.PetCanSacrifice[m_nIndex].PetIcon) {
				icon.spriteName = PetManager.MyPetManager.PetCanSacrifice[m_nIndex].PetIcon;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.PetCanSacrifice[m_nIndex].PetIcon, OnAtlasLoaded);
			}
		}
	}
	private void OnAtlasLoaded(UIAtlas atlas, string spriteName) {             
        icon.atlas = atlas;
        icon.spriteName = spriteName;
    }
	/// <summary>
	/// Recomputes the total from the whole shared list rather than adding or subtracting one pet.
	/// For example, with pets worth 30 and 50 selected the label reads 80, and after unticking the
	/// 30 pet it reads 50.
	/// </summary>
	void OnCheckChange(){
		int obtainedExp = 0;
		if(cb_Item.isChecked)
		{
			sp_Yes.gameObject.SetActive(true);
			if(null == selectPetsList)
			{
				selectPetsList = new List<SinglePet>();
				// A pet is added at most once, and an object named "elem" never adds one.
				if (!selectPetsList.Contains(PetManager.MyPetManager.PetCanSacrifice[m_nIndex]) && "elem" != gameObject.name) {
					selectPetsList.Add(PetManager.MyPetManager.PetCanSacrifice[m_nIndex]);
				}
				for(int i = 0; i < selectPetsList.Count; i++)
				{
					obtainedExp += selectPetsList[i].SacrificeExp;
				}
				lb_ObtainedExp.text = obtainedExp.ToString();
			}
			else
			{
				if (!selectPetsList.Contains(PetManager.MyPetManager.PetCanSacrifice[m_nIndex]) && "elem" != gameObject.name) {
					selectPetsList.Add(PetManager.MyPetManager.PetCanSacrifice[m_nIndex]);
				}
				for (int i = 0; i < selectPetsList.Count; i++) {
					obtainedExp += selectPetsList[i].SacrificeExp;
				}
				lb_ObtainedExp.text = obtainedExp.ToString();
			}
		}
		else
		{
			sp_Yes.gameObject.SetActive(false);
			// When the list is empty, unticking changes neither the list nor the label.
			if(selectPetsList != null && selectPetsList.Count != 0)
			{
				selectPetsList.Remove(PetManager.MyPetManager.PetCanSacrifice[m_nIndex]);
				for(int i = 0; i < selectPetsList.Count; i++)
				{
					obtainedExp += selectPetsList[i].SacrificeExp;
				}
				lb_ObtainedExp.text = obtainedExp.ToString();
			}
		}
	}
}
