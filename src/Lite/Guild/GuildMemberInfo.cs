/*
 * Serializable guild member entry that pushes its own contribution changes to the guild manager
 * and orders itself for member lists. Setting m_contribution on the local hero's entry triggers
 * GuildManager.RefreshSelfcontribution.
 */
using System;

namespace Lite.Guild
{
    [Serializable]
    public class GuildMemberInfo : IComparable<GuildMemberInfo>
    {
        private int contribution;

        public long m_memberID { get; set; }
        public string m_roleName { get; set; }
        public int m_roleLevel { get; set; }
        public long m_roleID { get; set; }
        public byte m_duty { get; set; }

        /// <summary>
        /// The setter stores the value first, then calls RefreshSelfcontribution only when m_roleID
        /// matches Hero.MyHero.RoleId. That way the manager already sees the new number when it
        /// refreshes.
        /// </summary>
        public int m_contribution
        {
            get
            {
                return contribution;
            }
            set
            {
                contribution = value;
                if (m_roleID == Hero.MyHero.RoleId)
                {
                    GuildManager.Instance.RefreshSelfcontribution();
                }
            }
        }

        public bool m_isOnline { get; set; }
        public string m_offlineTime { get; set; }
        public bool m_IsZhuFu { get; set; }
        public int m_dayContribution { get; set; }
        public int m_allContribution { get; set; }
        public int m_dayActivePoint { get; set; }
        public int m_allActivePoint { get; set; }
        public int RoleType { get; set; }
        public int MineID { get; set; }
        public int BattlePower { get; set; }
        public int Sex { get; set; }

        public bool IsMyself
        {
            get { return m_roleID == Hero.MyHero.RoleId; }
        }

        // Own entry first, then online members, higher duty, higher level.
        public int CompareTo(GuildMemberInfo other)
        {
            // Each tier maps a positive CompareTo to -1. With online members of duty 2 and duty 0,
            // the duty-2 entry returns -1 and sorts first. Entries equal on every key return 0.
            int result = IsMyself.CompareTo(other.IsMyself);
            if (result != 0)
                return result > 0 ? -1 : 1;

            result = m_isOnline.CompareTo(other.m_isOnline);
            if (result != 0)
                return result > 0 ? -1 : 1;

            result = m_duty.CompareTo(other.m_duty);
            if (result != 0)
                return result > 0 ? -1 : 1;

            // Negating the comparison gives descending order: level 40 against level 30 gives -1.
            return -m_roleLevel.CompareTo(other.m_roleLevel);
        }
    }
}
