/*
 * Serializable holder of a VIP level, a name and a text as plain auto-properties with no
 * validation.
 */
using System;

// 联盟聊天记录信息
namespace Lite.Guild
{
    [Serializable]
    public class GuildRecordInfo
    {
        public int m_VipLevel
        {
            get;
            set;
        }

        public string m_Name
        {
            get;
            set;
        }

        public string m_Text
        {
            get;
            set;
        }
    }
}
