/*
 * Serializable holder pairing a role name and a guild name with an integer rank and score, as
 * plain auto-properties without logic.
 */
using System;

namespace Lite.Guild
{
    [Serializable]
    public class RoleRankInfo
    {
        public string roleName
        {
            get;
            set;
        }
        public string guildName
        {
            get;
            set;
        }
        public int rank
        {
            get;
            set;
        }
        public int score
        {
            get;
            set;
        }
    }
}
