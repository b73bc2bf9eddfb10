/*
 * Drives the pet list panel: it builds one list item per owned pet and handles summoning,
 * recalling, the talent tooltip and the active-skill button. The list is rebuilt in Start, on
 * every activation and whenever PetManager raises onRefreshPetList. The summon label follows
 * onRefreshPetOutOrInside. The pet that actions target comes from the shared
 * CheckedNum.currentCheckedIndex, which the list items supply.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetAttributeFrame : IFrame
{
    public UIDynamicListDragPannel dyContentPanel;
    public UIEventListener btn_CallPet;
    public UILocalize loc_Call;
    public UIEventListener btn_TalentIcon;
    public UIEventListener btn_zdSkill;
    public UISprite sp_zdIcon;

    protected override void Start()
    {
        base.Start();
        PetManager.MyPetManager.onRefreshPetList += OnRefreshPetList;
        PetManager.MyPetManager.onRefreshPetOutOrInside += UpdateText;
        // Plain assignment, unlike the += on the other buttons, replaces any handler already on
        // the call button.
        btn_CallPet.onClick = OnCallOrReCallPet;
        btn_TalentIcon.onClick += OnShowTalentDesc;
        btn_zdSkill.onClick += OnClickZDSkill;
        UpdatePerList();
    }

    void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetList -= OnRefreshPetList;
        PetManager.MyPetManager.onRefreshPetOutOrInside -= UpdateText;
    }

    void OnShowTalentDesc(GameObject go)
    {
        if (Hero.MyHero.myRoleData.m_Pets[CheckedNum.currentCheckedIndex] != null)
        {
            // The localization key is "PetTalentDesc" plus two characters starting at index 2 of
            // PrefabID's text. For example, 120345 gives PetTalentDesc03. Substring throws if the
            // text is shorter than four characters.
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, 
                Localization.instance.Get("PetTalentDesc" + Hero.MyHero.myRoleData.m_Pets[CheckedNum.currentCheckedIndex].PrefabID.ToString().Substring(2, 2)), true);
        }
    }

    void OnClickZDSkill(GameObject go)
    {
        // The unlock level is read from the scene's game-define table.
        int nPetSkillOPenLv = (int)SceneDefine.instance.DefineCoefficients(
            GameDefineNum.GameDefine_PetSkillOPenLevel, 0);
        if (Hero.MyHero.myRoleData.Level < nPetSkillOPenLv)
        {
            UIFontEffectManager.AddFontEffect("SkillOpenTips", new string[] { nPetSkillOPenLv.ToString() }, true, 3f, 0.2f, 0,
                0.3f, 0, false, false, 0, 20, 20);
        }
        else if (Hero.MyHero.myRoleData.Level >= nPetSkillOPenLv)
        {
            // Once the skill is unlocked, a tip asks the player to equip a skill when the skill
            // icon has no atlas or is disabled; otherwise the click does nothing.
            if (sp_zdIcon.atlas == null ||!sp_zdIcon.enabled)
            {
                UIFontEffectManager.AddFontEffect("EquipSkillFirst", null, true, 3f, 0.2f, 0,
                    0.3f, 0, false, false, 0, 20, 20);
            }
        }
    }

    void UpdateText()
    {
        if (Hero.MyHero.m_Controller.PetOutside == null)
        {
            loc_Call.Key = "GoToBattle";
        }
        else
        {
            loc_Call.Key = "UnSommon";
        }
    }

    void OnCallOrReCallPet(GameObject go)
    {
        UTools.__LogInfo(CheckedNum.currentCheckedIndex);
        if (Hero.MyHero.myRoleData.m_Pets[CheckedNum.currentCheckedIndex] != null)
        {
            // With no pet outside, ApplySummonPet(1) on the selected pet summons it; otherwise
            // ApplySummonPet(2) is called on the pet that is out, whichever pet is selected. The
            // label is set here before the request, and UpdateText sets it again when
            // onRefreshPetOutOrInside fires.
            if (Hero.MyHero.m_Controller.PetOutside == null)
            {
                loc_Call.Key = "GoToBattle";
                Hero.MyHero.myRoleData.m_Pets[CheckedNum.currentCheckedIndex].ApplySummonPet(1);
            }
            else
            {
                loc_Call.Key = "UnSommon";
                if (Hero.MyHero.m_Controller.PetOutside != null)
                {
                    Hero.MyHero.m_Controller.PetOutside.ApplySummonPet(2);
                }
            }
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdatePerList();
            UpdateBK();
        }
    }
    void OnRefreshPetList()
    {
        UpdatePerList();
    }

    /// <summary>
    /// 初始化宠物列表
    /// </summary>
    void UpdatePerList()
    {
        int nCount = 0;
        SinglePet[] _pets = Hero.MyHero.myRoleData.m_Pets;
        if (_pets == null)
        {
            return;
        }
        // Only non-null slots are counted, and each list item gets the m_Pets index of the
        // occupied slot it shows.
        for (int i = 0; i < _pets.Length; i++)
        {
            if (_pets[i] != null)
            {
                nCount++;
            }
        }

        // Create is given only the non-null count, so the skip loop below relies on Childs.Count
        // matching it. For example, m_Pets [A, null, B] gives two items with m_nIndex 0 and 2.
        dyContentPanel.Create(nCount);
        List<GameObject> childs2 = dyContentPanel.Childs;
        int slot = 0;
        for (int i = 0; i < childs2.Count; i++)
        {
            while (_pets[slot] == null) slot++;
            GameObject goItem = childs2[i];
            UIPetAttributeElement upae = goItem.GetComponent<UIPetAttributeElement>();
            upae.m_nIndex = slot++;
        }
        if (childs2.Count != 0)
        {
            // When there is at least one item, the panel springs back to a fixed scroll position
            // at strength 13.
            SpringPanel.Begin(dyContentPanel.gameObject, new Vector3(-344.9033f, 182f, -20f), 13f);
        }
    }

    void UpdateBK()
    {
        List<GameObject> childs2 = dyContentPanel.Childs;
        if (childs2.Count != 0)
        {
            // Starting at 1 unchecks every item except the first, leaving the first item's
            // checkbox as it was.
            for (int i = 1; i < childs2.Count; i++)
            {
                GameObject goItem = childs2[i];
                UICheckbox ucx = goItem.GetComponent<UICheckbox>();
                if (ucx.isChecked == true)
                {
                    ucx.isChecked = false;
                }
            }
        }
    }
}
