/*
 * Displays the first pet's name, level, skills and talent icon next to a 3D model of the pet
 * rendered on the UI layer. UpdateUI fills the labels and calls ShowPetModel. It runs on each
 * activation and whenever PetManager raises onRefreshPetSkill. The two static model references are
 * shared by every instance of this frame. OnActive destroys both before UpdateUI creates a new
 * model.
 */
using UnityEngine;
using System;

public class PetAvatarFrame : IFrame
{
    public UILabel lb_PetName;
    public UILabel lb_PetLevel;
    public UILabel[] lb_SkillItemNames;
    public UILabel[] lb_SkillItemLevels;
    public UILocalize[] loc_SkillItemNames;
    /// <summary>
    /// Local scale applied to the instantiated pet model.
    /// </summary>
    public Vector3 vc_PetScale = new Vector3(160, 160, 160);
    public Transform trf_PetPosiParent;
    public UISprite sp_talent;
    public UIEventListener btn_TalentIcon;

    /// <summary>
    /// Static, so the model made by one frame instance is the one the next activation destroys.
    /// </summary>
    static GameObject go_IndexPet;
    static GameObject go_IndexCurrentPet;

    /// <summary>
    /// Index into m_Pets of the pet being shown.
    /// </summary>
    int currentPetIndex = 0;

    protected override void Start()
    {
        base.Start();
        if (Hero.MyHero.myRoleData.m_Pets[currentPetIndex] != null)
        {
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, trf_PetPosiParent,
                Hero.MyHero.myRoleData.m_Pets[currentPetIndex].PrefabName);
        }

        PetManager.MyPetManager.onRefreshPetSkill += UpdateUI;

        btn_TalentIcon.onClick += OnShowTalentDesc;
    }

    void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetSkill -= UpdateUI;
    }

    void OnShowTalentDesc(GameObject go)
    {
        if (Hero.MyHero.myRoleData.m_Pets[currentPetIndex] != null)
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, 
                Localization.instance.Get("PetTalentDesc" + Hero.MyHero.myRoleData.m_Pets[currentPetIndex].PrefabID.ToString().Substring(2, 2)), false);
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Clearing both models first keeps repeated activations from stacking copies under the
            // parent.
            UnityEngine.Object.Destroy(go_IndexPet);
            UnityEngine.Object.Destroy(go_IndexCurrentPet);
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        if (Hero.MyHero.myRoleData.m_Pets[currentPetIndex] != null)
        {
            lb_PetName.text = Hero.MyHero.myRoleData.m_Pets[currentPetIndex].m_Name;
            lb_PetLevel.text = "Lv." + Hero.MyHero.myRoleData.m_Pets[currentPetIndex].m_Info.m_nLevel.ToString();
            // Name and level share one color, chosen by the pet's quality.
            lb_PetLevel.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[currentPetIndex].m_Info.m_nQuality);
            lb_PetName.color = InvGameItem.GetItemColorByQuality(Hero.MyHero.myRoleData.m_Pets[currentPetIndex].m_Info.m_nQuality);

            InvGameItem[] skills = Hero.MyHero.myRoleData.m_PetSkill;
            // The loop covers indices 1 to Length - 2 and skips the first and last skill entries.
            // For example, Length 5 visits 1, 2 and 3. The label arrays therefore need at least
            // Length - 1 entries.
            for (int i = 1; i < skills.Length - 1; i++)
            {
                if (skills[i] != null)
                {
                    loc_SkillItemNames[i].Key = skills[i].name;
                    lb_SkillItemLevels[i].text = "Lv." + skills[i].mPetSkill.m_nLevel.ToString();
                }
                else
                {
                    // Empty skill slots clear both the name key and the level text.
                    loc_SkillItemNames[i].Key = string.Empty;
                    lb_SkillItemLevels[i].text = string.Empty;
                }
            }

            // The talent icon is read from m_Pets[0]. The atlas is looked up only when the sprite
            // name changes, and OnAtlasLoaded applies it.
            if (sp_talent.spriteName != Hero.MyHero.myRoleData.m_Pets[0].TalentIcon)
            {
                sp_talent.spriteName = Hero.MyHero.myRoleData.m_Pets[0].TalentIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(
                    Hero.MyHero.myRoleData.m_Pets[0].TalentIcon, OnAtlasLoaded);
            }

            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, trf_PetPosiParent, Hero.MyHero.myRoleData.m_Pets[currentPetIndex].PrefabName);
        }
    }

    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_talent.atlas = atlas;
        sp_talent.spriteName = spriteName;
    }

    /// <summary>
    /// 加载宠物模型
    /// </summary>
    /// <param name="parentPosition"></param>
    /// <param name="prefabName"></param>
    void ShowPetModel(Transform parentPosition, string prefabName)
    {
        // Loads the prefab from Resources/Pet/<prefabName>, moves the root and its direct children
        // (not deeper descendants) to the UI layer, and disables any NavMeshAgent. It then parents
        // the model, scales it and zeroes its position.
        UnityEngine.Object prefabBlock = Resources.Load("Pet/" + prefabName);
        GameObject ob = (GameObject)Instantiate(prefabBlock);

        ob.layer = IntDefine.LAYER_UI;
        int nLen = ob.transform.childCount;
        for (int i = 0; i < nLen; i++)
        {
            ob.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
        }

        UnityEngine.NavMeshAgent nma = ob.GetComponentInChildren<UnityEngine.NavMeshAgent>();
        if (null != nma)
            nma.enabled = false;

        ob.transform.parent = parentPosition;
        ob.transform.localScale = vc_PetScale;
        ob.transform.localRotation = new Quaternion(0, 180, 0, 0);
        ob.transform.localPosition = Vector3.zero;
        Animation ani = GetComponentInChildren<Animation>();
        if (null != ani)
        {
            ani.wrapMode = WrapMode.Loop;
        }
        ob.transform.localPosition = Vector3.zero;
    }

    void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // A missing prefab returns early and leaves both references unchanged.
        UnityEngine.Object obj =  Resources.Load("Pet/" + prefabName);
        if (null == obj)
        {
            return;
        }
        go_Pet = ((GameObject)Instantiate(obj));
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            // The previous model is destroyed before the new one takes its place, so at most one
            // model per reference pair stays alive. Both references end up pointing to the same
            // new object.
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }

        UnityEngine.NavMeshAgent nma = go_currentPet.GetComponentInChildren<UnityEngine.NavMeshAgent>();
        if (null != nma)
            nma.enabled = false;

        // Only the root and its direct children are moved to the UI layer.
        go_currentPet.layer = IntDefine.LAYER_UI;
        int nLen = go_currentPet.transform.childCount;
        for (int i = 0; i < nLen; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
        }

        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        Animation ani = GetComponentInChildren<Animation>();
        if (null != ani)
        {
            ani.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }
}
