/*
 * Serializable record of one role's rank, score and online flag.
 */
using System;

namespace Lite.Guild
{
    [Serializable]
    public class GuildPKMemberInfo
    {
        public long m_RoleID { get; set; }
        public string m_RoleName { get; set; }
        public int m_RoleRank { get; set; }
        public int m_RoleScore { get; set; }
        public bool m_IsOnline { get; set; }
    }
}
