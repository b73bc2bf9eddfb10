/*
 * Serializable record of one role's rank and long damage total.
 */
using System;

namespace Lite.Guild
{
    [Serializable]
    public class GuildMonsterMemberInfo
    {
        public long m_RoleID { get; set; }
        public string m_RoleName { get; set; }
        public int m_RoleRank { get; set; }
        public long m_RoleDamageNum { get; set; }
    }
}
