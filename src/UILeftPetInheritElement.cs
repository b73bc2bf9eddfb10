/*
 * Displays one row of the pet list used to pick a pet for inheritance on the left side, and the
 * details of the chosen left pet. Setting m_nIndex binds the row to an entry of PetManager's
 * equippable pets and resets its checkbox. Ticking the checkbox records that index in a static
 * field shared by all rows. ShowPetInfor fills the attribute labels and builds a 3D model of
 * PetManager's left pet. The model references are static, so every instance replaces the same
 * model.
 */
using UnityEngine;

public class UILeftPetInheritElement : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened row.
	/// </summary>
	public static UILeftPetInheritElement MyUILeftPetInheritElement = null;
	
	public UILocalize loc_PetLevel;
	public UILabel lb_PetName;
	public UISprite sp_PetIcon;

	public UICheckbox cb_item;

	public GameObject go_bk;
	
	public UIEventListener btn_makeSure;
	public UIEventListener btn_cancel;
	public UIEventListener btn_close;
	
	public UILabel[] lb_LeftPetAttr;
	public UILocalize[] loc_Quality;
	
	public Transform trf_LeftPetParent;
	
	public GameObject go_Fx;
	public GameObject go_LeftPetList;
	
	static GameObject go_LeftPet;
	/// <summary>
	/// The model currently displayed; ShowPetModel destroys it before showing a new one.
	/// </summary>
	static GameObject go_CurrentLeftPet;
	int nIndex;
	/// <summary>
	/// Index of the last ticked row, shared by all rows; unticking does not reset it.
	/// </summary>
	public static int petIndex;
	
	public Vector3 vc_PetScale = new Vector3(100,100,100);
	
	public static GameObject Go_LeftPet{
			get{ return go_LeftPet;}
	}
	public static GameObject Go_CurrentLeftPet{
			get{ return go_CurrentLeftPet;}
	}

	public int m_nIndex
	{
		get{return nIndex;}
		// Setting the index refreshes the row, ungreys the checkbox and unticks it.
		set{nIndex = value;
			UpdateElemUI();
			NGUITools.GrayGameObject(cb_item.gameObject, false);
			cb_item.startsChecked = false;
			cb_item.isChecked = false;
		}
	}

	// Use this for initialization
	void Awake () {
		MyUILeftPetInheritElement = this;

	}
	
	void OnCheckBoxChange(){
		if(cb_item.isChecked)
		{
			petIndex = m_nIndex;
			go_bk.SetActive(true);
		}
		else
		{
			go_bk.SetActive(false);
		}
	}
	public void UpdateElemUI()
	{
		if(PetManager.MyPetManager.PetCanEquip[m_nIndex] != null)
		{
			lb_PetName.text = PetManager.MyPetManager.PetCanEquip[m_nIndex].m_Name;
			lb_PetName.color = InvGameItem.GetItemColorByQuality(PetManager.MyPetManager.PetCanEquip[m_nIndex].m_Info.m_nQuality);
			loc_PetLevel.RepacleText = new string[] {PetManager.MyPetManager.PetCanEquip[m_nIndex].m_Info.m_nLevel.ToString()};
			loc_PetLevel.Key = "PetLevel";
			// The sprite name is set before the atlas arrives, so a repeat call with the same icon
			// does not request the atlas again.
			if (sp_PetIcon.spriteName != PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon) {
				sp_PetIcon.spriteName = PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon, OnAtlasLoaded);
			}
		}
	}
	private void OnAtlasLoaded(UIAtlas atlas, string spriteName) {             
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }
	
	public void ShowPetInfor()
	{
		SinglePet _Pet = PetManager.MyPetManager.m_LeftPet;
		if(_Pet != null)
		{
			lb_LeftPetAttr[0].text = _Pet.m_Info.m_nQuality.ToString();
			lb_LeftPetAttr[1].text = _Pet.m_Info.m_nPetClass.ToString();
			lb_LeftPetAttr[2].text = _Pet.m_Info.m_nLevel.ToString();
			lb_LeftPetAttr[3].text = _Pet.m_nProximity.ToString();
			// Builds a localize key from the quality, e.g. quality 3 gives "Quality3".
			loc_Quality[0].Key = "Quality" + _Pet.m_Info.m_nQuality;
			ShowPetModel(ref go_LeftPet,ref go_CurrentLeftPet,trf_LeftPetParent,_Pet.PrefabName);
		}
	}
	public void ClearLeftPetInfor()
	{
		// Assumes at least four attribute labels, matching the four filled in ShowPetInfor.
		for(int i = 0; i < 4; i++)
		{
			lb_LeftPetAttr[i].text = string.Empty;
		}
		loc_Quality[0].Key = "Quality0";
	}
	void ShowPetModel(ref GameObject go_Pet,ref GameObject go_currentPet,Transform parentPosition,string prefabName)
	{
		// If the prefab is not found, the method returns and the previous model stays on screen.
		Object model = Resources.Load("Pet/" + prefabName);
		if(null == model)
		{
			return;
		}
		go_Pet = Instantiate(model) as GameObject;
		if(null == go_currentPet)
		{
			go_currentPet = go_Pet;
		}
		else
		{
			Destroy(go_currentPet);
			go_currentPet = go_Pet;
		}
		// Turns off the first NavMeshAgent found under the model.
		NavMeshAgent trf_NavAgent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
		if(null != trf_NavAgent)
		{	
			trf_NavAgent.enabled = false;

		}
		go_currentPet.layer = IntDefine.LAYER_UI;
		// Only the root and its direct children are moved to the UI layer; deeper descendants keep
		// their layers.
		for(int i = 0, imax = go_currentPet.transform.childCount; i < imax; i++)
		{
			go_currentPet.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
		}

		go_currentPet.transform.parent = parentPosition;
		go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);     
		go_currentPet.transform.localPosition = Vector3.zero;
		
		Animation animation = GetComponentInChildren<Animation>();
		if(null != animation)
		{
			animation.wrapMode = WrapMode.Loop;
		}
		go_currentPet.transform.localPosition = Vector3.zero;
	}
}
