/*
 * Serializable record of one combat participant, holding guild and role identity, current and hit
 * scores, sex and type for display.
 */
using System;

namespace Lite.Guild
{
    [Serializable]
    public class GuildCombatMemberInfo
    {
        public int m_GuildID { get; set; }
        public string m_GuildName { get; set; }
        public long m_RoleID { get; set; }
        public string m_RoleName { get; set; }
        public int m_CurrentScore { get; set; }
        public int m_HitScore { get; set; }
        public int m_Sex { get; set; }
        public int m_Type { get; set; }
    }
}
