/*
 * One selectable combat opponent row. RefreshSelf renders name, guild, scores and a class-and-sex
 * portrait, and a click asks the guild manager to start a PK against that role.
 */
using UnityEngine;
using Lite.Guild;

public class UIGuildCombatSlot : MonoBehaviour
{
    public UILabel lb_roleName;
    public UILabel lb_guildName;
    public UILabel lb_currScore;
    public UILabel lb_hitScore;

    public UISprite sp_Icon;

    public GuildCombatMemberInfo m_info;

    public UIEventListener my;

    // Use this for initialization
    void Start()
    {
        my.onClick += delegate(GameObject go)
        {
            if (m_info == null)
                return;
            // The target guild is stored on the manager before the request, so it is in place when
            // ApplySatrtGuildPK runs.
            GuildManager.Instance.ToGuildID = m_info.m_GuildID;
            GuildManager.Instance.ApplySatrtGuildPK(m_info.m_RoleID);
        };
    }

    public void RefreshSelf()
    {
        if (m_info == null)
            return;

        lb_roleName.text = m_info.m_RoleName;
        lb_guildName.text = m_info.m_GuildName;
        lb_currScore.text = string.Format(Localization.Localize("CurrScore"), m_info.m_CurrentScore.ToString());
        lb_hitScore.text = string.Format(Localization.Localize("HitScore"), m_info.m_HitScore.ToString());

        string icon_name = null;
        // Builds the sprite name from type and sex. A Mage with sex 1 gives "mage_girl". Unknown
        // types fall back to "warrior".
        switch (m_info.m_Type)
        {
            case (int)eRoleType.Warrior:
                icon_name = "warrior";
                    break;
            case (int)eRoleType.Ranger:
                icon_name = "ranger";
                    break;
            case (int)eRoleType.Mage:
                icon_name = "mage";
                    break;
            default:
                    icon_name = "warrior";
                    break;
        }
        // Only 0 maps to "_boy"; any other value gives "_girl".
        if (m_info.m_Sex == 0)
        {
            icon_name += "_boy";
        }
        else
        {
            icon_name += "_girl";
        }

        // The atlas lookup runs only when the name changed, so repeated refreshes do not reload
        // the same icon. The callback then assigns both atlas and sprite name.
        if (sp_Icon.spriteName != icon_name)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon_name, OnRoleIconLoased);
        }
    }
    void OnRoleIconLoased(UIAtlas atlas, string spName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spName;
    }
}
