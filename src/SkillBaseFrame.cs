/*
 * Drives the skill configuration screen. OnLoad clears the skill and custom-slot selections in
 * SkillFrameManager and subscribes to three events (skill update, special-effect toggle,
 * custom-skill assignment), which OnDestroy unsubscribes. Activation rebuilds the skill element
 * list from pannel's children, checks the first one, fills the custom slots and flags hint buttons
 * for the next LateUpdate. Deactivation saves skills over the network when it is available and
 * updates the hero's skills. CustomSkill writes the selected skill into the selected custom slot
 * using the indices kept in SkillFrameManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillBaseFrame : IFrame
{
    int SkillElementNumbers = 8;
    bool reSet = false;
    /// <summary>
    /// Holds the SkillElement of each of pannel's first children in child order, so an element's
    /// list index is the index passed to FillAllInfo and compared with selected_skllitem.
    /// </summary>
    List<SkillElement> elements = new List<SkillElement>();
    public GameObject pannel;
    public UISprite sp_star;
    public UILabel lb_starnum;
    /// <summary>
    /// Slot i shows entry i of the hero's selected skills.
    /// </summary>
    public SkillElement[] custom_skill;

    public override void OnLoad()
    {
        // UpdateSkill treats -1 as no selected skill element.
        SkillFrameManager.Instance.selected_skllitem = -1;
        SkillFrameManager.Instance.selected_customskillitem = -1;

        SkillManager.MySkill.OnUpdateSkill += this.UpdateSkill;
        SkillFrameManager.Instance.OnActivedSpecialEffect += this.ActivedSpecialEffect;
        SkillFrameManager.Instance.OnCustomSkill += this.CustomSkill;
    }

    /// <summary>
    /// Sets the ForceUpdate flag on the first attack slot, the first slide slot and every
    /// UISkillSlot under this frame.
    /// </summary>
    public void ForceUpdate()
    {
        UIAttackSlot attackskill = this.GetComponentInChildren<UIAttackSlot>();
        attackskill.ForceUpdate = true;

        UISlideSkillSlot slideSlot = this.GetComponentInChildren<UISlideSkillSlot>();
        slideSlot.ForceUpdate = true;

        UISkillSlot[] skillslots = this.GetComponentsInChildren<UISkillSlot>();
        foreach (UISkillSlot skillslot in skillslots)
        {
            skillslot.ForceUpdate = true;
        }
    }
    protected override void OnActive(bool active)
    {
        if (active)
        {
            reSet = true;
            // SlotSkillNum decides how many of pannel's children become elements.
            InitSkillElements(SkillManager.SlotSkillNum);
            // Hint registration waits for LateUpdate rather than running here.
            mbRefreshHint = true;
        }
        else
        {
            // The save is sent only when the network reports ok; the hero's skill update runs
            // either way.
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.NetWork_SaveSkill();
            }
            Hero.MyHero.UpdateHeroSkill();
        }
    }

    /// <summary>
    /// Refills every element and custom slot from its own index, then redraws the description of
    /// the selected element if that index is in range; for example, selection 2 with 8 elements
    /// redraws element 2.
    /// </summary>
    void UpdateSkill()
    {
        if (elements.Count != 0)
        {
            for (int i = 0; i < elements.Count; ++i)
            {
                elements[i].FillAllInfo(i);
            }
        }
        if (custom_skill.Length > 0)
        {
            for (int j = 0; j < custom_skill.Length; ++j)
            {
                custom_skill[j].FillPartialInfo(j);
            }
        }
        int item = SkillFrameManager.Instance.selected_skllitem;
        if (item != -1)
        {
            if (item < elements.Count)
            {
                elements[item].RefreshDescriptionUI();
            }
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    void InitSkillElements(int num)
    {
        // Clearing first keeps repeated activations from appending the same elements again.
        elements.Clear();

        for (int i = 0; i < num; ++i)
        {
            // pannel needs at least num children, and elements[0] below needs num to be at least
            // 1.
            Transform tf = pannel.transform.GetChild(i);
            SkillElement element = tf.GetComponent<SkillElement>();
            element.FillAllInfo(i);
            elements.Add(element);

        }
        SkillElement elemt = elements[0];
        if (elemt != null)
        {
            // The first element is checked and activated, so a skill is selected whenever the
            // screen opens.
            elemt.gameObject.GetComponent<UICheckbox>().isChecked = true;
            elemt.OnActivate(true);
        }

        // custom_skill must hold at least as many entries as the hero has selected skills.
        int skillsnum = Hero.MyHero.myRoleData.m_SelectedSkill.Length;
        for (int i = 0; i < skillsnum; ++i)
        {
            custom_skill[i].FillPartialInfo(i);
        }
    }

    private bool mbRefreshHint = false;
    void LateUpdate()
    {
        if (mbRefreshHint)
        {
            mbRefreshHint = false;

            // With fewer than four elements no hint is registered, and the flag stays cleared
            // until the next activation.
            if (elements.Count < 4)
            {
                return;
            }
            for (int i = 0; i < 4; ++i)
            {
                RefreshHint(i, elements[i].gameObject);
            }
        }
    }

    void RefreshHint(int index, GameObject ob)
    {
        UIEventListener boxListen = ob.GetComponent<UIEventListener>();
        string uikey = string.Empty;
        // Only indices 0 to 3 map to hint keys; any other index leaves the key empty, and nothing
        // is registered.
        switch (index)
        {
            case 0:
                uikey = "FirstSkill";
                break;
            case 1:
                uikey = "SecondSkill";
                break;
            case 2:
                uikey = "ThirdSkill";
                break;
            case 3:
                uikey = "FourthSkill";
                break;

        }
        if (uikey.Length > 0)
        {
            // Removing the key before adding it again points the hint at the current element's
            // listener.
            UIHintManager.RemoveHintBtn(uikey);
            UIHintManager.AddHintBtn(uikey, boxListen);
        }
    }

    /// <summary>
    /// When turned on, shows the effect on every element whose skill is active and only on the
    /// selected custom slot; when turned off, hides the effects on those elements and on every
    /// custom slot.
    /// </summary>
    void ActivedSpecialEffect(bool isactive)
    {
        if (isactive)
        {
            for (int i = 0; i < elements.Count; ++i)
            {
                if (elements[i].pskill.m_bSkillActive)
                {
                    elements[i].specialeffect.SetActive(true);
                }
            }
            for (int i = 0; i < custom_skill.Length; ++i)
            {
                if (SkillFrameManager.Instance.selected_customskillitem == i)
                {
                    custom_skill[i].specialeffect.SetActive(true);
                }
                else
                {
                    custom_skill[i].specialeffect.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < elements.Count; ++i)
            {
                if (elements[i].pskill.m_bSkillActive)
                {
                    elements[i].specialeffect.SetActive(false);
                }
            }
            for (int i = 0; i < custom_skill.Length; ++i)
            {
                custom_skill[i].specialeffect.SetActive(false);
            }
        }
    }
    void CustomSkill()
    {
        // Only the upper bound of the selected index is checked here.
        if (elements.Count > SkillFrameManager.Instance.selected_skllitem)
        {
            SkillElement element = elements[SkillFrameManager.Instance.selected_skllitem];
            Hero.MyHero.SetSlotSkill(SkillFrameManager.Instance.selected_customskillitem, element.pskill);
            int skillsnum = Hero.MyHero.myRoleData.m_SelectedSkill.Length;
            for (int i = 0; i < skillsnum; ++i)
            {
                custom_skill[i].FillPartialInfo(i);
            }
            // After the assignment the selection flag is cleared and all highlight effects are
            // hidden.
            SkillFrameManager.Instance.isselected = false;
            this.ActivedSpecialEffect(false);
        }
    }
    void OnDestroy()
    {
        SkillManager.MySkill.OnUpdateSkill -= this.UpdateSkill;
        SkillFrameManager.Instance.OnActivedSpecialEffect -= this.ActivedSpecialEffect;
        SkillFrameManager.Instance.OnCustomSkill -= this.CustomSkill;
    }
}
