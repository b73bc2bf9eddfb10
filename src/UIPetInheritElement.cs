/*
 * One entry in the pet inheritance list, where PetManager holds a left and a right slot, each an
 * index into the hero's pets, with -1 for empty. Checking the box asks PetManager to put this pet
 * in a slot, grays the entry, raises the shared count in CheckedNum and shows that side's quality,
 * class, level, proximity and 3D model. Unchecking frees whichever slot holds this pet and clears
 * that side. Models and their references are static, so all entries share one left and one right
 * model, exposed through the public getters.
 */
using System;
using UnityEngine;

public class UIPetInheritElement : MonoBehaviour
{
    public UILocalize loc_PetLevel;
    public UILabel lb_PetName;
    public UISprite sp_PetIcon;
    public UICheckbox cb_item;

    public UILabel[] lb_LeftPetAttr;

    public UILabel[] lb_RightPetAttr;

    public UILocalize[] loc_Quality;

    public Transform trf_LeftPetParent;

    public Transform trf_RightPetParent;

    public Vector3 vc_PetScale = new Vector3(160, 160, 160);

    public GameObject go_Fx;

    /// <summary>
    /// Static and shared by every entry: the last model instantiated for each side and the one
    /// currently shown. They are destroyed whenever any entry's index is set or its side is freed.
    /// </summary>
    static GameObject go_LeftPet;
    static GameObject go_RightPet;

    static GameObject go_CurrentLeftPet;

    static GameObject go_CurrentRigthPet;

    public static GameObject Go_LeftPet
    {
        get { return UIPetInheritElement.go_LeftPet; }
    }

    public static GameObject Go_RightPet
    {
        get { return UIPetInheritElement.go_RightPet; }
    }

    public static GameObject Go_CurrentLeftPet
    {
        get { return UIPetInheritElement.go_CurrentLeftPet; }
    }

    public static GameObject Go_CurrentRigthPet
    {
        get { return UIPetInheritElement.go_CurrentRigthPet; }
    }

    int nIndex;
    /// <summary>
    /// Setting an index resets the whole inheritance view: both sides' models are destroyed and
    /// texts cleared, and this entry's checkbox is ungrayed and unchecked.
    /// </summary>
    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            UpdateElemUI();

            Destroy(go_LeftPet);
            Destroy(go_CurrentLeftPet);
            Destroy(go_RightPet);
            Destroy(go_CurrentRigthPet);

            ClearLeftPetInfor();
            ClearRighttPetInfor();

            NGUITools.GrayGameObject(cb_item.gameObject, false);

