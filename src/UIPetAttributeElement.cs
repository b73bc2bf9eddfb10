/*
 * One entry in the pet attribute list, showing the name, level and icon of the pet at m_nIndex in
 * the hero's pet array. Setting m_nIndex drives everything: index 0 also checks its own box and
 * fills the detail panel, so the first pet starts selected. ChangeBk reads the checkbox, records
 * the selected index in CheckedNum, removes the shown model and refreshes the details: final
 * stats, qualifications, rates, bonuses to the hero, experience and a 3D model. The model
 * references are static, so every entry shares one displayed pet model.
 */
using System;
using UnityEngine;

public class UIPetAttributeElement : MonoBehaviour
{
    public UILocalize loc_PetLevel;
    public UILabel lb_PetName;
    public UICheckbox cb_PetElem;
    public GameObject go_bk;

    /// <summary>
    ///  偶数位为属性值，奇数位为资质：生命  伤害  护甲  魔抗  闪躲率  暴击率
    /// </summary>
    public UILabel[] lb_FinalAttrs;
    /// <summary>
    ///  0.闪躲率    1.暴击率   2.亲密等级   3.亲密加成
    /// </summary>
    public UILabel[] lb_VariousRates;
    /// <summary>
    ///  0.护甲   1.生命    2.伤害    3.魔抗   4.闪躲率    5.暴击率
    ///  对主角的加成属性
    /// </summary>
    public UILabel[] lb_GettedAttrs;
    /// <summary>
    /// 经验
    /// </summary>
    public UILabel lb_Exp;

    /// <summary>
    /// 经验进度条
    /// </summary>
    public UISlider sld_Exp;

    /// <summary>
    ///等级显示
    /// </summary>
    public UILabel lb_PetLevel;

    public UILabel lb_MidPetName;

    public UILocalize loc_Quality;

    /// <summary>
    /// x阶
    /// </summary>
    public UILocalize loc_Bit;

    public UILocalize loc_Call;

     public  UISprite sp_PetIcon;

    public  UISprite sp_TalentIcon;



    public Transform petParentPosition;
    /// <summary>
    /// Local scale given to each spawned model under petParentPosition.
    /// </summary>
    public Vector3 vc_PetScale = new Vector3(120, 120, 120);
    /// <summary>
    /// Static, so shared by all entries: the last model instantiated and the one currently shown.
    /// ChangeBk destroys both before a new pet is shown.
    /// </summary>
    static GameObject go_IndexPet;
    static GameObject go_IndexCurrentPet;

    public UISprite sp_Mark;
    public UILabel lb_FightPower;

    int nIndex;

