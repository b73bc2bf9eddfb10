/*
 * Right-side counterpart of the inheritance pet row. It binds to an entry of the hero's own pet
 * list, Hero.MyHero.myRoleData.m_Pets, rather than PetManager's equippable list. Ticking a row
 * stores its index in a static field shared by every right row. ShowPetInfor shows PetManager's
 * right pet, using loc_Quality[1] and a static model slot, so each new model replaces the last.
 */
using UnityEngine;

public class UIRightPetInheritElement : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it points at whichever row awoke last.
	/// </summary>
	public static UIRightPetInheritElement MyUIRightPetInheritElement = null;
	
	public UILocalize loc_PetLevel;
	public UILabel lb_PetName;
	public UISprite sp_PetIcon;

	public UICheckbox cb_item;

	public UILabel[] lb_RightPetAttr;
	public UILocalize[] loc_Quality;
	
	public Transform trf_RightPetParent;
	
	public GameObject go_Fx;
	public GameObject go_RightPetList;

	static GameObject go_RightPet;
	public GameObject go_bk;
	/// <summary>
	/// Static, so all right rows share one displayed model, which is destroyed and replaced on each
	/// ShowPetModel call.
	/// </summary>
	static GameObject go_CurrentRigthPet;
	int nIndex;
	/// <summary>
	/// Index of the last ticked row; it keeps its value after the row is unticked.
	/// </summary>
	public static int petIndex;
	
	public Vector3 vc_PetScale = new Vector3(100,100,100);
	
	public static GameObject Go_RightPet{
			get{ return go_RightPet;}
	}
	public static GameObject Go_CurrentRigthPet{
			get{ return go_CurrentRigthPet;}
	}
	
	public int m_nIndex
	{
		get{return nIndex;}
		// Rebinding refreshes the labels and icon, then clears and ungreys the checkbox.
		set{nIndex = value;
			UpdateElemUI();
			NGUITools.GrayGameObject(cb_item.gameObject, false);
			cb_item.startsChecked = false;
			cb_item.isChecked = false;
		}
	}
	
	// Use this for initialization
	void Awake () {
		MyUIRightPetInheritElement = this;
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
	void UpdateElemUI()
	{
		// Uses the hero's pet list, so m_nIndex must be within its bounds.
		if(Hero.MyHero.myRoleData.m_Pets[m_nIndex] != null)
		{
			lb_PetName.text = Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Name;
			lb_PetName.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nQuality);
			loc_PetLevel.RepacleText = new string[] {Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nLevel.ToString()};
			loc_PetLevel.Key = "PetLevel";
			// The icon name is updated right away, and the atlas is fetched only when the name
			// changes.
			if (sp_PetIcon.spriteName != Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon) {
				sp_PetIcon.spriteName = Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon, OnAtlasLoaded);
			}
		}
	}
	private void OnAtlasLoaded(UIAtlas atlas, string spriteName) {             
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }
	
	public void ShowPetInfor()
	{
		SinglePet _Pet = PetManager.MyPetManager.m_RightPet;
		if(_Pet != null)
		{
			lb_RightPetAttr[0].text = _Pet.m_Info.m_nQuality.ToString();
			lb_RightPetAttr[1].text = _Pet.m_Info.m_nPetClass.ToString();
			lb_RightPetAttr[2].text = _Pet.m_Info.m_nLevel.ToString();
			lb_RightPetAttr[3].text = _Pet.m_nProximity.ToString();
			// Quality 2, for example, gives the key "Quality2" on the second quality label.
			loc_Quality[1].Key = "Quality" + _Pet.m_Info.m_nQuality;
			
			ShowPetModel(ref go_RightPet,ref go_CurrentRigthPet,trf_RightPetParent,_Pet.PrefabName);
		}
	}
	public void ClearRighttPetInfor()
	{
		// Requires at least four attribute labels.
		for(int i = 0; i < 4; i++)
		{
			lb_RightPetAttr[i].text = string.Empty;
			
		}
		loc_Quality[1].Key = "Quality0";
	}
	void ShowPetModel(ref GameObject go_Pet,ref GameObject go_currentPet,Transform parentPosition,string prefabName)
	{
		// A missing prefab returns early, leaving the old model in place.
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
		NavMeshAgent trf_NavAgent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
		if(null != trf_NavAgent)
		{	
			trf_NavAgent.enabled = false;

		}
		 go_currentPet.layer = IntDefine.LAYER_UI;
		// Sets the UI layer on the root and its immediate children only.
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