            // startsChecked is cleared as well as isChecked, so the box's start-up state does not
            // check it again.
            cb_item.startsChecked = false;
            cb_item.isChecked = false;
        }
    }

    void UpdateElemUI()
    {
        if (Hero.MyHero.myRoleData.m_Pets[m_nIndex] != null)
        {
            lb_PetName.text = Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Name;
            lb_PetName.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nQuality);
            loc_PetLevel.RepacleText = new string[] { Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nLevel.ToString() };
            loc_PetLevel.Key = "PetLevel";
            if (sp_PetIcon.spriteName != Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon)
            {
                sp_PetIcon.spriteName = Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon, OnAtlasLoaded);
            }
        }
    }
    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }

    /// <summary>
    /// Handles both directions of the checkbox, reading the two PetManager slot indices and
    /// CheckedNum.ChoosedPetNum, the number of chosen pets.
    /// </summary>
    void OnCheckBoxChange()
    {
        if (cb_item.isChecked)
        {
            // With both slots already filled, a check changes no slot, count or gray state.
            if (PetManager.MyPetManager.m_nLeftIndex != -1 && PetManager.MyPetManager.m_nRightIndex != -1)
            {
                return;
            }

            //判断左和右孔的情况
            if (CheckedNum.ChoosedPetNum == 0 || CheckedNum.ChoosedPetNum == 1)
            {
                //左孔没上右孔上了，在左孔上右边的宠物 
                if (PetManager.MyPetManager.m_nLeftIndex == -1 && PetManager.MyPetManager.m_nRightIndex != -1)
                {
                    // If the left slot is still empty after this call, the method returns before
                    // graying or counting this pet.
                    PetManager.MyPetManager.PutPetIn(m_nIndex);
                    if (PetManager.MyPetManager.m_nLeftIndex == -1 && PetManager.MyPetManager.m_nRightIndex != -1)
                    {
                        return;
                    }
                }

                // Same test for the other side: if the right slot is still empty afterwards, the
                // method returns early.
                if (PetManager.MyPetManager.m_nLeftIndex != -1 && PetManager.MyPetManager.m_nRightIndex == -1)
                {
                    PetManager.MyPetManager.PutPetIn(m_nIndex);
                    if (PetManager.MyPetManager.m_nLeftIndex != -1 && PetManager.MyPetManager.m_nRightIndex == -1)
                    {
                        return;
                    }
                }

                // Also reached right after one of the calls above filled the second slot, in which
                // case PutPetIn runs again for the same index.
                NGUITools.GrayGameObject(cb_item.gameObject, true);
                PetManager.MyPetManager.PutPetIn(m_nIndex);



                //当左孔和右孔显示的是同一只宠物的情况特殊处理,当同一个checkBox
                if (m_nIndex == PetManager.MyPetManager.m_nLeftIndex && m_nIndex == PetManager.MyPetManager.m_nRightIndex)
                {
                    return;
                }
                ShowPetInfor();

            }
            else if (CheckedNum.ChoosedPetNum == 2)
            {
                NGUITools.GrayGameObject(cb_item.gameObject, false);
            }
            // Runs on every path above that did not return, including the count-of-2 path.
            CheckedNum.MyCheckedNum.AddCheckedNum();

            UTools.__LogInfo("ChoosedPetNum::" + CheckedNum.ChoosedPetNum);


        }
        else
        {
            if (CheckedNum.ChoosedPetNum == 2)
            {
                // With two chosen, unchecking an entry that holds neither slot only resets its box
                // and changes nothing else.
                if (m_nIndex != PetManager.MyPetManager.m_nLeftIndex && m_nIndex != PetManager.MyPetManager.m_nRightIndex)
                {
                    cb_item.isChecked = false;
                    return;
                }
            }

            // With one or two chosen, each slot holding this index is freed: model destroyed,
            // texts cleared, index set to -1 and the count lowered once per slot, so a pet in both
            // slots lowers it by two.
            if (CheckedNum.ChoosedPetNum == 1 || CheckedNum.ChoosedPetNum == 2)
            {
                if (m_nIndex == PetManager.MyPetManager.m_nLeftIndex)
                {
                    Destroy(go_LeftPet);
                    Destroy(go_CurrentLeftPet);
                    ClearLeftPetInfor();
                    PetManager.MyPetManager.m_nLeftIndex = -1;
                    CheckedNum.MyCheckedNum.MinusCheckNum();
                }

                if (m_nIndex == PetManager.MyPetManager.m_nRightIndex)
                {
                    Destroy(go_RightPet);
                    Destroy(go_CurrentRigthPet);
                    ClearRighttPetInfor();
                    PetManager.MyPetManager.m_nRightIndex = -1;
                    CheckedNum.MyCheckedNum.MinusCheckNum();
                }

            }


            // Every uncheck path that gets this far ungrays the entry.
            NGUITools.GrayGameObject(cb_item.gameObject, false);
            UTools.__LogInfo("ChoosedPetNum::" + CheckedNum.ChoosedPetNum);
        }
    }

    /// <summary>
    /// Fills only the side whose slot index equals this entry's index, so another entry's side is
    /// left alone; for example with left index 2 and right index 5, entry 5 updates only the right
    /// side.
    /// </summary>
    void ShowPetInfor()
    {
        SinglePet leftPet = PetManager.MyPetManager.m_LeftPet;
        SinglePet rightPet = PetManager.MyPetManager.m_RightPet;


        if (leftPet != null && PetManager.MyPetManager.m_nLeftIndex == m_nIndex)
        {
            // Label slots 0 to 3 hold quality, class, level and proximity; the right side uses the
            // same order.
            lb_LeftPetAttr[0].text = leftPet.m_Info.m_nQuality.ToString();
            lb_LeftPetAttr[1].text = leftPet.m_Info.m_nPetClass.ToString();
            lb_LeftPetAttr[2].text = leftPet.m_Info.m_nLevel.ToString();
            lb_LeftPetAttr[3].text = leftPet.m_nProximity.ToString();

            loc_Quality[0].Key = "Quality" + leftPet.m_Info.m_nQuality;

            ShowPetModel(ref go_LeftPet, ref go_CurrentLeftPet, trf_LeftPetParent, leftPet.PrefabName);

        }

        if (rightPet != null && PetManager.MyPetManager.m_nRightIndex == m_nIndex)
        {
            lb_RightPetAttr[0].text = rightPet.m_Info.m_nQuality.ToString();
            lb_RightPetAttr[1].text = rightPet.m_Info.m_nPetClass.ToString();
            lb_RightPetAttr[2].text = rightPet.m_Info.m_nLevel.ToString();
            lb_RightPetAttr[3].text = rightPet.m_nProximity.ToString();

            loc_Quality[1].Key = "Quality" + rightPet.m_Info.m_nQuality;

            ShowPetModel(ref go_RightPet, ref go_CurrentRigthPet, trf_RightPetParent, rightPet.PrefabName);
        }


    }

    void ClearLeftPetInfor()
    {
        // Expects at least four labels per side and two quality entries; Quality0 is the key used
        // for an empty side.
        for (int i = 0; i < 4; i++)
        {
            lb_LeftPetAttr[i].text = string.Empty;
        }

        loc_Quality[0].Key = "Quality0"; 
    }

    void ClearRighttPetInfor()
    {
        for (int i = 0; i < 4; i++)
        {
            lb_RightPetAttr[i].text = string.Empty;
        }

        loc_Quality[1].Key = "Quality0"; 
    }

    /// <summary>
    /// 显示一个宠物模型
    /// </summary>
    void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // Loads Pet/ plus prefabName from Resources; with no such prefab the method returns and
        // the side keeps its current model.
        UnityEngine.Object tempObj = Resources.Load("Pet/" + prefabName);

        if (null == tempObj)
        {
            return;
        }

        go_Pet = (GameObject)Instantiate(tempObj);

        // The side's previous current model is destroyed, so each side shows one model at a time.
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
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        // Searches this entry's own hierarchy, not the spawned model.
        Animation anim = (Animation)GetComponentInChildren<Animation>();

        if (null != anim)
        {
            anim.wrapMode = WrapMode.Loop;
        }

        go_currentPet.transform.localPosition = Vector3.zero;
    }
}
