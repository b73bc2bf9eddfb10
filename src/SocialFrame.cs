/*
 * Drives a social panel with three tabs (chat, player list and guild chat) and a collapsible
 * friend and blacklist section. Incoming messages arrive through GlobalTools and
 * UIAnnouncementTools events and become UIComplexLabel rows in chatPannel or chatPannel_Guild,
 * shown or hidden by the channel checkboxes through IsRecive. OnSend picks SendPublic, SendPrivate
 * or SendGuild from the channel popup index, and each builds a tagged sender string for NetLogic
 * while sharing one send-time throttle and a five-entry history. Handlers set flags such as
 * RePostionNow, repsotionBag, ResetChannelBtn, bLateUpdateGuid and isRefreshFriendList, and
 * Update, LateUpdate or FixedUpdate consume and clear them later. Subscriptions made in Start and
 * OnLoad are removed in OnDestroy.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class SocialFrame : IFrame
{
    /// <summary>
    /// Set in Awake, so other code can reach the most recently awakened panel without a reference.
    /// </summary>
    public static SocialFrame Instance;

    /// <summary>
    /// Filter checkboxes read by IsRecive: element 0 governs channel 1, element 1 channel 2,
    /// element 2 channel 3 and element 3 channel 6. The array needs at least four entries.
    /// </summary>
    public UICheckbox[] check_Channels;

    public GameObject go_ChatRoot;

    /// <summary>
    /// Its index selects the outgoing route: 1 sends on channel 2, 2 sends privately, 3 sends to
    /// the guild, and any other index sends on channel 1.
    /// </summary>
    public UIPopupList channelSelectionPop;

    public GameObject gos_PlayerList;

    #region guild
    public GameObject go_GuildRoot;
    #endregion

    public UIEventListener btn_bag;
    public UIEventListener btn_face;
    public UIEventListener btn_Send;
    public UIEventListener btn_Delete;
    public UIEventListener btn_Emotion;
    public GameObject go_Bag;
    public GameObject go_Emotion;
    public UIPannelEmotion panel_Emotion;

    /// <summary>
    /// Context Input. Private Name Input.
    /// </summary>
    public UIInput c_lb_Chat;
    /// <summary>
    /// Holds the private-message recipient. It is only active while the channel popup index is 2.
    /// </summary>
    public UIInput in_PersonalName;

    /// <summary>
    /// 频道切换按钮
    /// </summary>
    private int ResetChannelBtn = -1;

    /// <summary>
    /// 聊天记录滚动列表
    /// </summary>
    public UIDynamicListDragPannel chatPannel;
    /// <summary>
    /// 聊天用背包
    /// </summary>
    public UIDynamicListDragPannel bagPannel;

    /// <summary>
    /// Set whenever chat rows are added or filtered. Update then repositions both chat tables once
    /// and clears it, so a burst of messages costs one layout pass.
    /// </summary>
    public bool RePostionNow = false;

    #region Hostory

    /// <summary>
    /// 聊天记录
    /// </summary>
    private static Dictionary<int, string> ChatHostory = new Dictionary<int, string>();

    /// <summary>
    /// Cursor into ChatHostory. OnActive and SaveChatHostory reset it to the history count.
    /// </summary>
    private int curHostoryIndex = 5;

    #endregion

    #region 公会聊天
    /// <summary>
    /// Keyed 1..5 like ChatHostory but filled from the guild input. Being static, it survives the
    /// panel being destroyed and recreated.
    /// </summary>
    private static Dictionary<int, string> GuildChatHostory = new Dictionary<int, string>();

    private int curGuildHostoryIndex = 5;

    #endregion

    public GameObject PannelTop;

    public string WholePersonName;

    /// <summary>
    /// Static so the last private recipient is restored into in_PersonalName when the private
    /// channel is reselected, even on a new panel instance.
    /// </summary>
    public static string m_SavedName;

    /// <summary>
    /// Shared by every send path (public, private, guild and item link), so a send on one path also
    /// throttles the others.
    /// </summary>
    private float m_LastChatTime;

    /// <summary>
    /// Touch position captured when a chat hyperlink is clicked. OnShowItem uses it to place the
    /// item tooltip once the server answers.
    /// </summary>
    private Vector3 m_ClickPos;

    public UIEventListener btn_Chat;

    public UIEventListener btn_PlayerList;

    public UIEventListener btn_Union;

    /// <summary>
    /// 玩家面板
    /// </summary>
    public UILocalize loc_Title;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Flips between the friend and blacklist views and asks Game for the matching list. Any other
    /// current channel value is left unchanged.
    /// </summary>
    private void ChangeLeftPage()
    {
        switch (m_ChatChannel)
        {
            case ChatChannel.FRIENDS:
                m_ChatChannel = ChatChannel.BLACKLIST; ;
                Game.Instance.GetBadGuys();
                break;
            case ChatChannel.BLACKLIST:
                m_ChatChannel = ChatChannel.FRIENDS;
                Game.Instance.GetFriends();
                break;
        }
    }

    /// <summary>
    /// OnActive resets it to FRIENDS each time the panel opens.
    /// </summary>
    private ChatChannel m_ChatChannel;

    /// <summary>
    /// Set in OnActive so the friend and blacklist rebuild runs on the next FixedUpdate rather than
    /// during activation.
    /// </summary>
    private bool isRefreshFriendList = false;
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (isRefreshFriendList)
        {
            isRefreshFriendList = false;
            ShowSocial();
        }
    }

    void OnReturnToLogin()
    {
        chatPannel.RemoveAll();
        chatPannel_Guild.RemoveAll();
    }

    /// <summary>
    /// Removes the subscriptions made in Start and OnLoad. Without this, the static and singleton
    /// events would keep calling into a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        GlobalTools.Instance.OnReturnLogin -= OnReturnToLogin;
        GlobalTools.Instance.OnChat -= OnChat;
        GlobalTools.Instance.OnShowLink -= OnShowItem;
        Hero.onRefreshItems -= OnShowBagItem;
        UIAnnouncementTools.Instance.OnChat -= OnChat;

        GlobalTools.Instance.OnGuildChat -= OnGuildChat;
        UIAnnouncementTools.Instance.OnGuildChat -= OnGuildChat;

        //-------关系列表事件
        RelationshipManager.MyRelationshipManager.onRefreshBadGuys -= ShowSocial;
        RelationshipManager.MyRelationshipManager.onRefreshFriends -= ShowSocial;
        channelSelectionPop.onSelectionChange -= OnSelectionChange;
        GameSceneManager.onEnterScene -= OnEnterScene;
    }

    protected override void Start()
    {
        // The label doubles as the expanded state: "-" means expanded and "+" collapsed.
        // ShowSocial reads it to scale the friend grid to one or zero.
        btn_Frend.onClick += (GameObject go) => { lb_Friend.text = lb_Friend.text=="-"?"+":"-"; Game.Instance.GetFriends(); ShowSocial(); };
        btn_BadGuy.onClick += (GameObject go) => { lb_BagGuy.text = lb_BagGuy.text == "-" ? "+" : "-"; Game.Instance.GetBadGuys(); ShowSocial(); };
        btn_AddFriend.onClick += (GameObject go) => { addFriendBox.Show(); };
        
        // Preselects popup item 3 (guild) when chat was opened in guild mode.
        if (GuildManager.Instance.IsGuildChat)
        {
            channelSelectionPop.index = 3;
        }

        GlobalTools.Instance.OnReturnLogin += OnReturnToLogin;
        btn_bag.onClick += OnShowBag;
        btn_face.onClick += OnShowFace;
        btn_Send.onClick += OnSend;
        btn_Delete.onClick += OnDelete;
        btn_Emotion.onClick += OnShowEmotion;
        // Clicking the open emotion or bag panel itself closes it, but only when that object
        // carries a UIEventListener.
        UIEventListener uiEventListener = panel_Emotion.GetComponent<UIEventListener>();
        if (uiEventListener != null)
        {
            uiEventListener.onClick += OnClosePannel;
        }
        uiEventListener = go_Bag.GetComponent<UIEventListener>();
        if (uiEventListener != null)
        {
            uiEventListener.onClick += OnClosePannel;
        }
        GlobalTools.Instance.OnChat += OnChat;
        GlobalTools.Instance.OnGuildChat += OnGuildChat;
        UIAnnouncementTools.Instance.OnChat += OnChat;
        UIAnnouncementTools.Instance.OnGuildChat += OnGuildChat;
        GlobalTools.Instance.OnShowLink += OnShowItem;

        btn_Chat.onClick += (GameObject go) => { ShowChat(); };
        btn_PlayerList.onClick += (GameObject go) => { ShowPlayerList(); };
        btn_Union.onClick += (GameObject go) => { ShowGuildChat(); };

        // Replays messages recorded before this panel existed, announcements first and then
        // general chat, so the chat table starts with the backlog.
        foreach (GlobalTools.chatInfor c in UIAnnouncementTools.Instance.chatRecordList)
        {
            OnChat(c);
        }

        foreach (GlobalTools.chatInfor c in GlobalTools.Instance.chatRecordList)
        {
            OnChat(c);
        }


        // Each stored guild record is split on '#'. Parts 0 and 1 are rejoined as the exInfor
        // prefix and part 2 becomes the text, so a record needs at least three parts. For example
        // "a#b#hello" gives exInfor "a#b#" and content "hello" on channel 6.
        if (GuildManager.Instance.diclist != null)
        {
            foreach (string s in GuildManager.Instance.diclist)
            {
                string[] contents = s.Split('#');

                GlobalTools.chatInfor inf = new GlobalTools.chatInfor();
                inf.channel = 6;
                inf.content = contents[2];

                string ext = string.Empty;
                ext = contents[0] + "#" + contents[1] + "#";
                string exInfor2 = string.Empty;

                inf.exInfor = ext;
                inf.exInfor2 = exInfor2;

                OnGuildChat(inf);
            }
        }

        Hero.onRefreshItems += OnShowBagItem;

        btn_Send_Guild.onClick += OnClickSendGuild;
        btn_Delete_Guild.onClick += OnClickBtnDeleteGuild;
        btn_hostoy_Guild.onClick += OnShowFaceGuild;
        base.Start();
    }

    /// <summary>
    /// Shows the recipient field only for popup index 2 (private) and refills it from m_SavedName
    /// when a name was saved earlier.
    /// </summary>
    private void OnSelectionChange(string item)
    {
        if (channelSelectionPop.index == 2)
        {
            in_PersonalName.gameObject.SetActive(true);

            if (!string.IsNullOrEmpty(m_SavedName))
            {
                // The input value and its visible label are set separately so the field displays
                // the restored name at once.
                in_PersonalName.SetText(m_SavedName, UIInput.TextType.USER);
                in_PersonalName.label.text = m_SavedName;
            }
        }
        else
        {
            in_PersonalName.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reapplies the checkbox filter to every existing row in both chat tables using the channel
    /// stored in each label's temp. The args are not read.
    /// </summary>
    private void OnFilter(int[] args)
    {
        foreach (GameObject go in chatPannel.Childs)
        {
            UIComplexLabel comp = go.GetComponent<UIComplexLabel>();

            if (IsRecive(comp.temp))
            {
                comp.gameObject.SetActive(true);
            }
            else
            {
                comp.gameObject.SetActive(false);
            }
        }

        foreach (GameObject go in chatPannel_Guild.Childs)
        {
            UIComplexLabel comp = go.GetComponent<UIComplexLabel>();

            if (IsRecive(comp.temp))
            {
                comp.gameObject.SetActive(true);
            }
            else
            {
                comp.gameObject.SetActive(false);
            }
        }
        RePostionNow = true;
    }

    /// <summary>
    /// The relationship, popup and scene subscriptions are made here rather than in Start.
    /// OnDestroy removes them.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        RelationshipManager.MyRelationshipManager.onRefreshBadGuys += ShowSocial;
        RelationshipManager.MyRelationshipManager.onRefreshFriends += ShowSocial;
        channelSelectionPop.onSelectionChange += OnSelectionChange;
        GameSceneManager.onEnterScene += OnEnterScene;
    }

    /// <summary>
    /// Clears only the general chat table on a scene change. Guild rows are kept.
    /// </summary>
    void OnEnterScene()
    {
        chatPannel.RemoveAll();
    }

    void OnShowItem(InvGameItem item)
    {
        ToolTipManager.instance.ShowToolTip(m_ClickPos, false, false, item);
    }

    void OnDelete(GameObject go)
    {
        if (c_lb_Chat.Delete())
        {
            c_lb_Chat.UpdateShow();
        }
    }

    void OnClickBtnDeleteGuild(GameObject go)
    {
        if (c_lb_Chat_Guild.Delete())
        {
            c_lb_Chat_Guild.UpdateShow();
        }
    }

    /// <summary>
    /// Handles a click on a chat hyperlink whose tag value is comma separated, with the link type
    /// first. Type 1 carries a player name. Type 2 carries a role ID and an item UID, matching the
    /// "#2&lt;2,RoleID,ItemUID&gt;" tag built in AddItem, for example "2,1001,7" requests item 7 of
    /// role 1001.
    /// </summary>
    void OnHyperLinkChat(GameObject go)
    {

        // Captured before the request goes out, because the tooltip appears later through
        // OnShowItem.
        m_ClickPos = UICamera.currentTouch.pos;

        string content = go.GetComponent<ComplexLabelTag>().tagValue;
        string[] data = content.Split(',');
        int linkType = 0;
        // A non-numeric link type is ignored, while a malformed type 2 payload would throw in
        // long.Parse or int.Parse.
        if (int.TryParse(data[0], out linkType))
        {
            switch (linkType)
            {
                case 1:
                    // Clicking one's own name opens nothing.
                    if (data[1] != Hero.MyHero.Name)
                    {
                        // Five option flags for UISocialTop. An existing friend loses option 0, a
                        // non-friend loses option 1, and a blacklisted player also loses options 1
                        // and 2.
                        bool[] enables = new bool[] { true, true, true, true, true };
                        //friend
                        if (RelationshipManager.MyRelationshipManager.IsFriend(data[1]))
                        {
                            enables[0] = false;
                        }
                        else
                        {
                            enables[1] = false;
                        }

                        if (RelationshipManager.MyRelationshipManager.IsBadGuy(data[1]))
                        {
                            enables[2] = false;
                            enables[1] = false;
                        }

                        UISocialTop.Show(-1, ChatChannel.FRIENDS, data[1], enables);

                    }
                    break;
                case 2:
                    UTools.__LogInfo("ssss");
                    NetLogic.Instance.GetLinkItemInfo(long.Parse(data[1]), int.Parse(data[2]));
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Switches the popup to private (index 2), or to guild (index 3) when guild chat mode is on,
    /// then shows the chat tab.
    /// </summary>
    public void ChangePersonal()
    {
        channelSelectionPop.index = 2;
        if (GuildManager.Instance.IsGuildChat)
        {
            channelSelectionPop.index = 3;
        }
        ShowChat();
    }

    /// <summary>
    /// Opening resets the history cursors to the newest entries, restores guild selection if
    /// requested, shows chat and schedules a friend list rebuild. Closing clears the guild-chat
    /// flag so the next open starts in normal mode.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            m_ChatChannel = ChatChannel.FRIENDS;

            curHostoryIndex = ChatHostory.Count;
            curGuildHostoryIndex = GuildChatHostory.Count;

            if (GuildManager.Instance.IsGuildChat)
            {
                channelSelectionPop.selection = channelSelectionPop.items[3];
            }

            ShowChat();

            isRefreshFriendList = true;
        }
        else
        {
            GuildManager.Instance.IsGuildChat = false;
        }
    }

    /// <summary>
    /// Rebuilds the friend and blacklist grids by reusing child objects. The pool only grows, and
    /// extras are hidden. For example, with 3 friends and 5 existing children, children 0 to 2 are
    /// filled and 3 to 4 are deactivated.
    /// </summary>
    void ShowSocial()
    {
        int count = RelationshipManager.MyRelationshipManager.Friends.Count;
        int ccount = friendRoot.transform.childCount;

        // Only the shortfall is created. With 7 friends and 5 children, the loop runs 7 - 5 = 2
        // times.
        if (count > friendRoot.transform.childCount)
        {
            for (int i = 0; i < count - ccount; i++)
            {
                GameObject go = ObjectPool.poolHandle.CreateObject(friendTemplate, Vector3.zero, Quaternion.identity);
                go.transform.parent = friendRoot.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        int childCount = friendRoot.transform.childCount;

        int j = 0;
        // Children are filled in list order, so the child index matches the friend's position in
        // Friends.
        foreach (Friend fri in RelationshipManager.MyRelationshipManager.Friends)
        {
            friendRoot.transform.GetChild(j).gameObject.SetActive(true);
            UIPlayerInfor item = friendRoot.transform.GetChild(j).gameObject.GetComponent<UIPlayerInfor>();
            item.SetPlayer(fri.m_nRoleID, fri.m_IconName, fri.m_Name, fri.m_nLevel, ChatChannel.FRIENDS, fri.m_nRoleType, fri.m_bOnline);
            j++;
        }

        for (; j < childCount; j++)
        {
            friendRoot.transform.GetChild(j).gameObject.SetActive(false);
        }

        // Label shows online over total, for example "(2/5)" when two of five friends are online.
        List<Friend> friendsOnLine = RelationshipManager.MyRelationshipManager.Friends.Where(friend => friend.m_bOnline).ToList();
        lb_friendnum.text = Localization.Localize("MyFriends") + string.Format("({0}/{1})", friendsOnLine.Count, RelationshipManager.MyRelationshipManager.Friends.Count);


        count = RelationshipManager.MyRelationshipManager.m_BadGuys.Count;
        ccount = badguyRoot.transform.childCount;

        if (count > badguyRoot.transform.childCount)
        {
            for (int i = 0; i < count - ccount; i++)
            {
                // Blacklist rows use the same template as friends. SetPlayer's BLACKLIST channel
                // distinguishes them.
                GameObject go = ObjectPool.poolHandle.CreateObject(friendTemplate, Vector3.zero, Quaternion.identity);
                go.transform.parent = badguyRoot.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        childCount = badguyRoot.transform.childCount;
        j = 0;
        // m_BadGuys is a dictionary keyed by a long, so rows follow the dictionary's enumeration
        // order.
        foreach (KeyValuePair<long, Friend> pair in RelationshipManager.MyRelationshipManager.m_BadGuys)
        {
            badguyRoot.transform.GetChild(j).gameObject.SetActive(true);
            UIPlayerInfor item = badguyRoot.transform.GetChild(j).gameObject.GetComponent<UIPlayerInfor>();
            Friend fri = pair.Value;
            item.SetPlayer(fri.m_nRoleID, fri.m_IconName, fri.m_Name, fri.m_nLevel, ChatChannel.BLACKLIST, fri.m_nRoleType,fri.m_bOnline);
            j++;
        }

        for (; j < childCount; j++)
        {
            badguyRoot.transform.GetChild(j).gameObject.SetActive(false);
        }
        List<KeyValuePair<long, Friend>> badGuysOnlines = RelationshipManager.MyRelationshipManager.m_BadGuys.Where(pair => pair.Value.m_bOnline).ToList();
        lb_blacknum.text = Localization.Localize("BlackPlayer") + string.Format("({0}/{1})", badGuysOnlines.Count, RelationshipManager.MyRelationshipManager.m_BadGuys.Count);

        // A collapsed section gets scale zero and sits at the origin, so Reposition packs the
        // visible section into the freed space.
        friendRoot.transform.localScale = lb_Friend.text == "-" ? Vector3.one : Vector3.zero;
        badguyRoot.transform.localScale = lb_BagGuy.text == "-" ? Vector3.one : Vector3.zero;

        friendRoot.transform.localPosition = lb_Friend.text == "-" ? friendInitPos : Vector3.zero;
        badguyRoot.transform.localPosition = lb_BagGuy.text == "-" ? badguyInitPos : Vector3.zero;

        friendRoot.Reposition();
        badguyRoot.Reposition();
        tb_SocialRoot.Reposition();
        // Scrollbars are refreshed after both grids and the outer table are laid out, so content
        // size reflects the new rows.
        friendPannel.UpdateScrollbars(true);

    }

    /// <summary>
    /// Switches to the chat tab. It points the emotion panel at the main input, refreshes friends
    /// when online and scrolls the chat table to its newest row.
    /// </summary>
    void ShowChat()
    {
        go_Emotion.SetActive(true);
        panel_Emotion._input = c_lb_Chat;
        go_ChatRoot.SetActive(true);
        gos_PlayerList.SetActive(false);
        go_GuildRoot.SetActive(false);

        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetFriends();
        }

        // The tab checkbox is set in the next Update rather than here.
        ResetChannelBtn = 0;
        chatPannel.root.gameObject.GetComponent<UITable>().Reposition();
        chatPannel.SetToEnd();
    }

    /// <summary>
    /// Switches to the player list tab. The emotion panel is hidden because that tab has no chat
    /// input.
    /// </summary>
    void ShowPlayerList()
    {
        go_Emotion.SetActive(false);
        go_ChatRoot.SetActive(false);
        go_GuildRoot.SetActive(false);
        gos_PlayerList.SetActive(true);
        ResetChannelBtn = 1;

        gos_PlayerList.GetComponent<UIPlayerList>().ShowPlayrList();
    }

    /// <summary>
    /// Switches to the guild tab, or shows a floating "not in guild" notice when guildID is -1. The
    /// emotion panel is retargeted to the guild input either way.
    /// </summary>
    void ShowGuildChat()
    {
        panel_Emotion._input = c_lb_Chat_Guild;
        //检查有没有联盟
        if (Hero.MyHero.RoleLoginData.guildID != -1)
        {
            go_Emotion.SetActive(true);
            // Opening the tab by hand ends the guild-chat mode that OnActive and Start look for.
            if (GuildManager.Instance.IsGuildChat)
            {
                GuildManager.Instance.IsGuildChat = false;
            }
            ResetChannelBtn = 2;
            go_ChatRoot.SetActive(false);
            gos_PlayerList.SetActive(false);
            go_GuildRoot.SetActive(true);

            // Requests the guild record only when none is cached. When one is cached, the existing
            // guild rows are destroyed and each record is passed back through GlobalTools to be
            // shown again.
            if (GuildManager.Instance.diclist == null && Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.SendGetGuildChatReocrd(Hero.MyHero.RoleLoginData.guildID);
            }
            if (GuildManager.Instance.diclist != null)
            {
                if (chatPannel_Guild.Childs.Count > 0)
                {
                    foreach (GameObject go in chatPannel_Guild.Childs)
                    {
                        Destroy(go);
                    }
                    chatPannel_Guild.Childs.Clear();
                }
                foreach (string str in GuildManager.Instance.diclist)
                {
                    GlobalTools.Instance.ShowGuildChatMessage(GuildManager.Instance.GetChatInfo(str));
                }
            }
        }
        else
        {
            UIFontEffectManager.AddFontEffect("YouNotInGuild", null, true, 3, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }

        // Guild table layout is deferred to LateUpdate, after the rows created above exist.
        bLateUpdateGuid = true;
    }

    private bool bLateUpdateGuid;

    private bool repsotionBag;

    /// <summary>
    /// Repositions the guild table and scrolls it to the end once after ShowGuildChat. It runs in
    /// LateUpdate so rows created during this frame are included.
    /// </summary>
    void LateUpdate()
    {
        if (bLateUpdateGuid)
        {
            chatPannel_Guild.root.gameObject.GetComponent<UITable>().Reposition();
            chatPannel_Guild.SetToEnd();

            bLateUpdateGuid = false;
        }
    }

    /// <summary>
    /// Sends the given text on channel 1, or on channel 2 when popup index is 1. It checks the main
    /// input for emptiness rather than the argument, uses a 15 second throttle and leaves the input
    /// text unchanged.
    /// </summary>
    void SendPublic(string text)
    {
        if (string.IsNullOrEmpty(c_lb_Chat.text))
        {
            MessageBox.Show("tip", "ChatContentEmpty");
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            if (Time.time - m_LastChatTime < 15f)
            {
                MessageBox.Show("tip", "successiveChatTip");
                return;
            }
            SaveChatHostory();
            m_LastChatTime = Time.time;
            string m_playerInfo = string.Empty;

            if (LoginInfo.Instance.sluiceOpen)
            {
                if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                {
                    m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                }
            }

            m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + ":[-]#";

            byte channel = 1;
            switch (channelSelectionPop.index)
            {
                case 1:
                    channel = 2;
                    break;
            }

            NetLogic.Instance.Chat(channel, text, m_playerInfo, string.Empty, null);
        }
    }

    /// <summary>
    /// Decides whether a row of the given channel is visible from its checkbox. Channels other than
    /// 1, 2, 3 and 6 (such as 4) are always shown.
    /// </summary>
    bool IsRecive(byte c)
    {
        switch (c)
        {
            case 1:
                if (check_Channels[0].isChecked)
                {
                    return true;
                }
                break;
            case 2:
                if (check_Channels[1].isChecked)
                {
                    return true;
                }
                break;
            case 3:
                if (check_Channels[2].isChecked)
                {
                    return true;
                }
                break;
            case 6:
                if (check_Channels[3].isChecked)
                {
                    return true;
                }
                break;
            default:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Per-channel font colour for rows. Unlisted channels fall back to white.
    /// </summary>
    public static Color GetChannelColor(byte c)
    {
        switch (c)
        {
            case 1:
                return NGUIMath.HexToColor(0xE2AE70FF);
            case 3:
                return NGUIMath.HexToColor(0xFF3CE6FF);
            case 4:
                return NGUIMath.HexToColor(0xFFFF00FF);
            case 2:
                return NGUIMath.HexToColor(0xffffffff);
            case 6:
                return NGUIMath.HexToColor(0x53E662FF);

            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Builds the row prefix: a localized channel name, the extra info and a colon. For private
    /// messages sent by the local hero, exInfor2 is formatted into the "me" variant instead.
    /// Unknown channels give an empty prefix.
    /// </summary>
    public static string GetChannelSring(byte c, String speakerName = "", String externInor = "", String exInfor2 = "")
    {
        switch (c)
        {
            case 1:
                return Localization.instance.Get("WorldChannel_f") + externInor + ":";
            case 3:
                if (speakerName == Hero.MyHero.Name)
                {
                    string word = Localization.instance.Get("PrivateChannel_f_Me");
                    return String.Format(word, exInfor2) + ":";
                }
                else
                {
                    return Localization.instance.Get("PrivateChannel_f") + externInor + ":";
                }
            case 4:
                return Localization.instance.Get("SystemChannel_f") + externInor + ":";
            case 2:
                return Localization.instance.Get("NearChannel_f") + externInor + ":";

            case 6:
                return Localization.instance.Get("GuildChannel") + externInor + ":";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Appends one message row to the general chat table. The row records its channel in temp so
    /// OnFilter can re-evaluate it later. A null message adds nothing but still requests a
    /// reposition.
    /// </summary>
    void OnChat(GlobalTools.chatInfor ci)
    {
        if (ci != null)
        {
            GameObject go = chatPannel.Create();
            UIComplexLabel label = go.GetComponent<UIComplexLabel>();
            label.temp = ci.channel;
            label.m_FontColor = GetChannelColor(ci.channel);
            
            label.Text = GetChannelSring(ci.channel, ci.target, ci.exInfor, ci.exInfor2) + ci.content;

            // The new row is created first and then the oldest is dropped once the count exceeds
            // the cap, so the table never holds more than MAX_CHAT_RECORD_NUM rows after this
            // call.
            if (chatPannel.Childs.Count > IntDefine.MAX_CHAT_RECORD_NUM)
            {
                chatPannel.RemoveFirst();
            }

            if (IsRecive(ci.channel))
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }

        RePostionNow = true;
    }

    /// <summary>
    /// Same as OnChat but for the guild table, which is capped and filtered the same way.
    /// </summary>
    void OnGuildChat(GlobalTools.chatInfor ci)
    {

        if (ci != null)
        {
            GameObject go = chatPannel_Guild.Create();
            UIComplexLabel label = go.GetComponent<UIComplexLabel>();
            label.temp = ci.channel;
            label.m_FontColor = GetChannelColor(ci.channel);
            label.Text = GetChannelSring(ci.channel, ci.target, ci.exInfor, ci.exInfor2) + ci.content;

            if (chatPannel_Guild.Childs.Count > IntDefine.MAX_CHAT_RECORD_NUM)
            {
                chatPannel_Guild.RemoveFirst();
            }

            if (IsRecive(ci.channel))
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }

        RePostionNow = true;
    }

    /// <summary>
    /// Sends a clickable item link from the chat bag. The "#2&lt;2,RoleID,ItemUID&gt;" tag is what
    /// OnHyperLinkChat parses as link type 2. It routes by popup index like OnSend but also
    /// supports private (3) and guild (6), with a 10 second throttle.
    /// </summary>
    public void AddItem(InvGameItem item)
    {
        // The recipient is read from the private name field even when another channel is selected.
        // It is only used as a target for index 2.
        WholePersonName = in_PersonalName.text;
        string itemid = "#2<2," + Hero.MyHero.myRoleData.RoleID + "," + item.ItemUID + ">[" + item.ItemColorHex + "]【" + Localization.instance.Get(item.name) + "】[-]#";

        if (Game.Instance.NetWorkOk())
        {
            if (Time.time - m_LastChatTime < 10)
            {
                MessageBox.Show("tip", "successiveChatTip");
                return;
            }

            m_LastChatTime = Time.time;
            string m_playerInfo = string.Empty;

            if (LoginInfo.Instance.sluiceOpen)
            {
                if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                {
                    m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                }
            }

            m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + "[-]#";
            string person = "#2<1," + WholePersonName + ">[00d2ff]" + WholePersonName + "[-]#";

            byte channel = 1;
            string target = null;
            switch (channelSelectionPop.index)
            {
                case 1:
                    channel = 2;
                    break;
                case 2:
                    target = WholePersonName;
                    channel = 3;
                    // Sending an item privately to oneself is dropped silently.
                    if (WholePersonName == Hero.MyHero.Name)
                    {
                        return;
                    }
                    break;
                case 3:
                    channel = 6;
                    break;
                default:
                    channel = 1;
                    break;
            }
            NetLogic.Instance.Chat(channel, itemid, m_playerInfo, person, target);
        }
    }


    /// <summary>
    /// Consumes the deferred flags once per frame. A chat table is not scrolled to its end while
    /// the user is pressing it, so reading older messages is not interrupted.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (RePostionNow)
        {
            chatPannel.root.gameObject.GetComponent<UITable>().Reposition();
            if (!chatPannel.mPressed)
            {
                chatPannel.SetToEnd();
            }

            chatPannel_Guild.root.gameObject.GetComponent<UITable>().Reposition();
            if (!chatPannel_Guild.mPressed)
            {
                chatPannel_Guild.SetToEnd();
            }
            RePostionNow = false;
        }

        if (repsotionBag)
        {
            // The bag table component is enabled before repositioning so the layout runs even if
            // the table had been disabled.
            UITableRow table = bagPannel.root.gameObject.GetComponent<UITableRow>();
            table.enabled = true;
            table.Reposition();
            bagPannel.ResetPosition();
            repsotionBag = false;
        }

        // Applies the tab checkbox chosen by ShowChat, ShowPlayerList or ShowGuildChat, then
        // resets it to -1 so it is applied only once.
        if (ResetChannelBtn >= 0)
        {
            switch (ResetChannelBtn)
            {
                case 0:
                    btn_Chat.gameObject.GetComponent<UICheckbox>().isChecked = true;
                    break;
                case 1:
                    btn_PlayerList.gameObject.GetComponent<UICheckbox>().isChecked = true;
                    break;
                case 2:
                    btn_Union.gameObject.GetComponent<UICheckbox>().isChecked = true;
                    break;
            }
            ResetChannelBtn = -1;
        }
    }

    /// <summary>
    /// Routes the main input by popup index. The emotion and bag panels are closed even when
    /// offline or when the send is rejected.
    /// </summary>
    void OnSend(GameObject go)
    {
        if (Game.Instance.NetWorkOk())
        {
            switch (channelSelectionPop.index)
            {
                case 2:
                    SendPrivate();
                    break;
                case 3:
                    SendGuild();
                    break;
                default:
                    SendPublic();
                    break;
            }
        }
        OnClosePannel(panel_Emotion.gameObject);
        OnClosePannel(go_Bag);
    }

    /// <summary>
    /// Sends the main input to the guild with a 5 second throttle, saving it into the main history.
    /// The text is appended after the sender tag, so the guild message is a single string.
    /// </summary>
    void SendGuild()
    {
        //检查有没有联盟
        if (Hero.MyHero.RoleLoginData.guildID == -1)
        {
            UIFontEffectManager.AddFontEffect("YouNotInGuild", null, true, 3, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            // Without a guild, the typed text is discarded.
            c_lb_Chat.text = string.Empty;
        }
        else
        {

            if (Game.Instance.NetWorkOk())
            {

                //检查有没有东西输入
                if (string.IsNullOrEmpty(c_lb_Chat.text))
                {
                    MessageBox.Show("tip", "ChatContentEmpty");
                    return;
                }

                if (Game.Instance.NetWorkOk())
                {
                    //检查聊天频率
                    if (Time.time - m_LastChatTime < 5f)
                    {
                        MessageBox.Show("tip", "successiveGuildChatTip");
                        return;
                    }
                    m_LastChatTime = Time.time;

                    SaveChatHostory();

                    //构建发送协议
                    string m_playerInfo = string.Empty;

                    if (LoginInfo.Instance.sluiceOpen)
                    {
                        if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                        {
                            m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                        }
                    }

                    m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + "[-]#";
                    // Surrounding whitespace is trimmed only here. The public and private paths
                    // send the text as typed.
                    m_playerInfo += c_lb_Chat.text.Trim();

                    //发送协议
                    NetLogic.Instance.SendGuildChat( m_playerInfo);

                    c_lb_Chat.SetText(string.Empty, UIInput.TextType.USER);
                    c_lb_Chat.UpdateShow();
                }
            }
        }
    }

    /// <summary>
    /// Guild tab send button. It reads and clears the guild input and saves into GuildChatHostory,
    /// otherwise it behaves like SendGuild.
    /// </summary>
    void OnClickSendGuild(GameObject go)
    {
        if (Hero.MyHero.RoleLoginData.guildID == -1)
        {
            UIFontEffectManager.AddFontEffect("YouNotInGuild", null, true, 3, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            c_lb_Chat_Guild.text = string.Empty;
        }
        else
        {

            if (Game.Instance.NetWorkOk())
            {

                //检查有没有东西输入
                if (string.IsNullOrEmpty(c_lb_Chat_Guild.text))
                {
                    MessageBox.Show("tip", "ChatContentEmpty");
                    return;
                }

                if (Game.Instance.NetWorkOk())
                {
                    //检查聊天频率
                    if (Time.time - m_LastChatTime < 5f)
                    {
                        MessageBox.Show("tip", "successiveGuildChatTip");
                        return;
                    }
                    m_LastChatTime = Time.time;

                    SaveGuildChatHostory();
                    //构建发送协议
                    string m_playerInfo = string.Empty;

                    if (LoginInfo.Instance.sluiceOpen)
                    {
                        if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                        {
                            m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                        }
                    }

                    m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + "[-]#";
                    m_playerInfo += c_lb_Chat_Guild.text.Trim();

                    //发送协议
                    NetLogic.Instance.SendGuildChat(m_playerInfo);

                    c_lb_Chat_Guild.SetText(string.Empty, UIInput.TextType.USER);
                    c_lb_Chat_Guild.UpdateShow();
                }
            }
        }
        OnClosePannel(panel_Emotion.gameObject);
        OnClosePannel(go_Bag);
    }

    /// <summary>
    /// Main public send: checks for text and a 10 second gap, records history, sends on channel 1
    /// (or 2 for popup index 1) and clears the input.
    /// </summary>
    void SendPublic()
    {
        if (string.IsNullOrEmpty(c_lb_Chat.text))
        {
            MessageBox.Show("tip", "ChatContentEmpty");
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            if (Time.time - m_LastChatTime < 10f)
            {
                MessageBox.Show("tip", "successiveChatTip");
                return;
            }

            // History is saved before the input is cleared below, since SaveChatHostory reads the
            // current input text.
            SaveChatHostory();
            m_LastChatTime = Time.time;
            string m_playerInfo = string.Empty;

            if (LoginInfo.Instance.sluiceOpen)
            {
                if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                {
                    m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                }
            }

            m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + "[-]#";

            byte channel = 1;
            switch (channelSelectionPop.index)
            {
                case 1:
                    channel = 2;
                    break;
            }

            NetLogic.Instance.Chat(channel, c_lb_Chat.text, m_playerInfo, string.Empty, null);
            c_lb_Chat.SetText(string.Empty, UIInput.TextType.USER);
            c_lb_Chat.UpdateShow();
        }
    }

    /// <summary>
    /// Keeps up to five sent lines keyed 1..5, newest at the highest key, skipping a line equal to
    /// the newest one. With five stored lines A to E, sending F shifts them to B, C, D, E, F.
    /// </summary>
    void SaveChatHostory()
    {
        // Keys always run contiguously from 1, so the newest entry sits at key Count.
        if (ChatHostory.Count <= 0 || (ChatHostory.Count > 0 && ChatHostory[ChatHostory.Count] != c_lb_Chat.text))
        {
            if (ChatHostory.Count < 5)
            {
                ChatHostory[ChatHostory.Count + 1] = c_lb_Chat.text;
            }
            else
            {
                for (int i = 1; i <= 4; i++)
                {
                    ChatHostory[i] = ChatHostory[i + 1];
                }
                ChatHostory[5] = c_lb_Chat.text;
            }
        }
        curHostoryIndex = ChatHostory.Count;
    }

    /// <summary>
    /// Same five-slot history as SaveChatHostory, fed from the guild input.
    /// </summary>
    void SaveGuildChatHostory()
    {
        if (GuildChatHostory.Count <= 0 || (GuildChatHostory.Count > 0 && GuildChatHostory[GuildChatHostory.Count] != c_lb_Chat_Guild.text))
        {
            if (GuildChatHostory.Count < 5)
            {
                GuildChatHostory[GuildChatHostory.Count + 1] = c_lb_Chat_Guild.text;
            }
            else
            {
                for (int i = 1; i <= 4; i++)
                {
                    GuildChatHostory[i] = GuildChatHostory[i + 1];
                }
                GuildChatHostory[5] = c_lb_Chat_Guild.text;
            }
        }
        curGuildHostoryIndex = GuildChatHostory.Count;
    }

    /// <summary>
    /// Sends the main input privately to the name in in_PersonalName. The name is saved to
    /// m_SavedName before any check, so even a rejected attempt is remembered.
    /// </summary>
    void SendPrivate()
    {
        WholePersonName = in_PersonalName.text;
        m_SavedName = in_PersonalName.text;

        // A message addressed to oneself is dropped without a notice.
        if (WholePersonName == Hero.MyHero.Name)
        {
            return;
        }

        if (string.IsNullOrEmpty(WholePersonName))
        {
            MessageBox.Show("tip", "PivateNameEmpy");
            return;
        }

        if (string.IsNullOrEmpty(c_lb_Chat.text))
        {
            MessageBox.Show("tip", "ChatContentEmpty");
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            if (Time.time - m_LastChatTime < 10)
            {
                MessageBox.Show("tip", "successiveChatTip");
                return;
            }

            SaveChatHostory();
            m_LastChatTime = Time.time;
            string m_playerInfo = string.Empty;

            if (LoginInfo.Instance.sluiceOpen)
            {
                if (Hero.MyHero.myRoleData.mVIPLevel > 0)
                {
                    m_playerInfo = m_playerInfo + "[ffff00]V" + Hero.MyHero.myRoleData.mVIPLevel + "[-]";
                }
            }

            m_playerInfo = m_playerInfo + "#2<1," + Hero.MyHero.Name + ">[00d2ff]" + Hero.MyHero.Name + "[-]#";


            // The recipient tag uses the same "#2<1,name>" form as the sender, so both names are
            // clickable as link type 1.
            string person = "#2<1," + WholePersonName + ">[00d2ff]" + WholePersonName + "[-]#";

            byte channel = 3;

            NetLogic.Instance.Chat(channel, c_lb_Chat.text, m_playerInfo, person, WholePersonName);

            c_lb_Chat.SetText(string.Empty, UIInput.TextType.USER);
            c_lb_Chat.UpdateShow();
        }
    }

    /// <summary>
    /// Fills the main input from history. With any history it loads the newest line. With an empty
    /// history the index is at most 0, so the input is left unchanged.
    /// </summary>
    void OnShowFace(GameObject go)
    {
        int count = ChatHostory.Count;
        if (count > 0)
        {
            c_lb_Chat.text = ChatHostory[count];
        }
        else
        {
            int index = Mathf.Min(curHostoryIndex, ChatHostory.Count);
            if (index <= 5 && index >= 1)
            {
                c_lb_Chat.text = ChatHostory[index];
                if (curHostoryIndex > 1)
                {
                    curHostoryIndex--;
                }
                else
                {
                    curHostoryIndex = ChatHostory.Count;
                }
            }
        }
    }

    /// <summary>
    /// Guild-input counterpart of OnShowFace: loads the newest guild history line when one exists.
    /// </summary>
    void OnShowFaceGuild(GameObject go)
    {
        int count = GuildChatHostory.Count;
        if (count > 0)
        {
            c_lb_Chat_Guild.text = GuildChatHostory[count];
        }
        else
        {
            int index = Mathf.Min(curHostoryIndex, GuildChatHostory.Count);
            if (index <= 5 && index >= 1)
            {
                c_lb_Chat_Guild.text = GuildChatHostory[index];
                if (curGuildHostoryIndex > 1)
                {
                    curGuildHostoryIndex--;
                }
                else
                {
                    curGuildHostoryIndex = GuildChatHostory.Count;
                }
            }
        }
    }

    /// <summary>
    /// Runs on every hero item refresh while this panel's object is active, flipping the bag
    /// panel's visibility. When the bag ends up visible, it creates one slot per equipment and rune
    /// entry and assigns each slot index.
    /// </summary>
    void OnShowBagItem()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (null != go_Bag)
        {
            go_Bag.SetActive(!go_Bag.activeSelf);
        }
        if (null != go_Bag && go_Bag.activeSelf)
        {
            List<int> EquipAndFuwen = Hero.MyHero.EquipAndFuwen;
            // Slots and entries are paired by index, so Childs must hold at least as many objects
            // as EquipAndFuwen after Create.
            bagPannel.Create(EquipAndFuwen.Count);
            List<GameObject> childs = bagPannel.Childs;
            for (int i = 0; i < EquipAndFuwen.Count; i++)
            {
                UIStorageSlot slot = childs[i].GetComponent<UIStorageSlot>();
                slot.slot = EquipAndFuwen[i];
            }
        }
        // The bag layout pass is deferred to Update.
        repsotionBag = true;
    }

    /// <summary>
    /// Closes the bag if open. Otherwise it only requests item data and hides the emotion panel,
    /// and the bag itself is opened later when OnShowBagItem fires on refresh.
    /// </summary>
    void OnShowBag(GameObject go)
    {
        if (go_Bag.activeSelf)
        {
            go_Bag.SetActive(false);
        }
        else
        {
            Game.Instance.GetItemData();
            if (panel_Emotion.gameObject.activeSelf)
            {
                panel_Emotion.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Toggles the emotion panel. Opening it closes the bag, so at most one of the two is shown.
    /// </summary>
    void OnShowEmotion(GameObject go)
    {
        if (panel_Emotion.gameObject.activeSelf)
        {
            panel_Emotion.gameObject.SetActive(false);
        }
        else
        {
            panel_Emotion.gameObject.SetActive(true);
            if (go_Bag.activeSelf)
            {
                go_Bag.SetActive(false);
            }
        }
    }

    void OnClosePannel(GameObject go)
    {
        go.SetActive(false);
    }

    #region Social
    [Space(15)]
    public Vector3 friendInitPos = new Vector3(15,-60,0);
    public Vector3 badguyInitPos = new Vector3(15,-60,0);

    public UILabel lb_Friend;
    public UILabel lb_BagGuy;
    public UIGrid friendRoot;
    public UIGrid badguyRoot;
    public GameObject friendTemplate;

    public UITableCol tb_SocialRoot;
    public UIEventListener btn_Frend;
    public UIEventListener btn_BadGuy;
    public UIEventListener btn_AddFriend;
    public UIAddFriendBox addFriendBox;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    private bool mRefreshCol = false;

    public UIDraggablePanel friendPannel;
    public UILabel lb_friendnum;
    public UILabel lb_blacknum;

    #endregion


    #region Guild
    public UIEventListener btn_Send_Guild;

    /// <summary>
    /// 聊天记录滚动列表
    /// </summary>
    public UIDynamicListDragPannel chatPannel_Guild;

    public UIInput c_lb_Chat_Guild;

    public UIEventListener btn_Delete_Guild;

    public UIEventListener btn_hostoy_Guild;
    #endregion
}
