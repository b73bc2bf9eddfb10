/*
 * Holds the local player's social lists. Friends, strangers and blacklisted roles are kept in
 * dictionaries keyed by role ID, and Friends is a sorted display list. RelationshipManager is a
 * singleton created on first access; its constructor subscribes to Game.Instance.onGameEvent, so
 * Game.Instance must exist before then. Request methods check Game.Instance.NetWorkOk and send
 * operations through NetLogic, while AddFriend, AddBadGuy and the Delete methods change the
 * dictionaries. UI_FRIENDs and UI_BADGUYS events rebuild Friends and then call the refresh
 * delegates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One role entry in the friend, stranger or blacklist collections; CompareTo orders entries by
/// level.
/// </summary>
public class Friend : System.IComparable
{
    public long m_nRoleID;
    public string m_Name;
    public int m_nRoleType;
    public int m_nLevel;
    public int m_nSex;
    public int m_nFightPower;
    public int m_nArena;
    public int m_nPeerageLevel;
    public int m_nVipLevel;
    /// <summary>
    /// Role type 1 maps to the first profession name, so this lookup expects m_nRoleType to be 1 or
    /// more.
    /// </summary>
    public string m_szRoleType { get { return ProfessionDefine.proessions[m_nRoleType - 1]; } }
    /// <summary>
    /// Display name of the peerage for m_nPeerageLevel, or null when that level is not in
    /// PeeragesConfig.
    /// </summary>
    public string m_nPeerage
    {
        get
        {
            if (PeeragesConfig.dic.ContainsKey(m_nPeerageLevel))
            {
                return PeeragesConfig.dic[m_nPeerageLevel].Name;
            }
            else
            {
                return null;
            }
        }
    }
    ///*
    // * 1 战士
    // *2 弓箭手
    // * 3 法师
    // */
    public bool m_bOnline;

    /// <summary>
    /// Joins a class icon with a sex suffix. For example, role type 2 with sex 1 gives
    /// "ranger_girl", and an unknown type such as 0 with sex 0 falls back to "warrior_boy".
    /// </summary>
    public string m_IconName
    {
        get
        {
            string iconName = string.Empty;
            switch (m_nRoleType)
            {
                case 1:
                    iconName = "warrior";
                    break;
                case 2:
                    iconName = "ranger";
                    break;
                case 3:
                    iconName = "mage";
                    break;
                default:
                    iconName = "warrior";
                    break;
            }

            if (m_nSex == 0)
            {
                iconName += "_boy";
            }
            else
            {
                iconName += "_girl";
            }
            return iconName;
        }
    }
    /// <summary>
    /// Level starts at 1, every other number at 0, and the role starts offline.
    /// </summary>
    public Friend()
    {
        m_nRoleID = 0;
        m_Name = string.Empty;
        m_nRoleType = 0;
        m_nLevel = 1;
        m_nSex = 0;

        m_bOnline = false;

        m_nFightPower = 0;
        m_nArena = 0;
        m_nPeerageLevel = 0;
        m_nVipLevel = 0;
    }

    /// <summary>
    /// Compares by level in ascending order, so List.Sort puts the lowest level first; comparing
    /// with anything that is not a Friend throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is Friend)
        {
            Friend f = obj as Friend;
            return m_nLevel.CompareTo(f.m_nLevel); 
        }
        else
        {
            throw new System.NotImplementedException("obj is not a Student!");  
        }
    }
}

public class RelationshipManager
{
    /// <summary>
    /// One cap shared by the friend check and the blacklist check.
    /// </summary>
    public const int m_nMaxFriendsNum = 100;

    static RelationshipManager mInstance;

