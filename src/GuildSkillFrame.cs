using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild skill list: one GuildSkillListboxItem per skill of the kind GuildSkillManager.SkillType
/// picks (the hero's own, or the guild's), laid out in the grid; a tapped entry is highlighted and
/// shown in the detail panel.
/// </summary>
public class GuildSkillFrame : IFrame
{
    public static GuildSkillFrame Instance;

    public GuildSkillListboxItem m_ItemTemplate;
    public UIGrid m_Grid;
    public UIDraggablePanel m_Panel;
    public GuildSkillItem m_SkillDetail;

    List<GuildSkillListboxItem> m_Items = new List<GuildSkillListboxItem>();
    UISprite m_SelectedBg;

    void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        List<GuildPersonalSkill> skills = GuildSkillManager.MyGuildSkillManager.SkillType == GuildSkillType.allSkill
            ? GuildSkillManager.MyGuildSkillManager.m_OpenItems
            : GuildSkillManager.MyGuildSkillManager.m_PersonalItems;
        while (m_Items.Count < skills.Count)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_ItemTemplate.gameObject);
            m_Items.Add(go.GetComponent<GuildSkillListboxItem>());
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            bool used = i < skills.Count;
            m_Items[i].gameObject.SetActive(used);
            if (used)
            {
                m_Items[i].GuildSkill = skills[i];
                m_Items[i].sp_bg.enabled = false;
                m_Items[i].RefreshItem();
            }
        }
        m_SelectedBg = null;
        m_SkillDetail.gameObject.SetActive(false);
        m_Grid.Reposition();
    }

    public void ResetPostion()
    {
        m_Panel.ResetPosition();
    }

    /// <summary>
    /// The tapped entry's background is lit (the previous one's put out) and its skill shown.
    /// </summary>
    public void HandleRefresh(UISprite bg, GuildPersonalSkill skill)
    {
        if (m_SelectedBg != null)
        {
            m_SelectedBg.enabled = false;
        }
        m_SelectedBg = bg;
        bg.enabled = true;
        m_SkillDetail.gameObject.SetActive(true);
        m_SkillDetail.m_GuildPersonalSkill = skill;
        m_SkillDetail.RefreshItem();
    }
}
