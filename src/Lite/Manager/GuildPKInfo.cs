/*
 * Two serializable data records for guild PK. GuildPKInfo holds a guild's ID, name, rank and
 * score. GuildPKHistory holds one fight between two guild members, with their guilds, the guild
 * score, and win and combat flags stored as ints.
 */
using UnityEngine;
using System;

namespace Lite.Manager
{
	[Serializable()]
	public class GuildPKInfo
	{
        public int m_GuildID
        {
            get;
            set;
        }
        public string m_GuildName
        {
            get;
            set;
        }
        public int m_nGuildRank
        {
            get;
            set;
        }
        public int m_nGuildScore
        {
            get;
            set;
        }
	}

    [Serializable()]
    public class GuildPKHistory
    {
        public string m_GuildName
        {
            get;
            set;
        }
        public string m_RoleName
        {
            get;
            set;
        }
        public string m_ToGuildName
        {
            get;
            set;
        }
        public string m_ToRoleName
        {
            get;
            set;
        }
        /// <summary>
        /// Win and combat flags are plain ints; nothing here limits them to 0 or 1.
        /// </summary>
        public int m_IsWin
        {
            get;
            set;
        }

        public int m_GuildScore
        {
            get;
            set;
        }

        public int m_IsCombat
        {
            get;
            set;
        }

    }


}
