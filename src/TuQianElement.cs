/*
 * One entry of the pet catalogue and the detail page it opens. Setting m_nIndex looks the pet id
 * up in m_AllPetInfo to show its colored name and icon. Checking the entry shows its background
 * and writes the id to the owning PetTuQian's Cur_Index. A click activates both pages and fills
 * the detail page with class, name, quality, qualification range, description, talent icon and a
 * 3D model. After a short delay, a coroutine hides the list page and expands the detail page.
 */
using UnityEngine;
using System.Collections;

public class TuQianElement : MonoBehaviour {
    public UISprite sp_petIcon;
    public UILabel lb_PetName;
    public UICheckbox cb_PetElem;
    public GameObject page1;
    public GameObject page2;

    public Transform petPostion;
    public UILabel petName;
    public UILabel[] petInfos;
    public UISprite petIcon;
    public UILabel loc_Bit;
	public UIEventListener comeBack;
    public Vector3 vc_PetScale = new Vector3(120f, 120f, 120f);//拖尾世界坐标缩放
    /// <summary>
    /// Static, so all entries share one displayed model, and opening any entry destroys the model
    /// another left.
    /// </summary>
    private static GameObject go_IndexPet; //宠物模型
    private static GameObject go_IndexCurrentPet;
    public GameObject sp_bk;

    private int nIndex;
    /// <summary>
    /// PetTuQian sets this when it builds the list, and OnActive writes through it.
    /// </summary>
    public PetTuQian myTuJian;
    public UIEventListener btn_Gift;
	
    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            RefreshUIElement();
        }
    }

	void Start () {
	
	}
	
    private void RefreshUIElement()
    {
        if (PetManager.MyPetManager.m_AllPetInfo.ContainsKey(m_nIndex))
        {
            lb_PetName.text = "[" + PetManager.MyPetManager.m_AllPetInfo[m_nIndex].QualityColor + "]" + PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_PetName;
            if (sp_petIcon.spriteName != (PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon))
            {
                sp_petIcon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon, OnAtlasLoaded);
            }
        }
    }

    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_petIcon.atlas = atlas;
        // The icon name is read again at the current m_nIndex, so it follows this entry's pet when
        // the atlas arrives.
        sp_petIcon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon;
    }

    void OnClick()
    {
        page1.SetActive(true);
        page2.SetActive(true);
        // The detail page is active but scaled to zero while it is filled; it appears only after
        // the delay.
        page2.transform.localScale = Vector3.zero;
        // Both stored models are destroyed before the new one is built.
        if (null != go_IndexPet || null != go_IndexCurrentPet)
        {
            Destroy(go_IndexPet);
            Destroy(go_IndexCurrentPet);
        }
        updatePetInfo();
        StartCoroutine(RevealDetailPage());
    }

    IEnumerator  RevealDetailPage()
    {
        // After 0.05 seconds the list page is turned off and the detail page returns to full
        // scale.
        yield return new WaitForSeconds(0.05f);
        page1.SetActive(false);
        page2.transform.localScale = new Vector3(1, 1, 1);
    }

    void OnActive()
    {
        if (cb_PetElem.isChecked)
        {
            sp_bk.SetActive(true);
            myTuJian.Cur_Index = m_nIndex;
        }
        else
        {
            sp_bk.SetActive(false);
        }
    }

    public void updatePetInfo()
    {
        if (PetManager.MyPetManager.m_AllPetInfo.ContainsKey(m_nIndex))
        {
            // The class text always starts at 0, so a class of 5 shows 0/5.
            loc_Bit.text = "0"+"/" + PetManager.MyPetManager.m_AllPetInfo[m_nIndex].Class.ToString();
            petName.text = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_PetName;
            petInfos[0].text ="["+PetManager.MyPetManager.m_AllPetInfo[m_nIndex].QualityColor+"]"+ PetManager.MyPetManager.m_AllPetInfo[m_nIndex].QualityName;
            // For example, qualification 10 and 20 shows 10~20.
            petInfos[1].text = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].QualificationLow.ToString()+"~"+PetManager.MyPetManager.m_AllPetInfo[m_nIndex].QualificationHigh.ToString();
            petInfos[2].text = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].petDescription.ToString();
            if (petIcon.spriteName != (PetManager.MyPetManager.m_AllPetInfo[m_nIndex].TalentIcon))
            {
                petIcon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].TalentIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.m_AllPetInfo[m_nIndex].TalentIcon, OnAtlasloaded);

            }
            // The model name comes from PetPrefabConfig.dic keyed by the pet's PrefabID, so that
            // id must be a key there.
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petPostion, PetPrefabConfig.dic[PetManager.MyPetManager.m_AllPetInfo[m_nIndex].PrefabID].m_Name);
        }

     
    }

    private void OnAtlasloaded(UIAtlas atlas, string spriteName)
    {
        petIcon.atlas = atlas;
        petIcon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].TalentIcon;
    }

    /// <summary>
    /// 天赋的信息
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGift(GameObject go)
    {
        if (PetManager.MyPetManager.m_AllPetInfo.ContainsKey(m_nIndex))
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, PetManager.MyPetManager.m_AllPetInfo[m_nIndex].TalentDesc.ToString(),false);
        }
    }

    void ShowPetModel(ref GameObject go_Pet ,ref  GameObject go_currentPet, Transform parentPosition,string prefabName)
    {
        // Loads by name from Resources under Pet/; a missing prefab returns early and leaves the
        // stored references unchanged.
        Object _prefab = Resources.Load("Pet/" + prefabName);
        if (null == _prefab)
        {
            return;
        }
        go_Pet = Instantiate(_prefab) as GameObject;
        
        // Both references end up on the new instance, and the older current model is destroyed
        // first.
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }
        NavMeshAgent _Agent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != _Agent)
        {
           _Agent.enabled = false;
        }
        // Only the root and its direct children are set to layer 10.
        go_currentPet.layer = 10;//设置层级
        int nChildCount = go_currentPet.transform.childCount;
        for (int i = 0; i < nChildCount; ++i)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation =
            new Quaternion(0f, 180f, 0f, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        // The first Animation found under the model is set to loop.
        Animation _animation = go_currentPet.GetComponentInChildren<Animation>();
        if (null != _animation)
        {
            _animation.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }
}
