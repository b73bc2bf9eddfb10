/*
 * Serializable record of one guild's state: identity, membership counts and limit, experience,
 * gold, leader and creator names, creation time as text, announcement, shop level, and daily
 * activity and sign-in counters. Every member is an auto-property with no logic or validation, so
 * values are exactly what the filling code sets. Flags such as auto-join and the daily gift are
 * stored as ints.
 */
using UnityEngine;
using System;

namespace Lite.Manager
{
	/// <summary>
	/// The attribute lets .NET serialization include instances, with the properties'
	/// compiler-generated backing fields serialized as fields.
	/// </summary>
	[Serializable()]
	public class GuildInfo
	{
        public int m_guildID
        {
            get;
            set;
        }
		public string m_guildName {
			get;
			set;
		}
        public int m_addPeople
        {
            get;
            set;
        }
        public int m_peopleMax
        {
            get;
            set;
        }
        public int m_guildExp
        {
            get;
            set;
        }
        public string m_guildChairman
        {
            get;
            set;
        }
        public int m_guildGold
        {
            get;
            set;
        }
        public int m_viceChairmanPeople
        {
            get;
            set;
        }
        public int m_autoJoinCombat
        {
            get;
            set;
        }
        public string m_createRole
        {
            get;
            set;
        }
        public string m_createTime
        {
            get;
            set;
        }
        public string m_announcement
        {
            get;
            set;
        }
        public int m_shopLevel
        {
            get;
            set;
        }
        public int m_activePoint
        {
            get;
            set;
        }
        public int m_signCount
        {
            get;
            set;
        }
        public int m_yesterdayActivePoint
        {
            get;
            set;
        }
        public int m_isDayActivePointGift
        {
            get;
            set;
        }
        public int m_dayActivePointGiftID
        {
            get;
            set;
        }

	}
}
