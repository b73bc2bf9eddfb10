/*
 * Shows one of three relationship lists (friends, strangers or blacklist) as rows in a dynamic
 * list panel. ShowFriend(c) records the channel and sets the title key. When Game reports the
 * network is usable, it only calls the matching Game request and leaves the drawing to the Refresh
 * methods, which run through the manager's refresh events subscribed in Start. Otherwise it calls
 * the Refresh method directly with the manager's current data. Each Refresh method returns unless
 * its channel is the current one, rebuilds the rows and raises the reposition flag. Update then
 * reflows the grid and clears every checkbox.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendList : MonoBehaviour {
    public UIDynamicListDragPannel dyPannel;
    public UILocalize loc_Title;
    /// <summary>
    /// Set only by ShowFriend(c); every Refresh method and the Title property read it.
    /// </summary>
    private ChatChannel m_curChannel;
    /// <summary>
    /// Set by each Refresh method and consumed once by the next Update.
    /// </summary>
    bool reposition = false;
    /// <summary>
    /// Localization key for the current channel; any other channel gives an empty key.
    /// </summary>
    string Title
    {
        get
        {
            switch (m_curChannel)
            {
                case ChatChannel.FRIENDS: return "MyFriends";
                case ChatChannel.BLACKLIST: return "BlackPlayer";
                case ChatChannel.STRANGER: return "Stranger";
                default:return string.Empty;
            }
        }
    }
    #region 显示群体
    public void ShowFriend(ChatChannel c)
    {
        m_curChannel = c;
        // The key is set before the list is filled; RefreshFriends later replaces it with a key
        // that shows an online/total count.
        loc_Title.Key = Title;
        switch (c)
        {
            case ChatChannel.FRIENDS:
                ShowFriend();
                break;
            case ChatChannel.STRANGER:
                ShowStranger();
                break;
            case ChatChannel.BLACKLIST:
                ShowBadGuys();
                break;
        }
    }
    void RefreshBadGuys()
    {
        // The manager raises all three refresh events, so this guard keeps a blacklist refresh
        // from overwriting a friends or stranger view.
        if (m_curChannel != ChatChannel.BLACKLIST)
            return;
        int num = RelationshipManager.MyRelationshipManager.m_BadGuys.Count;
        // Create(num) sizes the panel so that Childs can be indexed in step with the enumeration
        // below: entry n of the collection fills child n.
        dyPannel.Create(num);
        List<GameObject> go_list = dyPannel.Childs;
        int indexUI = 0;
        foreach (var bg in RelationshipManager.MyRelationshipManager.m_BadGuys)
        {
            UIPlayerInfor c = go_list[indexUI].GetComponent<UIPlayerInfor>();
            Friend frd = bg.Value;
            // Giving every row the same radioButtonRoot makes the rows' checkboxes one NGUI radio
            // group, so only one row can be selected at a time.
            go_list[indexUI].GetComponent<UICheckbox>().radioButtonRoot = this.transform;
            c.SetPlayer(frd.m_nRoleID, frd.m_IconName, frd.m_Name, frd.m_nLevel, this.m_curChannel, frd.m_nRoleType, frd.m_bOnline);
            go_list[indexUI].GetComponent<UICheckbox>().isChecked = false;
            indexUI++;
        }
        reposition = true;
    }
    void ShowBadGuys()
    {
        // On this path nothing is drawn yet; the rows appear only when RefreshBadGuys later runs
        // through onRefreshBadGuys.
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetBadGuys();
            return;
        }
        RefreshBadGuys();
    }

    void RefreshStrangers()
    {
        // Same guard as RefreshBadGuys, for the stranger list.
        if (m_curChannel != ChatChannel.STRANGER)
            return;
        int num = RelationshipManager.MyRelationshipManager.m_Strangers.Count;
        dyPannel.Create(num);
        List<GameObject> go_list = dyPannel.Childs;
        int indexUI = 0;
        foreach (var bg in RelationshipManager.MyRelationshipManager.m_Strangers)
        {
            UIPlayerInfor c = go_list[indexUI].GetComponent<UIPlayerInfor>();
            Friend frd = bg.Value;
            c.SetPlayer(frd.m_nRoleID, frd.m_IconName, frd.m_Name, frd.m_nLevel, this.m_curChannel, frd.m_nRoleType, frd.m_bOnline);
            go_list[indexUI].GetComponent<UICheckbox>().radioButtonRoot = this.transform;
            go_list[indexUI].GetComponent<UICheckbox>().isChecked = false;
            indexUI++;
        }
        reposition = true;
    }
    void ShowStranger()
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetStrangers();
            return;
        }
        RefreshStrangers();
    }

    void RefreshFriends()
    {
        if (m_curChannel != ChatChannel.FRIENDS)
            return;
        // The single replacement value is built as online count, a slash, then total friends, for
        // example "3/10" with 3 of 10 online. It fills the "MyFriendsNum" key set next.
        loc_Title.RepacleText = new string[] { RelationshipManager.MyRelationshipManager.OnLineFriendNum() + "/" + RelationshipManager.MyRelationshipManager.FriendNum};
        loc_Title.Key = "MyFriendsNum";
        int num = RelationshipManager.MyRelationshipManager.Friends.Count;
        dyPannel.Create(num);
        List<GameObject> go_list = dyPannel.Childs;
        int indexUI = 0;
        // Unlike the other two lists, Friends is enumerated as Friend values directly rather than
        // as key/value entries.
        foreach (Friend frd in RelationshipManager.MyRelationshipManager.Friends)
        {
            go_list[indexUI].GetComponent<UICheckbox>().radioButtonRoot = this.transform;
            go_list[indexUI].GetComponent<UICheckbox>().isChecked = false;
            UIPlayerInfor c = go_list[indexUI].GetComponent<UIPlayerInfor>();
            c.SetPlayer(frd.m_nRoleID, frd.m_IconName, frd.m_Name, frd.m_nLevel,this.m_curChannel, frd.m_nRoleType, frd.m_bOnline);
            indexUI++;
        }
        reposition = true;
    }
    void ShowFriend()
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetFriends();
            return;
        }
        RefreshFriends();
    }
    #endregion

    /// <summary>
    /// These handlers are removed again in OnDestroy, so the manager keeps no reference to this
    /// object after it is destroyed.
    /// </summary>
    void Start()
    {
        RelationshipManager.MyRelationshipManager.onRefreshBadGuys += RefreshBadGuys;
        RelationshipManager.MyRelationshipManager.onRefreshFriends += RefreshFriends;
        RelationshipManager.MyRelationshipManager.onRefreshStrangers += RefreshStrangers;
    }

    void OnDestroy()
    {
        RelationshipManager.MyRelationshipManager.onRefreshBadGuys -= RefreshBadGuys;
        RelationshipManager.MyRelationshipManager.onRefreshFriends -= RefreshFriends;
        RelationshipManager.MyRelationshipManager.onRefreshStrangers -= RefreshStrangers;
    }

    void Update()
    {
        // The grid reflow is deferred to the frame after the rows were created, and every checkbox
        // is cleared again at that point.
        if (reposition)
        {

            dyPannel.root.GetComponent<UIGrid>().repositionNow = true;
            List<GameObject> go_list = dyPannel.Childs;
            foreach (GameObject go in go_list)
            {
                go.GetComponent<UICheckbox>().isChecked = false;
            }
            reposition = false;
        }
    }

}
