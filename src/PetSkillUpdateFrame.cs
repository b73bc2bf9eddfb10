/*
 * Pet skill upgrade window, sharing its state through the static UIPetSkillParamsPassing: the
 * skill item being upgraded, the list of chosen books and the total exp. Opening the window builds
 * one list element per pet skill item and shows the item's name, level and exp. It then clears the
 * chosen books and resets the exp label, the green checkbox and the scroll position. The upgrade
 * button sends the chosen book UIDs with the item UID to PetManager, empties the chosen list and
 * closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetSkillUpdateFrame : IFrame 
{
    public UIEventListener btn_Close;
    public UIEventListener btn_UpdateSkill;
    public UIEventListener btn_Cancel;

    public UILocalize loc_ObtainedExp;
    public UILabel lb_ObtainedExp;
    public UICheckbox cb_AllGreenSkill;

    public UIDynamicListDragPannel dyContentPanel;

    public UILocalize loc_ItemName;
    public UILabel lb_ItemLevel;
    public UILabel lb_Exp;
    public UISlider slider_Exp;

    public GameObject go_Elem;
    public UIGrid grid;
    public GameObject offset;
    public UICheckbox cb_Green;
    public GameObject go_ExpBK;
    public UIScrollBar scrollBar;
    
    /// <summary>
    /// 初始化窗体
    /// </summary>
    protected override void Start()
    {
        base.Start();

        btn_Close.onClick += (GameObject go) => { CommonUIManager.Instance.HideTop(); };
        btn_UpdateSkill.onClick += (GameObject go) => {

            // Nothing is sent unless an item is set and at least one book is chosen. The check for
            // an empty skill book list below runs either way.
            if (UIPetSkillParamsPassing.choosedItemList != null && UIPetSkillParamsPassing.PassingItem != null && UIPetSkillParamsPassing.choosedItemList.Count != 0)
            {
                UTools.__LogInfo("wipeoutbooks::" + UIPetSkillParamsPassing.choosedItemList.Count);
                // The UIDs are copied before the list is emptied, because this array is what gets
                // sent. Example: with 3 books chosen, the array holds 3 UIDs, then three removals
                // of element 0 leave the list empty.
                int[] needDeleteItems = new int[UIPetSkillParamsPassing.choosedItemList.Count];
                int changed = UIPetSkillParamsPassing.choosedItemList.Count;
                for (int i = 0; i < changed;i++ ) { needDeleteItems[i] = UIPetSkillParamsPassing.choosedItemList[i].ItemUID; }
                for (int i = 0; i < changed; i++) {
                    if (UIPetSkillParamsPassing.choosedItemList.Count != 0)
                    {
                        UIPetSkillParamsPassing.choosedItemList.Remove(UIPetSkillParamsPassing.choosedItemList[0]);
                    }
                  
                }
               UTools.__LogInfo("wipeoutbooks::" + UIPetSkillParamsPassing.choosedItemList.Count);
                PetManager.MyPetManager.ApplyUpSkill(UIPetSkillParamsPassing.PassingItem.ItemUID, needDeleteItems);
                CommonUIManager.Instance.HideTop();
                // The chosen list is empty at this point, so TotalExp becomes CanGetExp of an
                // empty list and the label shows that value.
                UIPetSkillParamsPassing.TotalExp = PetManager.MyPetManager.CanGetExp(UIPetSkillParamsPassing.choosedItemList);
                lb_ObtainedExp.text = UIPetSkillParamsPassing.TotalExp.ToString();
                
                dyContentPanel.RemoveAll();
            }

            // When the pet skill item list is empty, a timed floating tip is shown, whether or not
            // an upgrade was just sent.
            if (PetManager.MyPetManager.m_PetSkillItems.Count == 0)
            {
                
                UIFontEffectManager.AddFontEffect("NotEnoughSkillBooksTip", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20f, 20f);
            }

           
        };
        btn_Cancel.onClick += (GameObject go) => { CommonUIManager.Instance.HideTop(); };  
    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);
       
        if (active)
        {
                
            // The list and labels are filled before the chosen books are cleared, so obtained exp
            // is always recomputed from an empty selection on each opening.
            UpdatePetSkillList();
            UpdateUI();
            UIPetSkillParamsPassing.choosedItemList.Clear();
            UIPetSkillParamsPassing.TotalExp = PetManager.MyPetManager.CanGetExp(UIPetSkillParamsPassing.choosedItemList);
            lb_ObtainedExp.text = UIPetSkillParamsPassing.TotalExp.ToString();
            cb_Green.isChecked = false;
            // The grid offset and the spring target are fixed values, so the list returns to the
            // same start position every time the window opens.
            offset.gameObject.transform.localPosition = new Vector3(-172.65f, 0, 0);
            grid.repositionNow = true;
            SpringPanel.Begin(dyContentPanel.gameObject, new Vector3(-47.01f, 48.89f, -1), 13f);
        }
    }

    private void UpdateUI()
    {
        if (UIPetSkillParamsPassing.PassingItem != null)
        {
            loc_ItemName.Key = UIPetSkillParamsPassing.PassingItem.name;
            lb_ItemLevel.text = "LV." + UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nLevel;
            // A max exp of -1 is treated as the top level: the label shows "MAX" in the quality 6
            // color and the exp bar background is hidden.
            if (UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nMaxExp == -1)
            {
                lb_Exp.text = "MAX";
                lb_Exp.color = InvGameItem.GetItemColorByQuality(6);
                go_ExpBK.gameObject.SetActive(false);
            }
            else
            {
                lb_Exp.text = UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nExp + "/" + UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nMaxExp;
                lb_Exp.color = InvGameItem.GetItemColorByQuality(0);
                go_ExpBK.gameObject.SetActive(true);
                // This guard skips division by zero; a max exp of 0 leaves the slider at its old
                // value. Example: exp 30 and max 120 give a slider value of 0.25.
                if (UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nMaxExp != 0)
                {
                    slider_Exp.sliderValue = (float)((float)UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nExp / (float)UIPetSkillParamsPassing.PassingItem.mPetSkill.m_nMaxExp);
                }
            }
        }
    }

    private void UpdatePetSkillList() 
    {

        List<InvGameItem> skillItems = PetManager.MyPetManager.m_PetSkillItems;
        if (skillItems != null)
        {
            // With no skill items the panel is not cleared, so elements from an earlier opening
            // stay in place.
            if (skillItems.Count!=0)
            {
          
                    dyContentPanel.RemoveAll();
                    // Create makes one child per skill item, and each child gets its list position
                    // as m_nIndex. The child list is indexed up to Count minus 1, which assumes
                    // Create made at least that many children.
                    dyContentPanel.Create(skillItems.Count);
                    List<GameObject> childs = dyContentPanel.Childs;
                    for (int i = 0; i < skillItems.Count; i++)
                    {
                        GameObject go = childs[i];
                        go.SetActive(true);                  
                        UIUpdateSkillElement skill=go.GetComponent<UIUpdateSkillElement>();
                        skill.m_nIndex=i;
                    }
                    
             }
        }
    }

    void OnAllGreenChecked()
    {

        // The green checkbox state is mirrored onto every slot whose observed item has quality 1;
        // other slots are not touched. Checking creates the chosen list if it is null. Unchecking
        // acts only when the list already exists.
        UIPetSkillUpdateSlot[] slots = gameObject.GetComponentsInChildren<UIPetSkillUpdateSlot>();

        
        for (int i = 0; i < slots.Length; i++)
        {
            if (cb_Green.isChecked)
            {
                if (slots[i].ObservedItem!=null&&slots[i].ObservedItem.ItemQuality == 1)
                {
                    if (UIPetSkillParamsPassing.choosedItemList == null)
                    {
                        UIPetSkillParamsPassing.choosedItemList = new List<InvGameItem>();
                    }
                    UICheckbox Green = slots[i].gameObject.GetComponent<UICheckbox>();
                    Green.isChecked = true;
                    
                }
            }
            else
            {
                
                if (slots[i].ObservedItem!=null && UIPetSkillParamsPassing.choosedItemList != null && slots[i].ObservedItem.ItemQuality == 1)
                {
                    UICheckbox Green = slots[i].gameObject.GetComponent<UICheckbox>();
                    Green.isChecked = false;
                   
                }
            }
        }

        
    }

   
}
