/*
 * Handles server-pushed chat, guild chat, linked items, assistant counters and marquee
 * announcements, and dispatches queued game events to UI callbacks and managers. Chat entries go
 * into two capped history lists, chatRecordList and GuildchatRecordList, and then to the OnChat or
 * OnGuildChat subscribers. ShowTopMessage builds a localized sentence from a template chosen by
 * type and subtype, then routes it through ShowChat, the marquee, or both. OnGameEventHander
 * switches on the event type and unpacks positional arguments whose exact boxed types each case
 * assumes. It forwards them to Game, Hero, the managers and this class's own update methods. State
 * kept across calls includes the chat histories, the doTime/Deal reconnect latch and the onShaLou
 * callback, which is called with false after every dispatched event.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;

public partial class GlobalTools 
{
    #region 聊天系统
    /// <summary>
    /// Stores a chat entry in the shared history and then hands it to the OnChat subscribers. The
    /// entry is recorded even when OnChat is null, so a UI that subscribes later can rebuild its
    /// view from chatRecordList.
    /// </summary>
    public void ShowChat(chatInfor ci)
    {
        UTools.__LogInfo(ci.content);
        chatRecordList.Add(ci);
        // Trimming runs after the Add: if the limit were N, the entry that makes Count reach N+1
        // causes the oldest entry at index 0 to be removed. One removal per call is enough because
        // each call adds exactly one entry, so the list never holds more than N.
        if (chatRecordList.Count > IntDefine.MAX_CHAT_RECORD_NUM)
        {
            chatRecordList.RemoveAt(0);
        }
        if (OnChat != null)
        {
            //比对，若玩家是私聊，播放声音
            if (ci.target != Hero.MyHero.Name && ci.channel == 3)
            {
                // The sound sits inside the OnChat guard, so it never plays without a subscriber.
                // It plays for channel 3 entries whose target differs from Hero.MyHero.Name; an
                // entry whose target equals the hero's name stays silent.
                Hero.PlaySound(224);
            }
            OnChat(ci);
        }
    }
    #endregion

    #region 公会聊天系统
    /// <summary>
    /// Entry point that forwards to ShowGuildChat with no extra handling.
    /// </summary>
    public void ShowGuildChatMessage(chatInfor ci)
    {
        ShowGuildChat(ci);
    }
    /// <summary>
    /// Guild counterpart of ShowChat: same capped history with the same
    /// IntDefine.MAX_CHAT_RECORD_NUM limit, then OnGuildChat if set. No channel is inspected and no
    /// sound is played.
    /// </summary>
    public void ShowGuildChat(chatInfor ci)
    {
        UTools.__LogInfo(ci.content);
        GuildchatRecordList.Add(ci);
        if (GuildchatRecordList.Count > IntDefine.MAX_CHAT_RECORD_NUM)
        {
            GuildchatRecordList.RemoveAt(0);
        }
        if (OnGuildChat != null)
        {
            OnGuildChat(ci);
        }
    }
    #endregion
    #region 聊天系统
    /// <summary>
    /// Answers a failed chat delivery by queuing a UI_ONFONTEFFECT event whose arguments are the
    /// key Notfoundplayer, a null string array and true. This is the three-slot shape that
    /// OnGameEventHander's UI_ONFONTEFFECT case unpacks. Keys 4 and 2 must hold a Byte and a
    /// String; a missing Byte key makes the unboxing cast throw before the event is queued.
    /// </summary>
    public void ShowErrorChatMessage(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        System.Byte channel = (System.Byte)ht[(Byte)4];
        System.String target = (System.String)ht[(Byte)2];
        object[] param = new object[] { "Notfoundplayer", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
    }
    /// <summary>
    /// Builds a one-off item from the id under key 5 so that a linked item can be shown.
    /// NetCreateNewItem creates it, and a null result ends the call with nothing logged or raised.
    /// The count is then forced to 1 and UpdateItemProperty fills the item from the same hashtable.
    /// OnShowLink receives the finished item only if someone subscribed.
    /// </summary>
    public void ShowLinkItemInfo(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        int ret = (System.Int32)ht[(Byte)5];
        InvGameItem InvItem = InvGameItem.NetCreateNewItem(ret, (System.Byte)11, (System.Byte)0);
        if (InvItem == null)
        {
            return;
        }
        InvItem.m_ItemNum = 1;
        // Runs after the count is set, so the item is complete before it is logged and passed to
        // OnShowLink.
        UpdateItemProperty(InvItem, ht);
        UTools.__LogInfo("LinkItemInfo " + ret);
        if (OnShowLink != null)
        {
            OnShowLink(InvItem);
        }
    }
    #endregion
    #region 助手
    /// <summary>
    /// Unpacks assistant progress from a hashtable keyed by consecutive Byte values starting at 0.
    /// Every slot except the last holds a count, and the last holds a bitmask of claimed gifts.
    /// After the loop a UI_HELPFRAME event is queued and UpdateAssistantGift runs, so both work
    /// with the newly written gift states.
    /// </summary>
    public void UpdateAssistant(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // The keys must run without gaps from 0 to Count-1: a gap makes ht[(Byte)i] null and the
        // Int32 unboxing throw. The gift mask is picked by position, as the last index, not by a
        // particular key value.
        for (int i = 0; i < ht.Count; i++)
        {
            int count = (Int32)ht[(Byte)i];
            if (i == (ht.Count - 1))
            {
                for (int j = 0; j < AssistantManager.MyAssistantManager.m_nGetGift.Length; j++)
                {
                    // Bit j of the final value maps to gift slot j. With a value of 5 (binary 101)
                    // and three slots, slots 0 and 2 become Gift_Got and slot 1 becomes Gift_None.
                    // Every slot is overwritten on each call, so a cleared bit resets a slot to
                    // Gift_None.
                    int is_got_gift = (count >> j) & 0x01;
                    if (is_got_gift == 0)
                    {
                        AssistantManager.MyAssistantManager.m_nGetGift[j] = GiftStatus.Gift_None;
                    }
                    else
                    {
                        AssistantManager.MyAssistantManager.m_nGetGift[j] = GiftStatus.Gift_Got;
                    }
                }
            }
            else
            {
                // Example: a table with four entries sends keys 0, 1 and 2 to AddAssistantNum as
                // action types 0, 1 and 2, and reads key 3 as the gift mask.
                AssistantManager.MyAssistantManager.AddAssistantNum((AssistActionType)i, count);
            }
        }

        Game.Instance.AddNewEvent(GameETypes.UI_HELPFRAME, null);
        AssistantManager.MyAssistantManager.UpdateAssistantGift();
    }
    #endregion
    #region 跑马灯
    /// <summary>
    /// Turns a server announcement into a localized sentence and sends it to chat, the marquee or
    /// both. Seven fields are read by the fixed Byte keys 1 to 7, each cast to a specific boxed
    /// type, so every key must be present with that type or the cast throws. Unknown template keys
    /// and null configs end the call silently.
    /// </summary>
    public void ShowTopMessage(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        System.Byte mMarqueeType = (System.Byte)ht[(Byte)1];
        System.Int32 mType = (System.Int32)ht[(Byte)2];
        System.String mPlayerName = (System.String)ht[(Byte)3];
        System.Int32 mItemID = (System.Int32)ht[(Byte)4];
        System.Int32 mEnhanceNum = (System.Int32)ht[(Byte)5];
        System.String mGuildName = (System.String)ht[(Byte)6];
        System.String mMasterName = (System.String)ht[(Byte)7];

        // Both the marquee type and the subtype feed the lookup key, so one marquee type can have
        // a separate template for each subtype.
        KeyValue key = new KeyValue(mMarqueeType, mType);
        if (TopShowMessage.m_ShowMessage.ContainsKey(key.nKey))
        {
            TopShowMessage config = TopShowMessage.m_ShowMessage[key.nKey];
            if (config == null)
            {
                return;
            }
            // Stays empty when a case's config lookup fails or the marquee type has no case; the
            // length checks below then drop the message.
            string tempContent = string.Empty;
            // Each case chooses which fields fill the template's placeholders. string.Format
            // ignores extra arguments but throws FormatException if the localized template names
            // an index beyond those passed. Values without a case, such as 0, 18 or 31, leave
            // tempContent empty.
            switch (mMarqueeType)
            {
                #region 获取头衔信息
                case 1:
                    {
                        // A missing peerage entry returns at once, where the item-based cases just
                        // break. Either way no message is shown.
                        if (!PeeragesConfig.dic.ContainsKey(mType))
                            return;
                        string strTitleKey = Localization.instance.Get(PeeragesConfig.dic[mType].Name);
                        //战胜爵位赛排名第一的玩家，***(playername)获得***头衔(title)
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName, strTitleKey);
                        break;
                    }
                #endregion
                #region 获取10人副本通关信息
                case 2:
                    {
                        // mItemID is read as an item id here; a missing itemconfig entry ends the
                        // case with tempContent still empty.
                        if (itemconfig.dic.ContainsKey((int)mItemID))
                        {
                            itemconfig itemTemplate = itemconfig.dic[(int)mItemID];
                            string strItemKey = Localization.instance.Get(itemTemplate.name);
                            //恭喜XX公会，成功通关万兽试炼
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey);
                        }
                        break;
                    }
                #endregion
                #region 获取世界BOSS通关信息
                case 3:
                    {
                        if (itemconfig.dic.ContainsKey((int)mItemID))
                        {
                            itemconfig itemTemplate = itemconfig.dic[(int)mItemID];
                            string strItemKey = Localization.instance.Get(itemTemplate.name);
                            //恭喜XX公会，成功击杀世界Boss
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey);
                        }
                        break;
                    }
                #endregion
                #region 获取进入七彩神殿中的全部奖励
                case 4:
                    {
                        //恭喜XX公会，成功完成七彩神殿关卡并获得了所有奖励
                        string strContent = Localization.instance.Get(config.str);
                        // Only the player name is passed, so the template can use {0} alone.
                        tempContent = string.Format(strContent, mPlayerName);
                        break;
                    }
                #endregion
                #region 获取圣者遗迹关卡通关信息
                case 5:
                    {
                        // In this case mItemID is looked up in CopyConfig as a copy id, not in
                        // itemconfig.
                        if (CopyConfig.dic.ContainsKey(mItemID))
                        {
                            string strCopyKey = Localization.instance.Get(CopyConfig.dic[mItemID].m_CopyNameKey);
                            //恭喜XX公会，成功通过圣者遗迹XX关
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strCopyKey);
                        }
                        break;
                    }
                #endregion
                #region 获取宠物破格信息
                case 6:
                    {
                        if (itemconfig.dic.ContainsKey((int)mItemID))
                        {
                            itemconfig itemTemplate = itemconfig.dic[(int)mItemID];
                            string strItemKey = Localization.instance.Get(itemTemplate.name);
                            //恭喜XX公会，成功通关万兽试炼
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey);
                        }
                        break;
                    }
                #endregion
                #region 获取所有通关武将试炼的玩家发送消息到公告区
                case 7:
                    {
                        //恭喜XX公会，成功通关万兽试炼
                        string strContent = Localization.instance.Get(config.str);
                        // mGuildName fills {1} here; cases 8 and 23 pass the same pair of fields.
                        tempContent = string.Format(strContent, mPlayerName, mGuildName);
                        break;
                    }
                #endregion
                #region 发送公告区升级成功的消息到系统公告
                case 8:
                    {
                        //恭喜【${playername}】成功将【会员冲刺】技能升级到满级6级！                
                        //恭喜【${playername}】成功将【狂神Buff】技能升级到满级6级！
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName, mGuildName);
                        break;
                    }
                #endregion
                #region 家族技能升级成功
                case 9:
                    {
                        itemconfig itemTemplate;
                        // This case looks up the item by mType rather than mItemID, so the subtype
                        // that selected the template also serves as the item id.
                        if (itemconfig.dic.TryGetValue((int)mType, out itemTemplate))
                        {
                            string strItemName = Localization.instance.Get(itemTemplate.name);
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemName);
                        }
                        break;
                    }
                #endregion
                #region 家族战发送获胜公告区消息
                case 10:
                    {
                        string strContent = Localization.instance.Get(config.str);
                        // mType is formatted as a plain number, not looked up. Cases 14 and 15 do
                        // the same, and case 16 passes it alone.
                        tempContent = string.Format(strContent, mPlayerName, mType);
                        break;
                    }
                #endregion
                #region 获取圣者遗迹获取足够积分购买装备消息
                case 11:
                    {
                        itemconfig itemTemp;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemTemp))
                        {
                            string strItemKey = Localization.instance.Get(itemTemp.name);
                            //Congratulations XX successfully bought ° ~ SS
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey);
                        }
                        break;
                    }
                #endregion
                #region 获取圣者遗迹商店礼包
                case 12:
                    {
                        itemconfig itemConfig;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig))
                        {
                            string strItemKey = Localization.instance.Get(itemConfig.name);
                            //Congratulations XX successfully bought ° ~ SS (x2) package
                            string strContent = Localization.instance.Get(config.str);
                            // mEnhanceNum is passed as a third argument, formatted as a number.
                            tempContent = string.Format(strContent, mPlayerName, strItemKey, mEnhanceNum);

                        }
                        break;
                    }
                #endregion
                #region 活动掷骰子或者神殿副本传送门位置获得物品
                case 13:
                    {
                        itemconfig itemConfig;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig))
                        {
                            string strItemKey = Localization.instance.Get(itemConfig.name);
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey);
                        }
                        break;
                    }
                #endregion
                #region 活动中掷骰子获得经验和金币
                case 14:
                    {
                        //恭喜玩家使用灵魂骰子骰到经验          
                        //恭喜玩家使用灵魂骰子骰到铂金币          
                        //恭喜玩家使用灵魂骰子骰到蓝钻石
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName, mType);
                        break;
                    }
                #endregion
                #region 七彩神殿连击奖励
                case 15:
                    {
                        //恭喜玩家在七彩神殿任意位置连续出现2次奖励                
                        //恭喜玩家在七彩神殿任意位置连续出现3次奖励
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName, mType);
                        break;
                    }
                #endregion
                #region 七彩神殿抗击BOSS奖励
                case 16:
                    {
                        //恭喜您在通关七彩神殿关卡中抗击Boss-13次
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mType);
                        break;
                    }
                #endregion
                #region 兑换高级种子
                case 17:
                    {
                        string strContent = Localization.instance.Get(config.str);
                        // With an empty argument array, string.Format throws if the localized text
                        // contains any placeholder, so this template must have none.
                        tempContent = string.Format(strContent, new object[0]);
                        break;
                    }
                #endregion
                #region 武将三神水晶合成
                case 19:
                    {
                        itemconfig itemConfig1;
                        itemconfig itemConfig2;
                        // Both lookups must succeed: mItemID names the first item and mEnhanceNum
                        // is read as a second item id, not as a level. The first name gets a fixed
                        // +3 suffix.
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig1) && itemconfig.dic.TryGetValue((int)mEnhanceNum, out itemConfig2))
                        {
                            string strItemKey1 = Localization.instance.Get(itemConfig1.name) + "+3";
                            string strItemKey2 = Localization.instance.Get(itemConfig2.name);
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey1, strItemKey2);
                        }
                        break;
                    }
                #endregion
                #region 装备升级
                case 20:
                    {
                        itemconfig itemConfig;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig))
                        {
                            string strItemKey1 = string.Empty;
                            // Builds a before and after pair from mEnhanceNum. With 1 the pair is
                            // Name and Name+1; with 4 it is Name+3 and Name+4.
                            if (mEnhanceNum == 1)
                            {
                                strItemKey1 = Localization.instance.Get(itemConfig.name);
                            }
                            else
                            {
                                strItemKey1 = Localization.instance.Get(itemConfig.name) + "+" + (mEnhanceNum - 1).ToString();
                            }

                            string strItemKey2 = Localization.instance.Get(itemConfig.name) + "+" + mEnhanceNum.ToString();
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey1, strItemKey2);
                        }
                        break;
                    }
                #endregion
                #region 培养
                case 21:
                    {
                        itemconfig itemConfig;
                        // The main item comes from mType and the material from mItemID. A missing
                        // material only leaves its name empty, while a missing main item
                        // suppresses the whole message.
                        if (itemconfig.dic.TryGetValue((int)mType, out itemConfig))
                        {
                            string strItemKey1 = Localization.instance.Get(itemConfig.name);
                            string strContent = Localization.instance.Get(config.str);
                            string strMaterialName = string.Empty;
                            itemconfig itemConfigMaterial;
                            if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfigMaterial))
                            {
                                strMaterialName = Localization.instance.Get(itemConfigMaterial.name);
                            }
                            tempContent = string.Format(strContent, mPlayerName, strMaterialName, strItemKey1);
                        }
                        break;
                    }
                #endregion
                #region 分解得到天空石
                case 22:
                    {
                        itemconfig itemConfig;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig))
                        {
                            string strItemKey1 = Localization.instance.Get(itemConfig.name);
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey1);
                        }
                        break;
                    }
                #endregion
                #region 圣者遗迹得到钥匙
                case 23:
                    {
                        //恭喜聊天玩家成功领取奖励，获得物品。
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName, mGuildName);
                        break;
                    }
                #endregion
                #region 武将试炼得到钥匙
                case 24:
                    {
                        //恭喜聊天玩家成功领取奖励，获得物品。
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mPlayerName);
                        break;
                    }
                #endregion
                #region 升级宝石
                case 25:
                    {
                        itemconfig itemConfig1;
                        itemconfig itemConfig2;
                        // As in case 19, mEnhanceNum is read as a second item id.
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig1) && itemconfig.dic.TryGetValue((int)mEnhanceNum, out itemConfig2))
                        {
                            string strItemKey1 = Localization.instance.Get(itemConfig1.name);
                            string strItemKey2 = Localization.instance.Get(itemConfig2.name);
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey1, strItemKey2);
                        }
                        break;
                    }
                #endregion
                #region 微端小助手首次登录
                case 26:
                    {

                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, new object[0]);
                        break;
                    }
                #endregion
                #region 邮件收取物品信息
                case 27:
                    {
                        //恭喜${playername}登陆获得邮件中的物品。
                        string strContent = Localization.instance.Get(config.str);
                        // Only the key 6 string is passed, landing in {0}; case 28 has the same
                        // shape.
                        tempContent = string.Format(strContent, mGuildName);
                        break;
                    }
                #endregion
                #region 战胜怪物中特殊物品
                case 28:
                    {
                        //恭喜${playername}战胜怪物获得宝箱物品。
                        string strContent = Localization.instance.Get(config.str);
                        tempContent = string.Format(strContent, mGuildName);
                        break;
                    }
                #endregion
                #region 获得副本中的物品
                case 29:
                    {
                        //恭喜${playername}登陆获得邮件中的物品。
                        string strContent = Localization.instance.Get(config.str);
                        // mMasterName from key 7 is used only by this case, as {0}, with
                        // mGuildName as {1}.
                        tempContent = string.Format(strContent, mMasterName, mGuildName);
                        break;
                    }
                #endregion
                #region 强化
                case 30:
                    {
                        itemconfig itemConfig;
                        if (itemconfig.dic.TryGetValue((int)mItemID, out itemConfig))
                        {
                            // Shows only the resulting Name+N, whereas case 20 also builds the
                            // previous level.
                            string strItemKey2 = Localization.instance.Get(itemConfig.name) + "+" + mEnhanceNum.ToString();
                            string strContent = Localization.instance.Get(config.str);
                            tempContent = string.Format(strContent, mPlayerName, strItemKey2);
                        }
                        break;
                    }
                    #endregion

            }
            //spreadValue为0聊框，1跑马灯，2聊天框+跑马灯
            if (config.nPlaytype == 0 || config.nPlaytype == 2)
            {
                // Text of five characters or fewer is dropped, which also covers the empty string
                // left by failed lookups. A config with nPlaytype 2 passes both this block and the
                // marquee block below.
                if (tempContent.Length > 5)
                {
                    chatInfor ci = new chatInfor();
                    ci.channel = 4;
                    ci.content = tempContent;
                    // The entry reaches ShowChat only when OnChat has a subscriber. With no
                    // listener the announcement is neither shown nor stored in chatRecordList.
                    // Channel 4 is not channel 3, so ShowChat plays no sound for it.
                    if (Instance.OnChat != null)
                    {
                        Instance.ShowChat(ci);
                    }
                }
            }
            if (config.nPlaytype == 1 || config.nPlaytype == 2)
            {
                if (tempContent.Length > 5)
                {
                    // nPlaystyle is cast to MarqueeType and nplayindex is passed through
                    // unchanged, with 0f as the last argument.
                    OnMaquee((MarqueeType)config.nPlaystyle, config.nplayindex, tempContent, 0f);
                }
            }
        }
    }
    #endregion
    #region 属性更新
    /// <summary>
    /// Central dispatcher for game events. Each case casts args.args entries to the exact boxed
    /// types its sender used, so an int sent where a short or byte is expected makes the cast
    /// throw. Cases forward their data to managers, Hero or this class's update methods. After the
    /// switch, onShaLou(false) runs for every event type, including types with no case.
    /// </summary>
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.TIMESCALE:
                {
                    // args[0] must be a boxed short. A value of 1 means recovery finished; any
                    // other value only clears NetworkController's break flag and resets its check
                    // timer.
                    short _proceedTimeScaleRecover = (short)args.args[0];
                    if (_proceedTimeScaleRecover == 1)
                    {
                        Time.timeScale = 1.0f;
                        Game.Instance.bReconnecting = false;
                        // GAME_RECONNECT_CONNECTED is a type this same switch handles by calling
                        // OnGameReconnect(false).
                        Game.Instance.AddNewEvent(GameETypes.GAME_RECONNECT_CONNECTED, null);
                    }
                    else
                    {
                        NetworkController.bBreak = false;
                        NetworkController.ResetCheckTime();
                    }
                    break;
                }
            case GameETypes.RECONNECTWORK:
                {
                    // Acts only while Game.Instance.waittingReload is set and Deal is false. The
                    // first event stamps doTime, and the reload fires on the first event that
                    // arrives ten or more seconds after that stamp. Example: with events at 0s, 4s
                    // and 10.5s, only the third triggers ReloadServerData.
                    if (!Game.Instance.waittingReload) break;
                    if (Deal) break;
                    if (!doTime.HasValue)
                    {
                        doTime = DateTime.Now;
                    }
                    System.TimeSpan timeSpan = DateTime.Now - doTime.Value;
                    if (timeSpan.TotalSeconds >= 10)
                    {
                        OffLine_toConnect offconnect = new OffLine_toConnect();
                        // The request carries the copy id that is current when the reload fires.
                        offconnect.nCopyId = CopyManager.MyCopyManager.m_nCurrentCopyID;
                        Boolean bRet = Game.Instance.ReloadServerData(offconnect);
                        // Clearing doTime and waittingReload and setting Deal stops later
                        // RECONNECTWORK events from reloading again, because the guards at the top
                        // of this case then break at once.
                        doTime = null;
                        Game.Instance.waittingReload = false;
                        Deal = true;
                    }
                    break;
                }
            case GameETypes.UI_SOULLEVEL:
                {
                    // OnRefreshSoulUI runs before OnSoulEQLvUP, which receives args[0] as a boxed
                    // int.
                    if (OnRefreshSoulUI != null)
                    {
                        OnRefreshSoulUI();
                    }
                    if (OnSoulEQLvUP != null)
                    {
                        OnSoulEQLvUP((int)args.args[0]);//刷新战魂界面
                    }
                    break;
                }
            case GameETypes.UI_FUWEN:
                if (OnRefreshFuWenUI != null)
                {
                    OnRefreshFuWenUI();
                }
                break;
            case GameETypes.UI_DISTANT:
                if (OnRefreshDistantUI != null)
                {
                    OnRefreshDistantUI();
                }
                break;
            case GameETypes.UI_INSERTGEM:
                if (SocketGemManager.MySocketGemManager.onChangeEqGems != null)
                {
                    SocketGemManager.MySocketGemManager.onChangeEqGems();
                }
                break;
            case GameETypes.UI_COPYCLEANOUT:
                {
                    CopyManager.MyCopyManager.CleanoutReturn();
                    break;
                }
            case GameETypes.UI_ONFONTEFFECT:
                {
                    if (onShaLou != null)
                    {
                        onShaLou(false);
                    }
                    // args must hold a string key, a string array that may be null, and a bool, in
                    // that order; ShowErrorChatMessage queues exactly this shape.
                    UIFontEffectManager.AddFontEffect((string)args.args[0], (string[])args.args[1], (bool)args.args[2]);
                    break;
                }
            case GameETypes.UI_OnMessageBox:
                {
                    // args[0] is shown as the message text in a box titled tip.
                    MessageBox.Show("tip", (string)args.args[0]);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(false);
                    }
                    break;
                }
            case GameETypes.MISSION_UPDATE:
                {
                    // Two boxed ints are passed on in their original order.
                    MissionLogic_Agent.instance.LoginOnCheckAndAcceptMission((int)args.args[0], (int)args.args[1]);
                    break;
                }
            case GameETypes.UI_COPYBEGINTIME:
                {
                    if (Hero.MyHero.m_Controller != null)
                    {
                        // Cancels any pending CopyTimeLimit call before scheduling it with zero
                        // delay, so only one scheduled call remains.
                        Hero.MyHero.m_Controller.CancelInvoke("CopyTimeLimit");
                        Hero.MyHero.m_Controller.Invoke("CopyTimeLimit", 0);
                    }
                    break;
                }
            case GameETypes.UI_ACTIVE_INFO:
                {
                    AssistantManager.MyAssistantManager.UpdateActive();
                    break;
                }
            case GameETypes.UI_ACTIVE_LvUp:
                {
                    // UpdateActive runs before onActiveLvUp, so subscribers see refreshed data;
                    // args[0] must be a boxed int.
                    AssistantManager.MyAssistantManager.UpdateActive();
                    if (AssistantManager.MyAssistantManager.onActiveLvUp != null)
                    {
                        AssistantManager.MyAssistantManager.onActiveLvUp((int)args.args[0]);
                    }
                    break;
                }
            // 皮肤装备改变
            case GameETypes.RefreshEquipment:
                {
                    Hero.MyHero.RefreshPlayerModel();
                    break;
                }
            case GameETypes.ArenaManager__:
                {
                    // All steps share one try block. If one throws, for example when
                    // Hero.MyHero.m_Controller is null, the remaining steps are skipped and only
                    // the exception message is logged.
                    try
                    {
                        // Declines any pending invite, then notifies onNetConnectFail. The wait
                        // tip appears only outside a copy, that is when m_nCurrentCopyID is zero
                        // or less.
                        CopyManager.MyCopyManager.InvitePlayerReply(false, null);

                        if (null != CopyManager.MyCopyManager.onNetConnectFail)
                        {
                            CopyManager.MyCopyManager.onNetConnectFail();
                        }
                        if (CopyManager.MyCopyManager.m_nCurrentCopyID <= 0)
                        {
                            MessageBox.Show("tip", "PkWaitTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.NONE);
                        }
                        Hero.MyHero.m_Controller.OtherData(args);
                        // This call with true is followed, within the same dispatch, by the
                        // onShaLou(false) call after the switch.
                        if (onShaLou != null)
                        {
                            onShaLou(true);
                        }
                    }
                    catch (Exception e)
                    {
                        UTools.__LogError(" ArenaManager__ error = " + e.Message);
                    }
                    break;
                }
            case GameETypes.RefreshMainFrameAttr:
                {
                    Hero.MyHero.RefreshMainFrameAttr();
                }
                break;
            case GameETypes.Refresh_Items:
                {
                    if (Hero.onRefreshItems != null)
                    {
                        Hero.onRefreshItems();
                    }
                    break;
                }
            case GameETypes.Leave_Copy:
                {
                    CopyManager.MyCopyManager.LeaveCopy();
                    break;
                }
            case GameETypes.SHOW_TARGET:
                {
                    Instance.ShowOtherRoleInfo(((Hashtable)args.args[0]));
                    break;
                }
            case GameETypes.ITEM_REFRESH_ITEM:
                {
                    // args holds four hashtables in a fixed order: items, gems, feathers and
                    // fashion equipment. The last set is loaded with false as its first argument.
                    Game.Instance.LoadItemData((Hashtable)args.args[0]);
                    Game.Instance.LoadNetGems((Hashtable)args.args[1]);
                    Game.Instance.LoadNetFeathers((Hashtable)args.args[2]);
                    Game.Instance.LoadNetFashionEquipments(false, (Hashtable)args.args[3]);
                    break;
                }
            case GameETypes.ITEM_REFRESH_SOULSTONE:
                {
                    Game.Instance.LoadNetStonesEquiped((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.ITEM_REFRESH_EQUIPED:
                {
                    // A boxed byte chooses which equipped set args[1] refreshes: 1 equipment, 2
                    // seals, 3 fashion. Any other value is ignored.
                    byte type = (byte)args.args[0];
                    if (type == 1)
                    {
                        Game.Instance.LoadNetEquipments(true, (Hashtable)args.args[1]);
                    }
                    else if (type == 2)
                    {
                        Game.Instance.LoadNetSealEquiped((Hashtable)args.args[1]);
                    }
                    else if (type == 3)
                    {
                        Game.Instance.LoadNetFashionEquipments(true, (Hashtable)args.args[1]);
                    }
                    break;
                }
            case GameETypes.ITEM_REFRESH_BAGSEALS:
                {
                    Game.Instance.LoadNetBagSealItems((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_PEERAGE:
                {
                    Game.Instance.LoadNetPeerageAward((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_ACTIVECOUNT:
                {
                    // OTHER_REFRESH_ACTIVECOUNT and OTHER_REFRESH_ASS both feed the same
                    // UpdateAssistant parsing.
                    Instance.UpdateAssistant((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_ASS:
                {
                    Instance.UpdateAssistant((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_COPYINFO:
                {
                    // The skill star value from args[1] is stored before ReturnCopyInfo runs, so
                    // that call already sees the new value.
                    Hero.MyHero.myRoleData.m_nSkillStar = (Int32)args.args[1];
                    Instance.ReturnCopyInfo((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_TowerInfo:
                {
                    Instance.ReturnTowerGroupInfo((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.ActivePetInfo:
                {
                    // Three hashtables and a boxed int, passed in the order ReturnActivePetInfo
                    // takes them.
                    Instance.ReturnActivePetInfo((Hashtable)args.args[0], (Hashtable)args.args[1], (Hashtable)args.args[2], (int)args.args[3]);
                    break;
                }
            case GameETypes.PetInfo:
                {
                    Instance.ReturnPetInfo((Hashtable)args.args[0]);
                    NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.Pet);
                    break;
                }
            case GameETypes.PetOtherInfo:
                {
                    // args[2] must be a boxed int and args[3] a boxed byte.
                    Instance.ReturnOtherPetInfo((Hashtable)args.args[0], (Hashtable)args.args[1], (int)args.args[2], (byte)args.args[3]);
                    break;
                }
            case GameETypes.getrankchallenge:
                {
                    Instance.ReturnRankChallengeInfo((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_HEROCOPYINFO:
                {
                    Instance.UpdateHeroCopyInfo((Hashtable)args.args[0]);
                    break;
                }
            case GameETypes.OTHER_REFRESH_MISSION:
                {
                    Instance.UpdateMissionInfo((Hashtable)args.args[0]);
                    break;
                }
            // 开始重连
            case GameETypes.GAME_RECONNECTING:
                {
                    if (Instance.OnGameReconnect != null)
                    {
                        Instance.OnGameReconnect(true);
                    }
                    break;
                }
            // 重连结束,收到前端返回的玩家数据
            case GameETypes.GAME_RECONNECT_CONNECTED:
                {
                    if (Instance.OnGameReconnect != null)
                    {
                        Instance.OnGameReconnect(false);
                    }
                    break;
                }
            case GameETypes.CHANGE_MONSTER_MASTER:
                {
                    MonsterManager.RefreshRoomMasterState((bool)args.args[0]);
                    break;
                }
            case GameETypes.CONNECT_ERROR_FIRST:
                {
                    if (Instance.onShaLou != null)
                    {
                        Instance.onShaLou(false);
                    }
                    string str = Localization.instance.Get("NetworkFialed");
                    // OnReturn is the box's callback, and the text comes from the localization key
                    // NetworkFialed.
                    MessageBox.Show("tip", str, null, null, OnReturn);
                    break;
                }
            case GameETypes.CONNECT_THREAD_PEERNULL:
                {
                    MessageBox.Show("tip", "peer null");
                    break;
                }
            case GameETypes.update_item_event:
                {
                    // A null args array skips the update. A first slot holding something other
                    // than a Hashtable still fails the cast.
                    if (args.args == null)
                    {
                        break;
                    }
                    Hashtable properties = (Hashtable)args.args[0];
                    Instance.UpdateItem(properties);
                    break;
                }
            case GameETypes.update_soulstone_event:
                {
                    if (args.args == null)
                    {
                        break;
                    }
                    Hashtable properties = (Hashtable)args.args[0];
                    Instance.UpdateSoulStones(properties);
                    break;
                }
            case GameETypes.update_gem_event:
                {
                    if (args.args == null)
                    {
                        break;
                    }
                    Hashtable properties = (Hashtable)args.args[0];
                    Instance.UpdateGems(properties);
                    break;
                }
            #region 玩家切换装备
            case GameETypes.player_change_equip:
                {
                    if (args.args == null)
                    {
                        break;
                    }
                    try
                    {
                        // args[0] is the body to dress, and args[1] maps Byte slot keys to ids: 1
                        // weapon, 2 head, 3 body, 4 hands, 6 shoes, 7 shoulder. Missing keys leave
                        // that part unchanged.
                        PlayerDress playerBody = (PlayerDress)args.args[0];
                        Hashtable properties = (Hashtable)args.args[1];

                        // A break here leaves the whole switch, so onShaLou(false) still runs
                        // afterwards.
                        if (playerBody == null || properties == null)
                            break;

                        //Body
                        if (properties.ContainsKey((Byte)3))
                        {
                            // Armor ids are read through ToString and int.Parse, so any value
                            // whose text is an integer is accepted. A non-numeric value throws, is
                            // logged by the catch, and skips the parts that follow it.
                            playerBody.ChangeElement(EquipPart.EPartBody, int.Parse(properties[(Byte)3].ToString()), string.Empty, false);
                        }
                        //Hands
                        if (properties.ContainsKey((Byte)4))
                        {
                            playerBody.ChangeElement(EquipPart.EPartHand, int.Parse(properties[(Byte)4].ToString()), string.Empty, false);
                        }
                        //Shoulder
                        if (properties.ContainsKey((Byte)7))
                        {
                            playerBody.ChangeElement(EquipPart.EPartShoulder, int.Parse(properties[(Byte)7].ToString()), string.Empty, false);
                        }
                        //Shoe
                        if (properties.ContainsKey((Byte)6))
                        {
                            playerBody.ChangeElement(EquipPart.EPartShoe, int.Parse(properties[(Byte)6].ToString()), string.Empty, false);
                        }
                        //Head
                        if (properties.ContainsKey((Byte)2))
                        {
                            playerBody.ChangeElement(EquipPart.EPartHead, int.Parse(properties[(Byte)2].ToString()), string.Empty, false);
                        }
                        //Weapon
                        if (properties.ContainsKey((Byte)1))
                        {
                            // Unlike the armor parts, the weapon id is unboxed directly and must
                            // be a boxed int.
                            int nWeaponId = (int)properties[(Byte)1];
                            playerBody.ChangeWeapon(nWeaponId);
                        }
                    }
                    catch (Exception e)
                    {
                        UTools.__LogError(e.Message);
                    }
                    break;
                }
            #endregion
            case GameETypes.PayforAsk__:
                {
                    string content = (string)args.args[0];
                    int pay_id = (int)args.args[0];
                    AliPayAndroid.instance.AliAndroidPay(pay_id, "test ", " test",content);
                    break;
                }
            #region 客户端错误信息发送到服务器
            case GameETypes.ClientErrorMsg:
                string msg = (string)args.args[0];
                // Forwards the string to ClientMessageCommit unchanged.
                Instance.ClientMessageCommit(msg);
                break;
            #endregion
            #region 复活
            case GameETypes.revive_event:
                {
                    if (args.args != null)
                    {
                        bool bRevive = (bool)args.args[0];
                        byte free = (byte)args.args[1];
                        // FreeRevive is stored before Relive runs, so Relive sees the new value.
                        // args must hold a bool and then a byte.
                        CopyManager.MyCopyManager.FreeRevive = free;
                        Hero.MyHero.Relive();
                        if (onShaLou != null)
                        {
                            onShaLou(false);
                        }
                    }
                    break;
                }
            #endregion
            #region 客户端PingGS超时
            case GameETypes.ClientPingTooLong:
                {
                    // Shows the same network failure box as CONNECT_ERROR_FIRST, with OnReturn as
                    // its callback. It also reports the fixed text ping too long 2 through
                    // ClientMessageCommit.
                    string str = Localization.instance.Get("NetworkFialed");
                    MessageBox.Show("tip", str, null, null, OnReturn);
                    Instance.ClientMessageCommit("ping too long 2");
                    break;
                }
            #endregion
            case GameETypes.ClientPingMsg:
                {
                    if (Game.Instance.heartbitSendtime.HasValue)
                    {
                        // bSend is cleared only when a send time was recorded; with no timestamp
                        // this event changes nothing.
                        Game.Instance.bSend = false;
                        System.TimeSpan timeSpan = DateTime.Now - Game.Instance.heartbitSendtime.Value;
                        int millisecond = (Int32)timeSpan.TotalSeconds;
                    }
                    break;
                }

            #region 发送到其他客户端的消息
            case GameETypes.AllPhotonEvent:
                {
                    if (args.args != null)
                    {
                        EventData eventData = (EventData)args.args[0];
                        // The current copy type is converted through byte to SCENETYPE. Together
                        // with the event code, CheckNeedToSend decides whether DoPhotonEvent
                        // handles the event.
                        if (CheckNeedToSend((SCENETYPE)(byte)CopyManager.MyCopyManager.m_nCurrentCopyType, eventData.Code, false))
                        {
                            DoPhotonEvent(eventData);
                        }
                    }
                    break;
                }
            #endregion
            #region 闪光动画
            case GameETypes.OnShalou_Effect:
                {
                    if (onShaLou != null)
                    {
                        // Passes the bool from args[0] on; the shared call after the switch then
                        // invokes onShaLou(false) within the same dispatch.
                        onShaLou((bool)args.args[0]);
                    }
                    break;
                }
                #endregion
        }
        // Runs after every case, handled or not, so each dispatched event ends with
        // onShaLou(false) whenever a callback is set.
        if (Instance.onShaLou != null)
        {
            Instance.onShaLou(false);
        }
    }
    #endregion
}
