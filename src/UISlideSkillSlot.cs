/*
 * Shows one hero skill in a UI slot. While isUpdate is set and the hero's role data exists, each
 * frame reads the second PlayerSkill entry and fills the labels and icons, or swaps go_Exist for
 * go_NoExist when the skill ID is zero. Sprite names are set at once, and the atlases arrive later
 * through the load callbacks. OnActivate passes the current skill to the FuWenFrame.
 */
using UnityEngine;

public class UISlideSkillSlot : MonoBehaviour
{
    /// <summary>
    /// Clearing the sprite names makes the first Repalce call see a mismatch, so both atlases are
    /// requested.
    /// </summary>
    void Start()
    {
        if (null != icon)
        {
            icon.spriteName = null;
        }

        if (null != icon_Fuwen)
        {
            icon_Fuwen.spriteName = null;
        }
    }

    void Update()
    {
        if (Hero.MyHero == null || Hero.MyHero.myRoleData == null || !isUpdate)
            return;

        PSkill[] pskills = Hero.MyHero.myRoleData.PlayerSkill;
        if (pskills == null)
            return;

        // Index 1 is always read, so the array needs at least two entries.
        PSkill tempSkill = pskills[1];
        m_skill = tempSkill;
        Repalce(m_skill);
    }

    /// <summary>
    /// Callback for the skill icon lookup; it sets the atlas before the sprite name.
    /// </summary>
    void OnSkillLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    void Repalce(PSkill m_skill)
    {
        if (m_skill.m_nSkillID != 0)
        {
            if (null != go_Exist && false == go_Exist.activeSelf)
                go_Exist.SetActive(true);

            if (null != go_NoExist && go_NoExist.activeSelf)
                go_NoExist.SetActive(false);

            nameLabel.Key = m_skill.GetSkillName();
            fuwen.Key = m_skill.GetSealName(m_skill.m_nCurrentSeal);

            // Comparing names stops an atlas request every frame. The name is set before the
            // lookup, so later frames skip the request while loading.
            if (icon.spriteName != m_skill.GetSkillIcon(false))
            {
                icon.spriteName = m_skill.GetSkillIcon(false);
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_skill.GetSkillIcon(false), OnSkillLoaded);
            }
            icon.enabled = true;

            if (funWenIcon != null)
                funWenIcon.enabled = true;

            if (null != icon_Fuwen)
            {
                string icon = m_skill.GetSealIcon(m_skill.m_nCurrentSeal);
                if (icon != icon_Fuwen.spriteName)
                {
                    icon_Fuwen.spriteName = icon;
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnFubenLoaded);
                }
            }
        }
        else
        {
            // A skill ID of zero means an empty slot.
            if (null != go_Exist && go_Exist.activeSelf)
                go_Exist.SetActive(false);

            if (null != go_NoExist && false == go_NoExist.activeSelf)
                go_NoExist.SetActive(true);

            nameLabel.Key = string.Empty;
            fuwen.Key = string.Empty;
            icon.enabled = false;

            if (funWenIcon != null)
                funWenIcon.enabled = false;
        }
    }

    void OnFubenLoaded(UIAtlas atlas, string spriteName)
    {
        icon_Fuwen.atlas = atlas;
        icon_Fuwen.spriteName = spriteName;
    }
    void OnActivate(bool bCheck)
    {
        // Does nothing before the first Update or when the slot is empty.
        if (m_skill != null && m_skill.m_nSkillID != 0)
        {
            FuWenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUWEN_FRAME) as FuWenFrame;
            frame.ReplaceSkill(m_skill);
        }
    }

    public UISprite icon;
    public UILocalize nameLabel;
    public UILocalize fuwen;
    public UISprite funWenIcon;
    PSkill m_skill;
    public bool ForceUpdate;

    /// <summary>
    /// When false, Update returns early and the slot keeps its last display.
    /// </summary>
    public bool isUpdate = true;
    public GameObject go_Exist;
    public GameObject go_NoExist;
    public UISprite icon_Fuwen;

}
