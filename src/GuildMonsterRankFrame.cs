/*
 * Fills the guild monster rank list each time the frame is shown, with one row per entry of
 * GuildManager's member info and a label reading rank, name and damage. Rows follow the
 * dictionary's enumeration order, as nothing here sorts them. The close button hides the top
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Frame for ID_GUILD_MONSTER_RANK_FRAME: the members' damage to the guild monster, one row each
/// (rank, name, damage) from GuildManager.m_GuildMonsterMemberInfo.
/// </summary>
public class GuildMonsterRankFrame : IFrame
{
    public UIListCreateChild contentPanel;
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (!active)
        {
            return;
        }
        Dictionary<int, Lite.Guild.GuildMonsterMemberInfo> infos = GuildManager.Instance.m_GuildMonsterMemberInfo;
        // The rows are created before the loop so that Childs[i] lines up with the i-th value
        // taken from the dictionary.
        contentPanel.Create(infos.Count);
        int i = 0;
        foreach (Lite.Guild.GuildMonsterMemberInfo info in infos.Values)
        {
            UILabel label = contentPanel.Childs[i].GetComponentInChildren<UILabel>();
            // For example, rank 3 with damage 1200 reads "3  name  1200".
            label.text = info.m_RoleRank.ToString() + "  " + info.m_RoleName + "  " + info.m_RoleDamageNum.ToString();
            i++;
        }
    }
}
