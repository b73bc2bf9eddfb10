/*
 * One entry in the pet list: setting m_nIndex shows the name, level and icon of that pet from the
 * hero's pet array, and index 0 also shows its mark. ChangeBk stores the checked entry's index in
 * the static petIndex and toggles its highlight. UpdatePetInfos then shows the model for that
 * stored index, not for the entry's own index. The model references and the static instance are
 * shared by every entry.
 */
using System;
using UnityEngine;

public class UIPetListElement : MonoBehaviour
{
    public UILocalize loc_PetLevel;
    public UILabel lb_PetName;
    public UICheckbox cb_PetElem;
    public UIEventListener elem;
    public GameObject go_bk;
    public  UISprite sp_PetIcon;

    public Transform petParentPosition;
    public static GameObject go_IndexPet;

    public static  GameObject go_IndexCurrentPet;
    public UISprite sp_Mark;
    public GameObject petlist;
    public UIEventListener btn_makeSure;
    public UIEventListener btn_cancel;
    public UIEventListener btn_close;
    public UIEventListener btn_Replace;
    public UIEventListener btn_WashBone;
    public UIEventListener btn_Train;
    public UIEventListener btn_UpClass;
    /// <summary>
    /// Each Awake overwrites it, so it refers to whichever entry woke last.
    /// </summary>
    public static UIPetListElement MyUIPetListElement = null;
    int nIndex;
    /// <summary>
    /// Static and shared by all entries; 0 until some entry is checked.
    /// </summary>
    public static int petIndex;
    public Vector3 vc_PetScale = new Vector3(120, 120, 120);

    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            UpdateElemUI();
            // Only index 0 turns its mark on; other indices leave the mark as it is.
            if (m_nIndex == 0)
            {
                sp_Mark.gameObject.SetActive(true);
            }

        }
    }

    void Awake()
    {
        MyUIPetListElement = this; 
    }

    void UpdateElemUI()
    {
        if(Hero.MyHero.myRoleData.m_Pets[m_nIndex] != null)
        {
          lb_PetName.text = Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Name;
          lb_PetName.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nQuality);
          loc_PetLevel.RepacleText = new string[] { Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nLevel.ToString() };
          loc_PetLevel.Key = "PetLevel";
            if(sp_PetIcon.spriteName!=   Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon)
            {
                sp_PetIcon.spriteName = Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon, OnAtlasLoaded);
            }
        }
    }

     void OnAtlasLoaded(UIAtlas atlas,string spriteName)
    {
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }

    public void UpdatePetInfos()
    {
        // An empty slot at petIndex throws here when PrefabName is read.
        SinglePet pet = Hero.MyHero.myRoleData.m_Pets[petIndex];
        ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, pet.PrefabName);
    }

    /// <summary>
    /// Unchecking only hides the highlight; petIndex keeps the last checked index.
    /// </summary>
    void ChangeBk()
    {
        if (cb_PetElem.isChecked)
        {
            petIndex = m_nIndex;
            go_bk.SetActive(true);
        }
        else
        {
            go_bk.SetActive(false);
        }
    }

    void OnClickSure(GameObject go)
    {
       
    }



    /// <summary>
    /// 显示一个宠物模型
    /// </summary>
    void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet,Transform parentPosition, string prefabName)
    {
        // Loads Pet/ plus prefabName from Resources; with no such prefab the method returns and
        // the current model stays.
        UnityEngine.Object tempObj = Resources.Load("Pet/" + prefabName);

        if (null == tempObj)
        {
            return;
        }

        go_Pet = (GameObject)Instantiate(tempObj);
        
        // The previous current model is destroyed, so one model at a time is shown under the
        // parent.
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }
     
        NavMeshAgent nma = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != nma)
        {
            nma.enabled = false;
        }


        // Layer 10 goes to the root and its direct children only.
        go_currentPet.layer = 10;

        for (int i = 0; i < go_currentPet.transform.childCount; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0, 180,0,0);
        go_currentPet.transform.localPosition = Vector3.zero;

        // Searches this entry's own hierarchy, not the spawned model.
        Animation anim = (Animation)GetComponentInChildren<Animation>();

        if(null != anim)
        {
            anim.wrapMode = WrapMode.Loop;
        }

        go_currentPet.transform.localPosition = Vector3.zero;
    }

}