    public delegate void VoidDeleage();
    // About Event
    public VoidDeleage onRefreshFriends;
    public VoidDeleage onRefreshStrangers;
    public VoidDeleage onRefreshBadGuys;
    public VoidDeleage onFindCharacter;
    public VoidDeleage onRefreshGuildMember;
    public Friend FindPlayer;
    public static RelationshipManager MyRelationshipManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new RelationshipManager();
        }
    }
    /// <summary>
    /// Keyed by role ID; the Dictionary.Add call in AddFriend throws on a duplicate ID.
    /// </summary>
    public Dictionary<long, Friend> m_Friends = new Dictionary<long, Friend>();
    /// <summary>
    /// Display copy of m_Friends, rebuilt only by UpdateFriends, so between rebuilds it can lag
    /// behind the dictionary.
    /// </summary>
    public List<Friend> Friends = new List<Friend>();
    public Dictionary<long, Friend> m_Strangers = new Dictionary<long, Friend>();
    public Dictionary<long, Friend> m_BadGuys = new Dictionary<long, Friend>();
    public List<Friend> m_GuildOnLineMember = new List<Friend>();
    public RelationshipManager()
    {
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    /// <summary>
    /// Linear scan by name that returns true on the first exact, case-sensitive match.
    /// </summary>
    public bool IsFriend(string szName)
    {
        foreach (KeyValuePair<long, Friend> p in m_Friends)
        {
            if (p.Value.m_Name == szName)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsBadGuy(string szName)
    {
        foreach (KeyValuePair<long, Friend> p in m_BadGuys)
        {
            if (p.Value.m_Name == szName)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsBadGuyByID(long nRoleId)
    {
        return m_BadGuys.ContainsKey(nRoleId);
    }
    /// <summary>
    /// Counts the dictionary, whereas OnLineFriend reads the display list.
    /// </summary>
    public int FriendNum
    {
        get
        {
            return m_Friends.Count;
        }
    }
    /// <summary>
    /// Builds a new list on every read from the display list, so it reflects the last rebuild.
    /// </summary>
    public List<Friend> OnLineFriend
    {
        get
        {
            List<Friend> p = new List<Friend>();
            foreach (Friend f in Friends)
            {
                if (f.m_bOnline)
                {
                    p.Add(f);
                }
            }

            return p;
        }
    }

    /// <summary>
    /// Counts straight from the dictionary, so it can differ from OnLineFriend.Count until Friends
    /// is rebuilt.
    /// </summary>
    public int OnLineFriendNum()
    {
        int nCount = 0;
        if (m_Friends != null)
        {
            foreach (KeyValuePair<long, Friend> p in m_Friends)
            {
                if (p.Value.m_bOnline == true)
                {
                    nCount++;
                }
            }
        }
        return nCount;
    }

    /// <summary>
    /// Sends the request only when the network is up and the target list is below the cap; at the
    /// cap a font effect is shown instead. The friend check counts the Friends display list, while
    /// the blacklist check counts m_BadGuys. Local collections are not changed here.
    /// </summary>
    public void RequestAddFriend(string RoleName, RelationType nType)
    {
        if (Game.Instance.NetWorkOk())
        {
            if (nType == RelationType.Relation_Friend)
            {
                if (Friends.Count >= m_nMaxFriendsNum)
                {
                    UIFontEffectManager.AddFontEffect("LimitFriends");
                    return;
                }
                else
                {
                    // Friend requests send code 162 and blacklist requests send 163;
                    // RequestDeleteFriend sends the same codes with 0 in place of 1.
                    NetLogic.Instance.FriendOperate(RoleName, 162, 1);
                }
            }
            else if (nType == RelationType.Relation_BadGuy)
            {
                if (m_BadGuys.Count >= m_nMaxFriendsNum)
                {
                    UIFontEffectManager.AddFontEffect("LimitBlacks");
                    return;
                }
                else
                {
                    NetLogic.Instance.FriendOperate(RoleName, 163, 1);
                }
            }
        }
    }

    /// <summary>
    /// Sends nothing for a null or empty name, a name of 20 or more characters, or the player's own
    /// name.
    /// </summary>
    public void RequestFindPlayer(string RoleName)
    {
        if (Game.Instance.NetWorkOk())
        {
            if (RoleName == null || RoleName == string.Empty)
            {
                return;
            }

            if (RoleName.Length >= 20)
            {
                return;
            }

            // string.Compare here is case-sensitive, so the own name written with different casing
            // still gets through.
            if (string.Compare(Hero.MyHero.myRoleData.RoleName, RoleName) == 0)
            {
                return;
            }
            NetLogic.Instance.AskOtherPeopleInfo(RoleName);
        }
    }

    /// <summary>
    /// Sends the removal and then drops the entry locally by name at once. DeleteFriend and
    /// DeleteBadGuy already queue both UI events, so one of the events ends up queued twice.
    /// </summary>
    public void RequestDeleteFriend(string RoleName, RelationType nType)
    {
        if (Game.Instance.NetWorkOk())
        {
            if (nType == RelationType.Relation_Friend)
            {
                NetLogic.Instance.FriendOperate(RoleName, 162, 0);
                DeleteFriend(RoleName);
			    Game.Instance.AddNewEvent(GameETypes.UI_FRIENDs, null);
            }
            else if (nType == RelationType.Relation_BadGuy)
            {
                NetLogic.Instance.FriendOperate(RoleName, 163, 0);
                DeleteBadGuy(RoleName);
			    Game.Instance.AddNewEvent(GameETypes.UI_BADGUYS, null);
            }
        }
    }

    /// <summary>
    /// Fails only at the cap. On success the same role ID is removed from the blacklist, so these
    /// two methods never leave a role in both lists.
    /// </summary>
    public bool AddFriend(Friend role)
    {
        if (m_Friends.Count >= m_nMaxFriendsNum)
        {
            return false;
        }
        m_Friends.Add(role.m_nRoleID, role);
        DeleteBadGuy(role.m_nRoleID);
        return true;
    }

    /// <summary>
    /// Mirror of AddFriend: on success the role is removed from the friends dictionary.
    /// </summary>
    public bool AddBadGuy(Friend role)
    {
        if (m_BadGuys.Count >= m_nMaxFriendsNum)
        {
            return false;
        }
        m_BadGuys.Add(role.m_nRoleID, role);
        DeleteFriend(role.m_nRoleID);
        return true;
    }


    /// <summary>
    /// Removing an ID that is not present does nothing.
    /// </summary>
    public void DeleteFriend(long RoleID)
    {
        m_Friends.Remove(RoleID);
    }

    public void DeleteBadGuy(long RoleID)
    {
        m_BadGuys.Remove(RoleID);
    }

    /// <summary>
    /// Removes only the first entry with that name. The break is required because removing an entry
    /// inside the foreach over the keys would make the next enumeration step throw. Both UI events
    /// are queued even when no entry matched.
    /// </summary>
    public void DeleteFriend(string RoleName)
    {
        foreach (long nKey in m_Friends.Keys)
        {
            if (m_Friends[nKey].m_Name == RoleName)
            {
                m_Friends.Remove(nKey);
                break;
            }
        }
		Game.Instance.AddNewEvent(GameETypes.UI_FRIENDs, null);
		Game.Instance.AddNewEvent(GameETypes.UI_BADGUYS, null);
    }

    public void DeleteBadGuy(string RoleName)
    {
        foreach (long nKey in m_BadGuys.Keys)
        {
            if (m_BadGuys[nKey].m_Name == RoleName)
            {
                m_BadGuys.Remove(nKey);
                break;
            }
        }
		Game.Instance.AddNewEvent(GameETypes.UI_BADGUYS, null);
		Game.Instance.AddNewEvent(GameETypes.UI_FRIENDs, null);
    }

    /// <summary>
    /// Rebuilds the display list with online friends first and offline friends after, each group
    /// highest level first. For example, online levels 10 and 30 with offline level 50 give 30, 10,
    /// 50. List.Sort is not stable, so friends of equal level can come in any order.
    /// </summary>
    void UpdateFriends()
    {
        Friends.Clear();
        List<Friend> offLineList = new List<Friend>();
        foreach (long nKey in m_Friends.Keys)
        {
            if (m_Friends[nKey].m_bOnline)
            {
                Friends.Add(m_Friends[nKey]);
            }
            else
            {
                offLineList.Add(m_Friends[nKey]);
            }
        }

        // Sort runs ascending by level through CompareTo, and Reverse turns the result into
        // descending order.
        Friends.Sort();
        Friends.Reverse();

        offLineList.Sort();
        offLineList.Reverse();
        Friends.AddRange(offLineList);
    }

    /// <summary>
    /// Sortes the friends.用于比较两个等级的大小
    /// </summary>
    /// <returns>The friend.</returns>
    /// <param name="a">A.</param>
    /// <param name="b">B.</param>
    public static int SortFriend(Friend a, Friend b)
    {
        if (a.m_nLevel >= b.m_nLevel)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Friend and blacklist events rebuild Friends before notifying, while stranger events only
    /// notify. Each handled case calls whichever of the three refresh delegates are set; other
    /// event types are ignored.
    /// </summary>
    void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.UI_FRIENDs:
                UpdateFriends();
                if (onRefreshFriends != null)
                {
                    onRefreshFriends();
                }
                if (onRefreshBadGuys != null)
                {
                    onRefreshBadGuys();
                }
                if (onRefreshStrangers != null)
                {
                    onRefreshStrangers();
                }
                break;
            case GameETypes.UI_BADGUYS:
                UpdateFriends();
                if (onRefreshFriends != null)
                {
                    onRefreshFriends();
                }
                if (onRefreshBadGuys != null)
                {
                    onRefreshBadGuys();
                }
                if (onRefreshStrangers != null)
                {
                    onRefreshStrangers();
                }
                break;
            case GameETypes.UI_STRANGER:
                if (onRefreshFriends != null)
                {
                    onRefreshFriends();
                }
                if (onRefreshBadGuys != null)
                {
                    onRefreshBadGuys();
                }
                if (onRefreshStrangers != null)
                {
                    onRefreshStrangers();
                }
                break;
        }
    }
}
