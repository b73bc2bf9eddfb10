/*
 * Runs the pet inheritance screen, which has a left list of equippable pets, a right list of owned
 * pets, a normal or perfect mode, and attribute and quality labels for each side. The static flags
 * isSelectLeftBtn and isSelectRightBtn decide which list UpdatePerList rebuilds; OnClickSelectBtns
 * sets them and shows the matching list. OnInherit sends the request to PetManager. When
 * PetManager raises onFinishInherit, OnFinishInherit destroys the preview models, resets the
 * selection indices to -1, clears the labels and rebuilds the active list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class PetInheritFrame : MonoBehaviour
{
    public UIDynamicListDragPannel dyLeftContentPanel;
    public UIDynamicListDragPannel dyRightContentPanel;
    public UICheckbox cb_Normal;
    public UICheckbox cb_Perfect;
    public UISprite sp_Normal;
    public UISprite sp_Perfect;
    public UIEventListener btn_ShowRules;
    public UIEventListener btn_Inherit;
    public UILabel[] lb_PetAttrs;
    public UILocalize[] loc_Qualitys;
    public Transform trf_LeftPetParent;
    public Transform trf_RightPetParent;
    public GameObject go_Fx;
    public UIEventListener etl_WipeOutLeftPet;
    public UIEventListener etl_WipeOutRightPet;
    public GameObject go_Offset;
    public UIEventListener btn_leftSelect;
    public UIEventListener btn_rightSelect;
    public GameObject leftPetList;
    public GameObject rightPetList;
    /// <summary>
    /// Static, so the choice of list is shared by every instance and survives between openings.
    /// </summary>
    public static bool isSelectLeftBtn;
    public static bool isSelectRightBtn;

    /// <summary>
    /// Selection indices where -1 means no choice; OnFinishInherit resets all four.
    /// </summary>
    public static int leftPetLastIndex = -1;
    public static int rightPetLastIndex = -1;
    public static int leftChoosedIndex = -1;
    public static int rightChoosedIndex = -1;

    void Start()
    {
        PetManager.MyPetManager.onFinishInherit += OnFinishInherit;
        btn_ShowRules.onClick += OnShowRules;
        btn_Inherit.onClick += OnInherit;
        btn_leftSelect.onClick += OnClickSelectBtns;
        btn_rightSelect.onClick += OnClickSelectBtns;
    }

    void OnDestroy()
    {
        PetManager.MyPetManager.onFinishInherit -= OnFinishInherit;
    }

    void WipeOutLeftPet(GameObject gob)
    {
        UTools.__LogInfo("LeftPetIndex::" + PetManager.MyPetManager.m_nLeftIndex);
        // -1 means no left pet is chosen, and then nothing is cleared.
        if (PetManager.MyPetManager.m_nLeftIndex == -1)
        {
            return;
        }
        List<GameObject> childs2 = dyLeftContentPanel.Childs;
        for (int i = 0; i < childs2.Count; i++)
        {
            if (i == PetManager.MyPetManager.m_nLeftIndex)
            {
                GameObject goItem = childs2[i];

                UILeftPetInheritElement ucx = goItem.GetComponent<UILeftPetInheritElement>();
            }
        }

        // Labels 0 to 2 and quality 0 belong to the left pet; WipeOutRightPet clears 3 to 5 and
        // quality 1.
        for (int i = 0; i < 3; i++)
        {
            lb_PetAttrs[i].text = string.Empty;
        }
        loc_Qualitys[0].Key = "Quality0";
    }

    void WipeOutRightPet(GameObject gob)
    {
        UTools.__LogInfo("RightPetIndex::" + PetManager.MyPetManager.m_nRightIndex);
        if (PetManager.MyPetManager.m_nRightIndex == -1)
        {
            return;
        }

        List<GameObject> childs2 = dyRightContentPanel.Childs;
        for (int i = 0; i < childs2.Count; i++)
        {
            if (i == PetManager.MyPetManager.m_nRightIndex)
            {
                GameObject goItem = childs2[i];

                UIRightPetInheritElement ucx = goItem.GetComponent<UIRightPetInheritElement>();
            }
        }

        for (int i = 3; i < 6; i++)
        {
            lb_PetAttrs[i].text = string.Empty;
        }
        loc_Qualitys[1].Key = "Quality0";
    }
        
    void OnInherit(GameObject go)
    {
        // Nothing is sent unless PetManager reports that inheritance is possible. The mode is 0
        // for normal and 1 for perfect, and if both boxes are checked both requests are sent.
        if (PetManager.MyPetManager.IsCanInherit())
        {
            if (cb_Normal.isChecked)
            {
                PetManager.MyPetManager.ApplyInherit(0);
            }

            if (cb_Perfect.isChecked)
            {
                PetManager.MyPetManager.ApplyInherit(1);
            }
        }
    }

    void OnFinishInherit()
    {
        NGUITools.ResetGameObject(go_Fx);
        List<GameObject> childs2 = dyRightContentPanel.Childs;
        for (int i = 0; i < childs2.Count; i++)
        {
            GameObject goItem = childs2[i];
            UIRightPetInheritElement upie = goItem.GetComponent<UIRightPetInheritElement>();

            // The preview models are held in static fields on the element classes, so this frame
            // destroys them there.
            Destroy(UIRightPetInheritElement.Go_RightPet);
            Destroy(UILeftPetInheritElement.Go_LeftPet);
            Destroy(UILeftPetInheritElement.Go_CurrentLeftPet);
            Destroy(UIRightPetInheritElement.Go_CurrentRigthPet);
            NGUITools.GrayGameObject(goItem, false);

            // Resets the shared choice and both PetManager indices so the next inheritance starts
            // with no pets selected.
            CheckedNum.ChoosedPetNum = -1;
            PetManager.MyPetManager.m_nLeftIndex = -1;
            PetManager.MyPetManager.m_nRightIndex = -1;
        }
        List<GameObject> childs3 = dyLeftContentPanel.Childs;
        for (int i = 0; i < childs3.Count; i++)
        {
            GameObject goItem = childs3[i];
            UILeftPetInheritElement ule = goItem.GetComponent<UILeftPetInheritElement>();
            Destroy(UILeftPetInheritElement.Go_LeftPet);
            Destroy(UILeftPetInheritElement.Go_CurrentLeftPet);
            NGUITools.GrayGameObject(goItem, false);

            CheckedNum.ChoosedPetNum = -1;
            PetManager.MyPetManager.m_nLeftIndex = -1;
            PetManager.MyPetManager.m_nRightIndex = -1;
        }
        // Clears all six attribute labels and both quality keys, as the two wipe methods do
        // together.
        for (int i = 0; i < 6; i++)
        {
            lb_PetAttrs[i].text = string.Empty;
        }
        for (int i = 0; i < 2; i++)
        {
            loc_Qualitys[i].Key = "Quality0";
        }

        leftPetLastIndex = -1;
        rightPetLastIndex = -1;
        leftChoosedIndex = -1;
        rightChoosedIndex = -1;

        // Only the list chosen by the static flags is rebuilt.
        UpdatePerList();
    }

    void OnShowRules(GameObject go)
    {
        // onShowPetRules runs once the description frame is shown.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_INHERIT_DESC_FRAME, onShowPetRules, false);
    }

    void onShowPetRules()
    {
        PetInheritDescFrame pIDF = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_INHERIT_DESC_FRAME) as PetInheritDescFrame;
        // Of the description frame's three panels, only the base panel is left visible.
        pIDF.desObj.SetActive(false);
        pIDF.huntingRule.SetActive(false);
        pIDF.baseObj.SetActive(true);
    }

    void OnOpenPetStore(GameObject go)
    {

    }

    /// <summary>
    /// 初始化宠物列表
    /// </summary>
    void UpdatePerList()
    {
        if (isSelectLeftBtn)
        {
            int leftCount = 0;
            // Left items get their position i as m_nIndex, so their index refers to PetCanEquip
            // order without skipping nulls.
            List<SinglePet> _pets = PetManager.MyPetManager.PetCanEquip;
            if (_pets != null)
            {
                for (int i = 0; i < _pets.Count; i++)
                {
                    if (_pets[i] != null)
                    {
                        leftCount++;
                    }
                }
            }
            // The left list is rebuilt from scratch the same way the right one is.
            dyLeftContentPanel.RemoveAll();
            dyLeftContentPanel.Create(leftCount);
            List<GameObject> childs = dyLeftContentPanel.Childs;
            for (int i = 0; i < childs.Count; i++)
            {
                GameObject goItem = childs[i];
                UILeftPetInheritElement upie = goItem.GetComponent<UILeftPetInheritElement>();
                upie.m_nIndex = i;
            }
        }

        if (isSelectRightBtn)
        {
            int rightCount = 0;
            SinglePet[] _pets = Hero.MyHero.myRoleData.m_Pets;
            if (_pets != null)
            {
                for (int i = 0; i < _pets.Length; i++)
                {
                    if (_pets[i] != null)
                    {
                        rightCount++;
                    }
                }
            }
            // RemoveAll runs before Create so the right list is rebuilt from scratch.
            dyRightContentPanel.RemoveAll();
            // Same skip scheme as the pet attribute list: m_Pets [A, null, B] gives two items with
            // m_nIndex 0 and 2.
            dyRightContentPanel.Create(rightCount);
            List<GameObject> childs2 = dyRightContentPanel.Childs;
            int slot = 0;
            for (int i = 0; i < childs2.Count; i++)
            {
                while (_pets[slot] == null) slot++;
                GameObject goItem = childs2[i];
                UIRightPetInheritElement upie = goItem.GetComponent<UIRightPetInheritElement>();
                upie.m_nIndex = slot++;
            }
        }
    }

    void CheckChoose()
    {
        // Each check sprite is shown only while its checkbox is checked.
        if (cb_Normal.isChecked)
        {
            sp_Normal.gameObject.SetActive(true);
        }
        else
        {
            sp_Normal.gameObject.SetActive(false);
        }

        if (cb_Perfect.isChecked)
        {
            sp_Perfect.gameObject.SetActive(true);
        }
        else
        {
            sp_Perfect.gameObject.SetActive(false);
        }
    }

    void OnClickSelectBtns(GameObject go)
    {
        if (go == btn_leftSelect.gameObject)
        {
            // With no equippable pets, a tip appears and the left list stays as it was.
            if (PetManager.MyPetManager.PetCanEquip.Count <= 0)
            {
                UIFontEffectManager.AddFontEffect("NoPetCanEquip", null, true, 3f, 0.2f, 0, 
                    0.3f, 0, false, false, 0, 20, 20);
                return;
            }

            isSelectLeftBtn = true;
            isSelectRightBtn = false;

            rightPetList.SetActive(false);
            leftPetList.SetActive(true);

            UpdatePerList();
            // The panel is moved back to a fixed scroll position after each rebuild.
            dyLeftContentPanel.gameObject.transform.localPosition = new Vector3(-344, 180, -100);
        }
        if (go == btn_rightSelect.gameObject)
        {
            // The check uses the array length, not the number of non-null pets, so an array of
            // only nulls still opens an empty list.
            if (Hero.MyHero.myRoleData.m_Pets.Length <= 0)
                return;

            isSelectLeftBtn = false;
            isSelectRightBtn = true;

            leftPetList.SetActive(false);
            rightPetList.SetActive(true);

            UpdatePerList();
            dyRightContentPanel.gameObject.transform.localPosition = new Vector3(-344, 180, -100);
        }
    }
}
