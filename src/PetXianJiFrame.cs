/*
 * Dialog that sacrifices chosen pets to the pet stored in the manager's m_PetBeAscrificed. Each
 * activation clears the shared UIUpdateExpElement.selectPetsList and shows the target's name,
 * level, experience and icon. It then rebuilds one UIUpdateExpElement row per pet in
 * PetCanSacrifice, each given its list position. Confirm sends the selected pets' UIDs to
 * ApplySacrifice, shows a tip when PetCanSacrifice is empty, clears the panel and closes the
 * dialog; close and cancel only close it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 首页_宠物数据界面。
/// </summary>
public class PetXianJiFrame : IFrame
{
    public UILabel loc_ItemName;
    public UILabel lb_ItemLevel;
    public UILabel lb_Exp;
    public UISlider slider_Exp;

    public UISprite icon;

    public UIEventListener btn_Close;

    public UIEventListener btn_UpdateSkill;
    public UIEventListener btn_Cancel;

    
    public static int petIndex;//祭献元素选中标记

    public UIDynamicListDragPannel dyContentPanel;

    public static int CurrentPetIndex;

    public UICheckbox cb_Green;
    public UISprite check;

    void OnAllGreenChecked()
    {
        // Pet i is paired with ele[i + 1], so the components found must include one before the
        // list rows plus one per pet.
        UIUpdateExpElement[] ele = this.gameObject.GetComponentsInChildren<UIUpdateExpElement>();
        
        List<SinglePet> pets = PetManager.MyPetManager.PetCanSacrifice;
        if (pets != null)
        {
            for (int i = 0; i < pets.Count; i++)
            {
                // Checking the box checks every row whose pet has EQ_Uncommon quality; unchecking
                // unchecks those rows, but only when a selection list exists.
                if (cb_Green.isChecked)
                {
                    //绿色
                    if (pets[i].m_Info.m_nQuality == (int)EquipQuality.EQ_Uncommon)
                    {
                        if (UIUpdateExpElement.selectPetsList == null)
                            UIUpdateExpElement.selectPetsList = new List<SinglePet>();
                        ele[i + 1].cb_Item.isChecked = true;
                    }
                }
                else
                {
                    if (pets[i].m_Info.m_nQuality == (int)EquipQuality.EQ_Uncommon)
                    {
                        if (UIUpdateExpElement.selectPetsList != null)
                        {
                            ele[i + 1].cb_Item.isChecked = false;
                        }
                    }
                }
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        btn_Close.onClick  += 
                            (GameObject go)=>
                            {
                                CommonUIManager.Instance.HideTop();
                            };

        btn_UpdateSkill.onClick += (GameObject go) => 
        {
            // Nothing is sent when no pet is selected, but the steps below still run.
            if (UIUpdateExpElement.selectPetsList != null && UIUpdateExpElement.selectPetsList.Count != 0)
            {
                int[] pets = new int[UIUpdateExpElement.selectPetsList.Count];
                int mmainLen = UIUpdateExpElement.selectPetsList.Count;
                for (int i = 0; i < mmainLen ; i++)
                {
                    // Only UIDs are sent, in selection order.
                    pets[i] = UIUpdateExpElement.selectPetsList[i].m_nPetUID;
                }
                PetManager.MyPetManager.ApplySacrifice(pets);
            }

            // The tip shows whenever PetCanSacrifice is empty at this point, whether or not a
            // request was sent.
            if (PetManager.MyPetManager.PetCanSacrifice.Count == 0)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughSkillBooksTip", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            }
            dyContentPanel.RemoveAll();
            CommonUIManager.Instance.HideTop();
        };

        btn_Cancel.onClick += (GameObject go) => 
        {
            CommonUIManager.Instance.HideTop();
        };
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Clearing on each open keeps choices from an earlier visit from being sent.
            if(UIUpdateExpElement.selectPetsList!=null)
            {
                UIUpdateExpElement.selectPetsList.Clear();
            }
            UpdateUI();
            UpdatePetSkillList();
        }
    }

    private void UpdateUI()
    {
        //设置当前宠物类型。
        SinglePet mmain = PetManager.MyPetManager.m_PetBeAscrificed;
        loc_ItemName.text = mmain.m_Name;
        loc_ItemName.color = InvGameItem.GetItemColorByQuality(PetManager.MyPetManager.m_PetBeAscrificed.m_Info.m_nQuality);
        lb_ItemLevel.text = "Lv." + mmain.m_Info.m_nLevel.ToString();
        lb_Exp.text = mmain.m_Info.m_nExp.ToString() + "/" + mmain.m_Info.m_nMaxExp.ToString();
        // m_PetBeAscrificed must be set before the dialog opens; for example, 50 exp of 200 max
        // gives a slider value of 0.25.
        slider_Exp.sliderValue = (float)mmain.m_Info.m_nExp / (float)mmain.m_Info.m_nMaxExp ;
        if (icon.spriteName != (mmain.PetIcon))
        {
            icon.spriteName = mmain.PetIcon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(mmain.PetIcon, OnAtlasLoaded);
        }
    }

    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        icon.atlas = atlas;
        icon.spriteName = spriteName;
    }

    /// <summary>
    /// 更新每行数据
    /// </summary>
    private void UpdatePetSkillList()
    {
        List<SinglePet> pets = PetManager.MyPetManager.PetCanSacrifice;

        if (pets != null && pets.Count != 0)
        {
            // A null or empty list skips this block, so the old rows stay.
            dyContentPanel.RemoveAll();
            dyContentPanel.Create(pets.Count);

            List<GameObject> childs = dyContentPanel.Childs;
            for (int i = 0; i < pets.Count; i++)//每一个栏位
            {
                GameObject childObj = childs[i];
                UIUpdateExpElement childElem = childObj.GetComponent<UIUpdateExpElement>();
                // Rows receive positions in PetCanSacrifice, not pet UIDs.
                childElem.m_nIndex = i;
                
            }
        }
    }
}