    /// <summary>
    /// nIndex must be stored first, because UpdateElemUI and UpdatePetInfos both index the pet
    /// array through m_nIndex.
    /// </summary>
    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            UpdateElemUI();
            // Only the first entry marks itself selected; every other one just hides its highlight
            // and leaves its checkbox as it is.
            if (m_nIndex == 0)
            {
                cb_PetElem.isChecked = true;
                go_bk.SetActive(true);
                sp_Mark.gameObject.SetActive(true);
                UpdatePetInfos();
            }
            else
            {
                go_bk.SetActive(false);
            }

        }
    }

    void UpdateElemUI()
    {
        // An empty pet slot leaves name, level and icon unchanged, but the call button text below
        // is still refreshed.
        if (Hero.MyHero.myRoleData.m_Pets[m_nIndex] != null)
        {
            lb_PetName.text = Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Name;
            lb_PetName.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nQuality);
            // RepacleText supplies the level number used in the PetLevel localized text.
            loc_PetLevel.RepacleText = new string[] { Hero.MyHero.myRoleData.m_Pets[m_nIndex].m_Info.m_nLevel.ToString() };
            loc_PetLevel.Key = "PetLevel";

            if (sp_PetIcon.spriteName != Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon)
            {
                sp_PetIcon.spriteName = Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.myRoleData.m_Pets[m_nIndex].PetIcon, OnAtlasLoaded);
            }
        }
        UpdateText();
    }


    /// <summary>
    /// The call button reads GoToBattle when no pet is out and UnSommon when one is, no matter
    /// which pet this entry shows.
    /// </summary>
    void UpdateText()
    {
        if(Hero.MyHero.m_Controller.PetOutside == null)
        {
            loc_Call.Key = "GoToBattle";
            
        }else
        {
            loc_Call.Key = "UnSommon";
         
        }
    }
    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }

    void UpdatePetInfos()
    {
        SinglePet pet = Hero.MyHero.myRoleData.m_Pets[m_nIndex];
        // A null slot changes nothing in the detail panel, so the previous pet's values stay on
        // screen.
        if (pet != null)
        {
            // 最终属性
            lb_FinalAttrs[0].text = pet.m_nFinalMaxHealth.ToString();
            lb_FinalAttrs[1].text = pet.FinalQualification(PetQualiType.MaxHealth).ToString();
            lb_FinalAttrs[2].text = pet.m_nFinalAttack.ToString();
            lb_FinalAttrs[3].text = pet.FinalQualification(PetQualiType.Attack).ToString();
            lb_FinalAttrs[4].text = pet.m_nFinalArmorClass.ToString();
            lb_FinalAttrs[5].text = pet.FinalQualification(PetQualiType.ArmorClass).ToString();
            lb_FinalAttrs[6].text = pet.m_nFinalResistance.ToString();
            lb_FinalAttrs[7].text = pet.FinalQualification(PetQualiType.Resistance).ToString();
            lb_FinalAttrs[8].text = pet.m_nFinalDodgeClass.ToString();
            lb_FinalAttrs[9].text = pet.FinalQualification(PetQualiType.DodgeClass).ToString();
            lb_FinalAttrs[10].text = pet.m_nFinalCriticalClass.ToString();
            lb_FinalAttrs[11].text = pet.FinalQualification(PetQualiType.CriticalClass).ToString();

            // 对应百分比属性
            lb_VariousRates[0].text = pet.DodgePercent + "%";
            lb_VariousRates[1].text = pet.CriticalPercent + "%";
            lb_VariousRates[2].text = "Lv." + pet.m_nProximity;
            lb_VariousRates[3].text = pet.m_fProxiClass.ToString() + "%";

            // 对玩家加成属性
            lb_GettedAttrs[0].text = "+" + pet.GetHeroAddData(PetQualiType.ArmorClass);                        
            lb_GettedAttrs[1].text = "+" + pet.GetHeroAddData(PetQualiType.MaxHealth);
            lb_GettedAttrs[2].text = "+" + pet.GetHeroAddData(PetQualiType.Attack);
            lb_GettedAttrs[3].text = "+" + pet.GetHeroAddData(PetQualiType.Resistance);
            lb_GettedAttrs[4].text = "+" + pet.GetHeroAddData(PetQualiType.DodgeClass);
            lb_GettedAttrs[5].text = "+" + pet.GetHeroAddData(PetQualiType.CriticalClass);

            lb_Exp.text = pet.m_Info.m_nExp + "/" + pet.m_Info.m_nMaxExp;

            // Fraction of the level's experience, for example 30 of 120 gives 0.25; the float
            // casts prevent integer division, which would give 0 until the bar is full. A
            // m_nMaxExp of 0 yields infinity, or NaN when the experience is also 0.
            sld_Exp.sliderValue = (float)pet.m_Info.m_nExp / (float)pet.m_Info.m_nMaxExp;

            lb_PetLevel.text = "Lv." + pet.m_Info.m_nLevel.ToString();
            lb_PetLevel.color = InvGameItem.GetItemColorByQuality(pet.m_Info.m_nQuality);

            lb_MidPetName.text = pet.m_Name;
            lb_MidPetName.color = InvGameItem.GetItemColorByQuality(pet.m_Info.m_nQuality);
            loc_Bit.RepacleText = new string[] { pet.m_Info.m_nPetClass.ToString(), pet.m_Info.m_nMaxClass.ToString() };
            loc_Bit.Key = "ExponentBit";
            // Builds keys such as Quality3 from the quality number.
            loc_Quality.Key = "Quality" + pet.m_Info.m_nQuality;
            lb_FightPower.text = pet.PetFinalPower.ToString();
            // A null talent icon leaves the previous talent sprite in place; otherwise the atlas
            // is requested only on a name change and OnAtlasLoaded1 applies it.
            if (pet.TalentIcon != null && sp_TalentIcon.spriteName != pet.TalentIcon)
            {
                sp_TalentIcon.spriteName = pet.TalentIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(pet.TalentIcon,OnAtlasLoaded1);
            }

            // The static fields are passed by ref so ShowPetModel updates the shared references
            // themselves.
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, pet.PrefabName);

        }
    }

    void OnAtlasLoaded1(UIAtlas atlas,string spriteName)
    {
        sp_TalentIcon.atlas = atlas;
        sp_TalentIcon.spriteName = spriteName;
    }

    /// <summary>
    /// Runs off the checkbox state; only a checked box changes the selection and redraws the
    /// details.
    /// </summary>
    void ChangeBk()
    {
        if (cb_PetElem.isChecked)
        {
            UTools.__LogInfo("checkedIndex::" + m_nIndex);
            CheckedNum.currentCheckedIndex = m_nIndex;
            go_bk.SetActive(true);
            // Both shared models are destroyed before UpdatePetInfos, so a previous selection's
            // model does not stay under the parent.
            if (null != go_IndexPet || null != go_IndexCurrentPet)
            {
                Destroy(go_IndexPet);
                Destroy(go_IndexCurrentPet);
            }
            UpdatePetInfos();
        }
        else
        {
            UTools.__LogInfo("unCheckedIndex::" + m_nIndex);
            go_bk.SetActive(false);
        }
    }

    /// <summary>
    /// 显示一个宠物模型
    /// </summary>
    void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // Loads the prefab from Resources under Pet/, for example prefabName Cat loads Pet/Cat; if
        // none is found the method returns and the current model stays.
        UnityEngine.Object tempObj = Resources.Load("Pet/" + prefabName);

        if (null == tempObj)
        {
            return;
        }

        go_Pet = (GameObject)Instantiate(tempObj);

        // Any earlier current model is destroyed, so afterwards go_Pet and go_currentPet refer to
        // the same single new instance.
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }

        // The agent is switched off so it does not move the display copy.
        NavMeshAgent nma = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != nma)
        {
            nma.enabled = false;
        }


        // Layer 10 is set on the root and its direct children only; deeper descendants keep their
        // own layers.
        go_currentPet.layer = 10;

        for (int i = 0; i < go_currentPet.transform.childCount; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        // The model is parented under the panel, then scaled, turned and placed at the parent's
        // origin.
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        // The Animation is searched in this entry's own hierarchy, not in the spawned model.
        Animation anim = (Animation)GetComponentInChildren<Animation>();

        if (null != anim)
        {
            anim.wrapMode = WrapMode.Loop;
        }

        go_currentPet.transform.localPosition = Vector3.zero;
    }
}
