using LitJson;
/// <summary>
/// 服务器连接状态
/// </summary>
public enum GameStatus
{
    /// <summary>
    /// This is zero, so a default GameStatus field reads as no connection. The rest count up in
    /// declaration order to GAME_STATUS_IN_SERVER = 13, and an insertion renumbers every member
    /// after it.
    /// </summary>
    GAME_STATUS_NONE = 0,
    /// <summary>
    /// 连接服务器
    /// </summary>
    GAME_STATUS_CONNECT_SERVER,
    /// <summary>
    /// 已经连上服务器
    /// </summary>
    GAME_STATUS_CONNECTED_SERVER,
    /// <summary>
    /// 选择大区
    /// </summary>
    GAME_STATUS_SELECT,
    /// <summary>
    /// 账号登陆
    /// </summary>
    GAME_STATUS_AUTH_LOGIN,
    /// <summary>
    /// 账号登陆失败
    /// </summary>
    GAME_STATUS_AUTH_LOGIN_FAIL,
    /// <summary>
    /// 创建角色
    /// </summary>
    GAME_STATUS_AUTH_NOACCOUNT,
    /// <summary>
    /// 获取role列表
    /// </summary>
    GAME_STATUS_LOAD_LOGIN,
    /// <summary>
    /// 获取role列表成功
    /// </summary>
    GAME_STATUS_LOADED_LOGIN,
    /// <summary>
    /// 请求创建role
    /// </summary>
    GAME_STATUS_WAITTING_CREATE,
    /// <summary>
    /// 创建role
    /// </summary>
    GAME_STATUS_CREATE_ROLE,
    /// <summary>
    /// 删除role
    /// </summary>
    GAME_STATUS_DELETE_ROLE,
    /// <summary>
    /// 进入游戏
    /// </summary>
    GAME_STATUS_COMMITTING,
    /// <summary>
    /// 在游戏中
    /// </summary>
    GAME_STATUS_IN_SERVER,
};

/// <summary>
/// 进入服务器失败的原因
/// </summary>
public enum INTO_MATCH_ROOM : byte
{
     /// <summary>
     /// The underlying type is byte, so these values (0 to 2) and any added member must stay within
     /// 0 to 255.
     /// </summary>
     IMR_ROOM_ID = 0,
     IMR_SCENENAME,
     IMR_COPY_ID,
};

/// <summary>
/// 游戏模式,上层参数,通过GameMode来系那是，Proto那层意义有所不同
/// 1、在proto层加关联
/// 2、在目前层加关联
/// 3、改变数据层，记录数据
/// </summary>
public enum GameMode
{
    /// <summary>
    /// This is zero, so an unset GameMode field means MODE_SIGNLE.
    /// </summary>
    MODE_SIGNLE = 0, //独立模式
    MODE_FREEDOM,    //自由模式
    MODE_NET,        //网游模式
    /// <summary>
    /// The standalone mode goes by these names too: the default (unset) mode, and playing offline.
    /// </summary>
    MODE_DEFAULT = MODE_SIGNLE,
    Offline = MODE_SIGNLE,
};

/// <summary>
/// Event ids count from 0 in declaration order apart from the pinned values, so the numeric order
/// differs from the declared order around 197 to 203.
/// </summary>
public enum GameETypes
{
    UI_SOUL_UPDATE,
    UI_PEERAGE,
    UI_COMBINE,
    UI_HELPFRAME,
    UI_COPYUI,
    UI_EXCHANGEUI,
    UI_LOGINGIFTUI,
    UI_FRIENDs, //Only For PK WITH FRIEND
    UI_BADGUYS, //Only For PK WITH FRIEND
    UI_STRANGER,//Only For PK WITH FRIEND
    UI_SOULLEVEL,
    UI_FUWEN,
    UI_DISTANT,
    UI_INSERTGEM,
    UI_COPYCLEANOUT,
    UI_ONFONTEFFECT,
    UI_COPYBEGINTIME,
    UI_ACTIVE_INFO,
    MISSION_UPDATE,
    UI_FUBEN,
    UI_ACTIVE_LvUp, //activers lvup
    RefreshEquipment,

    /// <summary>
    /// arana
    /// </summary>
    ArenaManager_PkReady,
    ArenaManager__,
    RefreshMainFrameAttr,
    UI_MineInfo,
    /// <summary>
    /// challenge
    /// </summary>
    Challenge_EnterChallenge,
    Challenge_BeginCurrentTurn,
    Challenge_RefreshChallengeInfo,
    Challenge_RestartCurrentTurn,
    /// <summary>
    /// 排行榜
    /// </summary>
    Challenge_ReceiveList,

    /// <summary>
    /// 装备升级
    /// </summary>
    ItemUpgrade_Success,

    /// <summary>
    /// 将临时背包物品转移至背包
    /// </summary>
    Item_TempPackToBasePack,
    /// <summary>
    /// 获取游戏点
    /// </summary>
    Hero_GamePoint,

    RefreshSeal_OnAttrBack,
    GamePoint_CanGet,

    /// <summary>
    /// 多人副本有其他玩家进入
    /// </summary>
    Muti_copy_update,
    /// <summary>
    /// 多人
    /// </summary>
    Muti_copy_OtherLeave,
    Muti_copy_teaminfo,
    Muti_copy_closeTeam,
    Muti_copy_teamSignOk,
    /// <summary>
    /// 多人副本创建成功
    /// </summary>
    Muti_copy_CreateMultiGame,

    RECONNECTWORK,

    TIMESCALE,

    UI_OnMessageBox,

    /// <summary>
    /// 等级提升
    /// </summary>
    Peerage_LvUp,

    /// <summary>
    /// 初始副本
    /// </summary>
    Muti_copy_Show_Copy,

    /// <summary>
    /// 创建队伍
    /// </summary>
    Muti_copy_Create_team,
    Refresh_Items,

    Leave_Copy,

    SHOW_TARGET,

    SocketGem_OnCombine,

    Copy_CleanoutReturn,
    Muti_copy_updateteaminfo,
    #region 主要为多人副本服务
    /// <summary>
    /// 收到多人副本邀请
    /// </summary>
    Muti_copy_Receive_Invitation,
    /// <summary>
    /// 多人副本加入成功
    /// </summary>
    Muti_copy_ApplyMultiGame,
    ArenaManager_Update,
    /// <summary>
    /// 获得hero玩家
    /// </summary>
    ArenaManager_GetHeroPlayer,
    GambleManager_GetFinalIndex,
    GambleManager_GetTenResult,
    #endregion
    /// <summary>
    /// Pinned to 78, while GambleManager_GetTenResult above is 59, so 60 to 77 are unused. Up to 18
    /// members can be added above this line without moving any value from here on.
    /// </summary>
    GAME_RECONNECTING = 78,
    GAME_RECONNECT_CONNECTED,
    ITEM_REFRESH_ITEM,
    ITEM_REFRESH_SOULSTONE,
    ITEM_REFRESH_EQUIPED,
    ITEM_REFRESH_BAGSEALS,
    OTHER_REFRESH_PEERAGE,
    OTHER_REFRESH_ACTIVECOUNT,
    OTHER_REFRESH_ASS,/// 刷新公会英魂值
    OTHER_REFRESH_COPYINFO,
    OTHER_REFRESH_HEROCOPYINFO,
    OTHER_REFRESH_MISSION,
    CHANGE_MONSTER_MASTER,
    CONNECT_ERROR_FIRST,
    CONNECT_THREAD_PEERNULL,

    Chest_OpenUI,
    Chest_GetChest,
    Chest_Combine,
    Chest_Refresh,
    Chest_RefreshPlayer,
    Chest_PKResult,
    Chest_GetItemInChest,
    Chest_GetItem,
    Mail_NewMail,
    match_event_update, 
    update_item_event,
    update_soulstone_event,
    update_gem_event,
    player_change_equip,

    SOUL_AUTOCATCH,
    Mail_GotNewMailNum,
    VIP_RefreshGift,
    VIP_RefreshDailyGift,
    Mail_getward,
    revive_event,
    Activity_OpenUI,
    Activity_RefreshActivity,
    RefreshEQ_GetTempAttr,
    RefreshEQ_KeepTempAttr,
    Muti_copy_OnJoinMultiGame,
    ItemProduce_OnProduceBack,
    PayGift_OnUpdateFirstPayGift,
    RandomCopy_Refresh,/// <summary>随机活动刷新</summary>
    SOUL_LvUp_Return,

    Gamble_FreeTime,
    PayGift_OnUpdateTotalPayGift,
    GemGift_CanGet,
    AllPhotonEvent,

    TreasureGod_GetResult,
    TreasureGod_GetPlayerInfo,
    TreasureGod_GetStatus,
    TopList_OpenUI,
    TopList_GetPlayer,
    RefreshEQ_PureRefresh,/// <summary>刷新纯净材料的个数</summary>
    RefreshEQ_RefreshPureExp,
    GemGift_Enable,
    Gamble_Enable,
    TopList_GetPlayerFail,
    OTHER_REFRESH_TowerInfo,
    ActivePetInfo,
    PetInfo,
    /// <summary>
    /// 请求其他玩家的宠物信息
    /// </summary>
    PetOtherInfo,
    getrankchallenge,/// <summary>请求排行榜数据</summary>

    OnShalou_Effect, /// <summary>杀戮系统连杀类的全屏特效</summary>

    //公会相关的事件
    Open_Guild_Member_UI,/// <summary>打开公会成员管理的UI</summary>
    Open_Guild_List_UI,/// <summary>打开公会列表UI</summary>
    Close_Guild_Member_UI,//顶掉成员UI
    Refresh_Guild_Member_UI,//刷新成员UI
    Refresh_Search_Guild_Frame,//刷新公会列表UI
    Refresh_Guild_Purpose,//刷新升级申请的公会要求
    Modily_Guild_Power_Succeed,//修改成功职位
    Guild_Member_Promotion,//公会成员被提升
    Guild_Member_Demotion,//公会成员被解除
    Refresh_Guild_List,//刷新公会主界面下的公会列表
    Blessing_Succeed,//祝福成功
    Open_Get_Blessing_UI,//打开获得祝福的界面
    Get_Blessing_Contribution_Succeed,//获得祝福成功
    Guild_Chat,//公会聊天
    Guild_Chat_Recode,//公会聊天记录
    Get_Guild_Rank,//打开获得公会排名的界面
    Guild_Donate_Succeed,//捐献成功
    Send_Guild_Message,//公会聊天发送消息
    Guild_Error,//公会错误通知
    WorldChat,//世界聊天事件

    Open_Guild_Activity_UI,//打开公会活动界面
    Refresh_Guild_Mission,//刷新公会任务信息
    Get_Guild_Mission_Reward,/// <summary>领取公会任务奖励</summary>
    Get_Guild_Gift,/// <summary>领取公会自身奖励</summary>

    Open_Guild_Store_UI,//打开公会商店
    Refresh_Guild_Store_Level,/// <summary>刷新公会商店等级 </summary>
    Refresh_Guild_Store_Item,/// <summary>刷新公会商店物品 </summary>

    Show_Guild_Active,/// <summary>显示公会活跃度动画 </summary>

    Guild_Sign,/// <summary>公会签到 </summary>
    Guild_Store_Buy_Item,/// <summary>公会商店购买物品状态 </summary>
    Refresh_Guild_Gift_State,/// <summary>刷新公会领取礼包状态 </summary>

    Get_Guild_Sign_Active_Gift_Succeed,/// <summary>领取签到活跃度礼包成功 </summary>

    Complete_Guild_Mission,/// <summary>完成公会任务 </summary>
    BranchMission_OpenFrame,/// <summary>打开战功奖励主界面 </summary>

    Get_GuildMemberList,

    Update_Guild_Active,/// <summary>公会活跃度更改</summary>
    Update_Guild_Duty,/// <summary>公会职务更改</summary>

    Guild_Message,/// <summary>公会弹出公告</summary>
    Up_Guild_Gold, /// <summary>公会获得资金</summary>
    Guild_Combat,/// <summary>公会战</summary>
    Guild_Skills,/// <summary>公会技能</summary>
    
    //物语
    Angell_Combat,/// <summary>物语战斗</summary>
    Angell_Error,/// <summary>物语战斗</summary>

    //战利品（杀戮）
    SkillOperate_Return = 201,/// <summary>杀戮成功</summary>
    /// <summary>
    /// This is 202, one after the pinned SkillOperate_Return = 201. Angell_Error above is 184, so
    /// 185 to 196 name no event.
    /// </summary>
    SkillOperate,/// <summary>请求物品分配</summary>


    /// <summary>
    /// ClientPingTooLong is pinned to 197, so the run covers 197 to 200, with PayforAsk__ at 200.
    /// SkillOperate_Return (201) and SkillOperate (202) are declared above but come next in value,
    /// and Get_GuildOnLineMember is pinned to 203. A member added anywhere from here to PayforAsk__
    /// makes two events share 201, and C# accepts duplicate enum values without error.
    /// </summary>
    ClientPingTooLong = 197,/// <summary>玩家网络延迟超过ping值设定。</summary>
    ClientPingMsg,/// <summary>显示网络延迟</summary>
    ClientErrorMsg,/// <summary>网络错误，请重新联系</summary>

    PayforAsk__,
    /// <summary>
    /// Pinned to 203 to step over the 201 and 202 held by SkillOperate_Return and SkillOperate. The
    /// members after it count on to UpdateServerTime = 212.
    /// </summary>
    Get_GuildOnLineMember = 203,
    /// <summary>
    /// 客户端战斗事件，客户端处理动画
    /// </summary>
    Sidekick_Event,
    Load_event,
    GetGuildCastleList,
    SetFangshouRole,
    GetGuildCastleGift,
    GetFangshouRoleList,
    IsOpenGuildCastle,
    GetTop1Name,
    UpdateServerTime,
};

public enum HotchpotchTimeType
{
	allDay,		//全天
	hourType,    //格式为24小时中的小时
    /// <summary>
    /// Days run 1 for Monday to 7 for Sunday. System.DayOfWeek has Sunday as 0 and Saturday as 6,
    /// so its values need converting before they are compared with these.
    /// </summary>
    weekDayType // 1-7表示周一到周日
};

/// <summary>
/// Frame ids are mostly implicit, with pinned values in between. The values 3, 14, 15, 21, 22, 26
/// to 29, 32, 34, 42, 55 and 94 name no frame.
/// </summary>
public enum ID_FRAME
{
    ID_NONE,
    ID_ROLE_FRAME,
    ID_PACKAGE_FRAME,
    ID_DETIAL_FRAME = 4,
    ID_NPC_FRAME,
    ID_SKILL_BASE_FRAME,
    ID_FUWEN_FRAME,
    ID_STRENGHT_LEVEL_FRAME,
    ID_STRENGHT_LEVEL_DETIAL_FRAME,
    ID_CATCH_SOUL_FRAME,
    ID_SOUL_STONE_FRAME,
    ID_SOUL_STONE_BAG_FRAME,
    ID_SOUL_SHOP_FRAME,

    ID_FUWEN_BAG_FRAME = 16,
    ID_ITEM_FUWEN_FRAME,
    ID_ITEM_FUWEN_OPEN_FRAME,
    ID_SPLIT_BAG_FRAME,
    ID_SPLIT_FRAME,

    ID_TRAINNING_FRAME = 23,
    ID_LOGIN_FRAME,
    ID_USER_AUTHOR_FRAME,

    ID_FUBEN_FRAME = 30,
    ID_STORE_FRAME,//内部购买道具
    ID_FUBEN_DETIAL_FRAME = 33,
    ID_FUBEN_SCORE_FRAME = 35,
    ID_FUBEN_DEAD_FRAME,
    ID_MUTI_PLAYER_FUBEN_FRAME,
    ID_CREATE_FUBEN_FRAME,
    ID_MUTI_PLAYER_FUBEN_TIP_FRAME,
    ID_TITLE_FRAME,

    ID_INSERT_FRAME = 41,

    ID_COMPOUND_FRAME = 43,
    ID_SOCIAL_FRAME,
    ID_ACTION_FRAME,
    ID_HELP_FRAME,
    ID_CHALLENGE_FRAME,//提升界面
    ID_EXCHAGE_FRAME,
    ID_SYS_SET,
    ID_LOTTERY_FRAME,
    ID_TARGET_FRAME,
    ID_TOURNAMENT_FRAME,
    ID_TOURNAMENT_STATUS,
    ID_HEROLIST_FRAME,
    ID_TOURCOPY_FRAME = 56,

    /* begin 异界主宰 */
    ID_LOOTMINE_FRAME = 57,
    ID_VIP_FRAME,
    ID_MINE_DES_FRAME,
    /* end */


    ID_REALLY_CITY_MAIN_FRAME = 60,
    ID_REALLY_FUBEN_MAIN_FRAME,
    ID_REALY_GUIDER_MAIN_FRAME,

    ID_CHALLENGE_STATUS_FRAME = 63,
    ID_CHALLENG_LIST_FRAME,

    ID_ORANGE_LEVELUP_FRAME = 65, //装备升级

    ID_ORANGLE_STORE_FRAME = 66,

    ID_CHALLENGE_WIN_FRAME = 67,
    ID_CHALLENGE_DES_FRAME = 68,

    ID_ROB_TREASURE_BOX_FRAME = 69,
    ID_ROB_TREASURE_BOX_DES_FRAME = 70,

    ID_TREASURE_FRAME = 71,

    ID_MESSAGE_FRAME = 72,//消息盒子

    ID_DIMAND_STORE_FRAME = 73,//宝石商店

    ID_NPC_MAP_FRAME = 74,

    ID_RECHARGER_FRAME = 75,//充值

    ID_VIP_GIFT_FRAME = 76,//vip成长礼
    ID_SERVICE_ACTION_FRAME = 77,
    ID_ANOUNCEMENT_FRAME = 78,//公告

    ID_REFRESH_EQ_FRAME = 79, // 装备洗练

    ID_DRAWING_FRAME = 80, // 图纸打造

    ID_RECHARGE_GIFT_FRAME = 81,//充值特惠

    ID_WORLD_TREE_FRAME = 82,

    ID_RESOURCE_LOADING_FRAME = 83,     // 资源加载进度条提示

    ID_RANDOM_COPY_FRAME = 84,// 随机活动

    ID_POWERFULL_WAY_FRAME = 85,// 强化之路

    ID_PAYMENT_FRAME = 86,//支付方式

    ID_EXCHANGE_CODE_FRAME = 87,// 兑换码页面

    ID_DIMAND_MACHINE_FRAME = 88,// 钻石抽奖

    ID_TOTAL_RANK_FRAME = 89, //总排名

    ID_BAG_CONTENT_FRAME = 90,

    ID_WING_FRAME = 91, // 飞翼

    ID_WING_STRENGTH_FRAME = 92, // 飞翼升级

    ID_BUY_ITEM_FRAME = 93, //NPC间商店购物

    ID_ITEM_SELECT_FRAME = 95,//物品选择

    ID_TORTCHHOTCH_FRAME = 96,//聚灵鼎

    ID_SECOND_FRAME = 97, //只有合成道具 装备提醒

    ID_MALL_FRAME = 98,  //商城页面

    ID_USE_ITEM_FRAME = 99, //使用道具

    ID_DAILY_AWARD_FRAME = 100,//每日抽奖

    ID_LOGIN_GIFT_FRAME = 101,//7天礼包

    ID_LOGIN_GIFT_DES_FRAME = 102,

    ID_WING_FEATHER_FRAME,
    ID_WING_BAG_FRAME,


    /// <summary>
    /// 105 is also the value the implicit run reaches here, since ID_WING_BAG_FRAME is 104. A frame
    /// added between ID_LOGIN_GIFT_DES_FRAME = 102 and this line collides with it.
    /// </summary>
    ID_AION_CHOOSE_FRAME = 105,// 永恒之塔选择难度

    ID_AION_FRAME,// 永恒之塔副本
    ID_AION_DES_FRAME,// 永恒之塔副本描述
    ID_AION_STATUS_FRAME,// 永恒之塔副本状况

    ID_INHERIT_FRAME, /// 继承

    ID_USER_COMMIT_FRAME, //进入游戏公告

    ID_WORLD_BOSS_DESC_FRAME, /// 世界BOSSBUFF描述
    ID_WORLD_BOSS_FUBEN_FRAME,

    ID_AION_FUBEN_FRAME, /// 永恒之塔副本

    ID_COMMENT_FRAME, /// 登陆后评论游戏

    ID_LANGUAGE_CHOOSE_FRAME,/// 语言选择界面

    ID_FACEBOOK_SHARE_FRAME, ///facebook分享界面
    ID_SINA_SHARE_AND_INVITE_FRAME, /// 新浪微博或者OpenFeit邀请界面

    ID_FRIENDS_AWARD_FRAME, /// 朋友们的奖励

    ID_AWARD_PUBLISH_FRAME,     /// 奖励发布界面

    ID_PET_ATTRIBUTE_FRAME, // 宠物属性面板

    ID_PET_TRAIN_FRAME,//宠物培养

    ID_DEBRIS_ACTIVITIES_FRAME,//宝箱玩法

    ID_MOBILE_AWARD_FRAME,//手机绑定奖励

    ID_PET_INHERIT_FRAME, //宠物继承

    ID_PERSON_FIGHT_FRAME,

    ID_ATTR_ADD_FRAME,

    ID_PET_AVATAR_FRAME,

    ID_PET_BAG_FRAME, // 宠物背包

    ID_PET_SKILL_UPDATE_FRAME, // 宠物技能面板

    ID_EDIT_NAME_FRAME, //改名界面

    ID_PET_INHERIT_DESC_FRAME, /// 宠物继承描述界面
    ID_PET_TRAIN_DESC_FRAME, /// 宠物培养描述界面

    ID_OTHER_PET_INFO_FRAME,  /// 查看别人的宠物

    ID_SOUL_STONE_UPDATE_FRAME, // 英魂生成器

    ID_BRAVEMAN_RANK_AWARD_FRAME, /// 勇士榜发奖

    ID_PLATFORM_PRIVILIGES_FRAME,  /// 平台特权界面
    ID_SELECT_ROLE_FRAME,           /// 选择角色

    ID_MYROLE_FRAME, ///角色

    ID_GUILD_LIST_FRAME,   //公会列表
    ID_CREATE_GUILD_FRAME,  //创建公会
    ID_SEARCH_GUILD_FRAME,  //查找公会
    ID_GUILD_MEMBER_LIST_FRAME, //公会管理成员界面
    ID_UP_JOIN_GUILD_COND_FRAME, //更新入会条件
    ID_UP_GUILD_PURPOSE_FRAME,   //编辑公会宗旨
    ID_GUILD_DONATE_FRAME,       //公会上交金钱

    ID_FASHION_AVATAR_FRAME,     /// 时装商店模型界面
    ID_FASHION_ARMOIRE_FRAME,    /// 时装衣柜
    ID_FASHION_INTENSIFY_FRAME,  /// 时装强化
    ID_FASHION_INSET_FRAME,      /// 时装镶嵌 

    ID_GET_GUILD_BLESSING_FRAME,    //请求公会祝福
    ID_GUILD_BLESSING_RULE_FRAME,   //公会祝福规则

    ID_GUILD_ACTIVITY_REAME,   //公会活跃规则

    ID_GUILD_STORE_FRAME,       //公会商店

    ID_SIMPLE_RANK_FRAME,        //抽屉的实时排名

    ID_REFRESH_AVATAR_FRAME,     /// 镶嵌替换界面

    ID_OTHER_GUILD_LIST_FRAME,   //其他公会玩家公会旗帜界面
    ID_GUILD_MEMBER_FRAME,       //其他会员信息界面

    ID_GUILDPK_SEASON_AWARD_FRAME, /// 公会PK赛季奖励界面

    ID_GUILD_SKILL_MENU_FRAME,     /// 技能选择界面    
    ID_PERSONAL_SKILL_FRAME,    /// 个人技能界面

    ID_ACTIVITY_CENTER_FRAME,/// <summary>活动大厅界面</summary>
    
    ID_SINGLE_PACKS_FRAME,/// <summary>单人材料介绍</summary>
    ID_ACTIVITY_RULE_FRAME,/// <summary>添加活动内屏幕</summary>

    ID_MULTI_PACKS_FRAME,

    ID_LOGIN_PET_FRAME,
    ID_UP_ROLE_NICKNAME_FRAME,/// <summary>修改角色昵称</summary>
    IN_PET_TUNSHI_FRAME,///宠物吞噬吞噬界面
    ID_WISHING_TREE_FRAME,///许愿树面板
    ID_WISHING_SCORE_STORE_FRAME,///许愿积分商店

    ID_DAILY_REGISTER_FRAME,

    ID_GUILD_COMBAT_FRAME,

    ID_NEW_FUBEN_FRAME,
    ID_NEW_FUBEN_FRAME_ELEM,/// 新版副本界面

    ID_ARCHANGE_FRAME,

    ID_ANGELLSHOP_FRAME,

    ID_SkillFocus_FRAME,/// 刷新天赋

    ID_COPY_GIFT_FRAME,//副本奖励界面

    ID_PET_TUJIAN_FRAME,/// 宠物图鉴

    ID_GEM_CONVERSION_FRAME,/// 宝石弹窗转换界面
    ID_GEM_BAG_FRAME,//宝石背包

    ID_MonthCards_FRAME,/// 月卡界面

    ID_ASSISTANT_PK_FRAME, /// 雇佣界面
    ID_AID_INSTRUCTION_FRAME,/// 雇佣说明界面

    ID_GUILD_MONSTER_RANK_FRAME,/// 公会守护兽排行界面

    ID_GUILD_WAR_FRAME, /// 公会战界面

    ID_MAKE_RICE_DUMPLING_FRAME,/// 做粽子界面
    ID_WordEXCHANGE_FRAME,/// 万圣节兑换界面

    ID_JEWELRY_STRENGTH_FRAME,/// 饰品强化，主界面
    ID_JEWELRY_ADVANCED_FRAME,/// 饰品进阶，主界面
    ID_JEWELRY_MERGE_LIST_FRAME,/// 饰品赋予，主界面
    ID_JEWELRY_STRENGTH_DETIL_FRAME,/// 饰品属性，主界面

    ID_ORNAMENTSBOX_FRAME,/// 饰品背包

    ID_TREASUREAMAZSTORE_FRAME,/// 夺宝商店界面

    ID_GRAIL_FRAME,/// 盛杯界面
    ID_SET_ACCOUNT_FRAME,
    ID_HolyGrail_Frame,
    /// <summary>
    /// 197 follows directly on ID_HolyGrail_Frame, which reaches 196 by counting up from
    /// ID_AION_CHOOSE_FRAME = 105. A frame inserted between those two takes 197 as well and shares
    /// it with this one.
    /// </summary>
    ID_NorthAmerica_Frame = 197 ,/// 北美福利界面

    ID_NORTHERNAMERICA_FRIENDINVITE_FRAME,//北美界面

    ID_NORTHERNAMERICA_FACEBOOKDES_FRAME,

    ID_GUIDUI_FRAME,

    ID_ITEMFUWEN_FRAME = ID_ITEM_FUWEN_FRAME,
};

public enum ITEM_UPDATE_TYPE
{
    ITEM_UPDATE_TYPE_NONE = 0,
    ITEM_UPDATE_TYPE_UPEQUIP,
    ITEM_UPDATE_TYPE_PICKUP,
    ITEM_UPDATE_TYPE_BUY,
    ITEM_UPDATE_TYPE_CATCHSOUL,
    ITEM_UPDATE_TYPE_DUIHUAN,
    ITEM_UPDATE_TYPE_USEITEM,
    ITEM_UPDATE_TYPE_GAMBLE,
    ITEM_UPDATE_TYPE_MISSION,
    ITEM_UPDATE_TYPE_LIBAO,
    ITEM_UPDATE_TYPE_PULLOUTGEM,
    ITEM_UPDATE_TYPE_COMBIE,
    ITEM_UPDATE_TYPE_CLEANOUT,
    ITEM_UPDATE_TYPE_PRODUCEEQUIP,
    ITEM_UPDATE_TYPE_UPDATE_SEAL,    
    ITEM_REDUCE_TYPE_USEITEM,
    ITEM_REDUCE_TYPE_UPEQUIP,       // 装备强化扣除材料
    ITEM_REDUCE_TYPE_COMBIE,// 只减少材料
    ITEM_REDUCE_TYPE_DROP,      
    ITEM_REDUCE_TYPE_SELL,
    ITEM_REDUCE_TYPE_FENJIE,
    ITEM_REDUCE_TYPE_XIANGQIAN,
    ITEM_REDUCE_TYPE_REFRESH,
    ITEM_REDUCE_TYPE_PRODUCEEQUIP,  // 图纸军备消耗材料
    ITEM_REDUCE_TYPE_ENTERCOPY,     // 副本购买道具
    ITEM_REDUCE_TYPE_INHERIT,
    /// <summary>
    /// This is 26 and comes after the reduction block (15 to 25). Gains and reductions therefore
    /// cannot be told apart by one value threshold.
    /// </summary>
    ITEM_UPDATE_TYPE_Uplevel,/// <summary>装备升级</summary>
};


/// <summary>
/// 公会技能类型
/// </summary>
public enum GuildSkillType:byte
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of a GuildSkillType field matches no member.
    /// </summary>
    oneSkill =1,
    allSkill,
    titleSkill,
};

/// <summary>
/// 怪物的状态
/// </summary>
public enum GuardType
{
    Normal,//常规
    Defeated,//已击败
    InBattle,//战斗中
};

/// <summary>
/// 礼物领取状态
/// </summary>
public enum GiftStatus
{
    /// <summary>
    ///条件不满足
    /// </summary>
    Gift_None = 0,
    /// <summary>
    /// 条件满足
    /// </summary>
    Gift_CanGet,
    /// <summary>
    /// 已经领取
    /// </summary>
    Gift_Got,
    Gift_IsIneligible = Gift_None,
    GiftStatus_Completed = Gift_CanGet,
    GiftStatus_Collected = Gift_Got,
};

/// <summary>
/// 礼物类型
/// </summary>
public enum GiftType
{
    GiftType_None = 0,
    GiftType_Money,
    GiftType_Gem,
    GiftType_SoulSplinter,
    GiftType_Spirit,
    GiftType_Energy,
    GiftType_Exp,
    GiftType_Peerage,
    GiftType_CourageMedal,
    GiftType_GamePoint,
    GiftType_VIPPoint,
    GiftType_IC,
    GiftType_PureStone,
    GiftType_ArenaPoint,
    /// <summary>
    /// This is 14, one past GiftType_ArenaPoint. Kinds added above it keep it equal to the number
    /// of values counted from 0.
    /// </summary>
    GiftType_Max,
};

/// <summary>
/// 常量类型
/// </summary>
public enum GameDefineNum
{
    /// <summary>
    /// Slots count from 0 in declaration order. Reordering or inserting above the pinned 146
    /// renumbers every later tuning constant up to GameDefine_GuildMonsterUIIconID.
    /// </summary>
    GameDefine_AC_Reduce,			    //物理防御减免公式参数
    GameDefine_Cri_Count,			    //暴击率
    GameDefine_Dodge_Count,			    //闪避
    GameDefine_Cri_Multiple,		    //暴击倍数
    GameDefine_Damage_ReduceMax,			//最大生效减免伤害
    GameDefine_Damage_Reduce,			//减免系数
    GameDefine_ContinueAttack_Rate,     //可以连击的倍率
    GameDefine_SoulUpdate_Cost,			//英魂突破消耗
    GameDefine_SoulUpdate_Num,		    //英魂突破消耗材料
    GameDefine_SealRefresh_CostEnergy,	//符石刷新消耗能量
    GameDefine_SealRefresh_CostMoney,   //符石刷新消耗游戏币
    GameDefine_Disenchant_Seal,			//符石分解公式
    GameDefine_Disenchant_Item,		    //物品分解公式
    GameDefine_SkillTrainning_Cost,		//技能修炼消耗
    GameDefine_SkillTrainning_Spirit,	//技能修炼公式
    GameDefine_ArenaEnd_Gold,           //战场
    GameDefine_ArenaEnd_Peerage,        //战场
    GameDefine_SceneChange_TipNum,      // 切场景弹窗提示次数

    GameDefine_Exchange_Conf, ///兑换次数


    GameDefine_SealRefresh_CostGem,	//符石刷新消耗宝石

    GameDefine_Chest_AvoidCostGem,       /// 宝箱免费刷新消耗宝石
    GameDefine_Chest_BuyChestCostGem,   /// 宝箱一键购买消耗宝石
    GameDefine_Chest_QuickGetCostGem,   /// 宝箱开启需要消耗宝石
    GameDefine_Chest_GetItemCostGem,   /// 获取宝箱内物品需要消耗宝石

    GameDefine_Gamble_CostGem, //转盘消耗宝石
    GameDefine_FirstPay_GiftID, //首次充值礼包ID
    GameDefine_WorldTree_Nums,      /// 世界杯活动火种的总数
    GameDefine_Potion_Time,         //药剂间隔时间


    GameDefine_Exchange_Cost, ///金币兑换宝石

    GameDefine_BuyGP_Cost, //付费购买游戏勋章
    GameDefine_BuyMultiTime_Cost, //付费购买多人副本次数

    GameDefine_MaxLv,

    /* begin 异界主宰 */
    GameDefine_PureStone,
    GameDefine_WingsItem,
    GameDefine_CopyCleanoutCost,
    /* end */

    /// <summary>跨服竞技场中用灵魂币换查看其他玩家属性消耗宝石</summary>
    GameDefine_ArenaEnd_AP, 

    GameDefine_Seal_OpenLv, /// 开放符石的等级

    GameDefine_Peerage_CostandAdd, /// 魔法阵

    /// <summary>
    /// 兑换里面的暴击参数
    /// </summary>
    GameDefine_Exchange_CriticalMultiple, 
    GameDefine_Exchange_CriticalChance, 

    GameDefine_KillBoss_Gift, /// 杀死BOSS额外奖励 
    GameDefine_InheritEq_Cost, /// 装备继承花费

    GameDefine_Praise_Coef, /// 赞扬系数
    GameDefine_Pet_SkillSlot, /// 宠物技能位置
    GameDefine_Pet_ProxNQua, /// 概率区间
    GameDefine_Pet_InheritPet, /// 宠物继承   
    /// <summary>
    /// 宠物跨服资格
    /// </summary>
    GameDefine_Pet_RankChallenge,

    GameDefine_LayerWard, /// 提升等级获得宝石
    GameDefine_LoveUp_Up, ///增加亲密度
    GameDefine_BeInvited_RewardandLv, // 被邀请玩家的新手奖励和等级
    GameDefine_InvitPlayer_Reward, // 邀请奖励
    GameDefine_Feather_Items, ///羽毛形象对应ID

    GameDefine_YaoQing, ///新浪微博分享宝石奖励
    GameDefine_YaoQing_mobile,///移动端分享宝石奖励


    GameDefine_PetHurt_Percent,///宠物自身伤害百分比
    GameDefine_RankChallenge_Open,//宠物跨服识图开放时间
    GameDefine_RankChallenge_Static,//宠物跨服识图开放时间


    GameDefine_Gebulin_Maze_Count, ///哥布林打孔开放等级

    GameDefine_Gebulin_Open, ///头上显示物语宠物的等级


    GameDefine_Maze_Open, ////哥布林打孔开放等级

    GameDefine_PVP_USER_COUT,////领取物品参与需要的最小人数

    GameDefine_Power_Check,//战斗力提示的间隔

    ////公会相关
    GameDefine_Guild,/// 公会建造消耗
    GameDefine_Catch_Free,/// 免费追捕Boss次数
    GameDefine_Guild_Blessing,/// 公会求祝福值上限
    GameDefine_GuildDonationShareRatio,/// 公会分享申请时贡献
    GameDefine_GuildDonationGem,/// 公会捐献申请时贡献
    GameDefine_GuildUpgradeProbability,//公会一级数量概率
    GameDefine_GuildTaskNeedGem,//公会任务重置消耗篮钻数量
    GameDefine_GuildGiftID,//公会每日奖励礼包儿ID
    GameDefine_GuildTaskRings,//公会任务组发布次数
    GameDefine_ShiLianOperation,//试练装备强化
    GameDefine_ZhufuRelate,//祝福相关
    GameDefine_Freshequip_Value,//装备赞扬次数
    GameDefine_Freshequip_Cost,//洗炼装备刷新消耗
    GameDefine_Freshequip_Item,//洗炼装备刷新消耗物品
    GameDefine_Freshequip_Add,//刷新装备赞扬成长值

    //公会商店属性升级消耗
    GameDefine_GuildStoreUpgrade,/// 公会
    GameDefine_GuildStoreLevel1,
    GameDefine_GuildStoreLevel2,
    GameDefine_GuildStoreLevel3,
    GameDefine_GuildStoreLevel4,
    GameDefine_GuildStoreLevel5,
    GameDefine_GuildActivity,/// 公会活动加的贡献度
    GameDefine_GuildActivityGift,/// 公会活动连续7天参与
    GameDefine_GuildSignGift,/// 公会签到完成礼包
    GameDefine_WingOpenLv, /// 翅膀打开的玩家等级
    GameDefine_GuildStoreItemNum, /// 公会商店物品个数
    GameDefine_ChallengeDoubleCost, /// 物语匹配完成扫荡，重抽一次奖励的费用
    GameDefine_GuidBattle_Time,///公会活动开启时间
    GameDefine_GuildOpenBoss,/// 公会战boss开放时间
    GameDefine_GuildPKBuff,///公会战增加的buff
    GameDefine_GuildCombatSettlement,//公会战奖励 建设度
    GameDefine_GuildCombatLevel,//公会战奖励 几率
    GameDefine_GuildCombatScale,//公会战奖励 规模
    GameDefine_GuildCombatWeekGiftLevel,//公会战奖励 几率 周
    GameDefine_GuildCombatWeekGiftScale,//公会战奖励 规模 周
    GameDefine_GuildCombatTime,//公会战开启时间
    GameDefine_GambleOpenVIPLevel, //发现转盘开启VIP等级
    GameDefine_PetModelID,//宠物模型ID
    GameDefine_PetDefaultExp,
    GameDefine_PetExpPercent,//经验系数
    GameDefine_Pet_ShouHuOpenLevel,/// 宠物守护开放等级
    GameDefine_Pet_ShouHuOpenType,/// 宠物守护开放开服时间
    GameDefine_Pet_ZiZhiYao_Sort,/// 宠物培养资质药个数
    GameDefine_Pet_ZiZhiYao_Number,/// 宠物培养资质药加值
    GameDefine_Pet_ZiZhiYao_QuJian,/// 宠物培养资质药范围
    GameDefine_GuildCombat_JiChuFen,/// 公会战基础分
    GameDefine_GuildCombat_ZengFuFen,/// 公会战增幅分
    GameDefine_GuildCombat_LianShenFen,/// 公会战连杀分
    GameDefine_GuildCombat_ClearCombatCount,/// 扫荡所需的次数
    GameDefine_EnterExpcopy_Time,/// 经验之树进入间隔
    GameDefine_SaodangYingxiongcopy,// 扫荡“英雄”副本的时间的数值
    GameDefine_Angell_DayCombatCount,/// 每日物语效果练习次数
    GameDefine_Angell_BuyCountGem,/// 购买物语效果练习次数所需消耗的宝石数量
    GameDefine_Angell_ResetTime,/// 物语WillTime
    GameDefine_Angell_Gift,/// 物语礼包ID  
    GameDefine_Angell_MoXing,/// 物语战斗世界Boss场景模式    
	GameDefine_AngellShop_Refresh,///物语商店que
    GameDefine_OpenRoleSkillUILevel, ///打开角色技能UI等级开放
    GameDefine_Angell_ClearTimeGem, /// 物语瞬时所需宝石数量
    GameDefine_AngellShop_OpenLvLimit ,///物语商店开放等级限制

    GameDefine_SkillBook_Exchange,///技能书兑换
    GameDefine_LevelUP_Gamepont,/// 英雄升级赠送gp
    GameDefine_VipGiftLimit,/// Vip包限制购买的玩家数量
    GameDefine_FirstSkillPoint,//宠物技能初始点
    GameDefine_SealOpenSlotCost,/// 开启孔消耗的宝石
    GameDefine_CoolingTime, /// 公会冷却时间
    GameDefine_PetSkillOPenLevel,//进化后宠物技能开启等级
    GameDefine_UseSkill_MinMPValue, ///< 释放技能时需要的最小MP消耗值
    GameDefine_DontPushMessageInLimitTime,/// 公会商店购买金钱时候的限制

    GameDefine_MakeClassUseItem,/// 制作系统使用道具
    GameDefine_MakeClassLuck,/// 制作系统幸运值有效区间
    GameDefine_HelpBuyTime, /// 合成一键购买的间隔

    GameDefine_GuildMonsterLevelUpGift, /// 公会怪物升级奖励
    GameDefine_GuildMonsterMaxSecond, /// 最大等级下会掉 时间
    GameDefine_GuildMonsterTimes, /// 喂养增加下的次数
    GameDefine_GuildMonsterDownLevel, /// 掉几级
    /// <summary>
    /// This slot is 138 and the next member is pinned to 146, so 139 to 145 are unused. Up to seven
    /// slots can be added below this line without renumbering anything after it.
    /// </summary>
    GameDefine_GuildMonsterUIIconID, /// 公会原料界面图片名  =等级*10 加上 这个数字

    /// 节日活动宏
    GameDefine_GoldDropPos = 146,
    GameDefine_GoldDropSpeed,/// 落金币的时间间隔
    GameDefine_GoldDropID,

    GameDefine_HolePkMoney,///占坑人占领时造成的基础掉落
    GameDefine_HoleProtectAndRefreshTime,///占坑人受到保护的时间
    GameDefine_HoleMoneyRand,///占坑人造成的掉落编号
    GameDefine_HoleGetWardTime,///圣夜挂机的领取间隔
    GameDefine_VIPXiLianCount,///vip装备洗练免费次数

    GameDefine_SignDayGem,
    GameDefine_MonthCardGetGem,
    /// <summary>
    /// This is 156, one past the highest slot. Because of the unused 139 to 145 it is not the
    /// number of named slots, which is 149.
    /// </summary>
    GameDefine_Max,
};

/// <summary>
/// 引导界面类型
/// </summary>
public enum GuidUIType
{
    ArenaUI,
    RoleFirstCreated,
    Fuben,
    Skills,
    Training,
    EquipmentStrengthen,
    Pet,
    Crafting,
    Socket,
    Runes,
};

public enum HandleType
{
    /// <summary>
    /// This is zero, so a default HandleType means no handling.
    /// </summary>
    TYPE_NOTHING,       //  不处理
    TYPE_SELL,         //  出售
    TYPE_DISENCHANT,  //  分解
}

/// <summary>
/// One value can act as a JSON array through IList or a JSON object through IOrderedDictionary,
/// which keeps keys in insertion order and also allows access by index. The Is* properties and
/// GetJsonType tell which kind it currently holds.
/// </summary>
public interface IJsonWrapper : System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.IDictionary, System.Collections.IList, System.Collections.Specialized.IOrderedDictionary
{
    bool IsArray
    {
        get;
    }
    bool IsBoolean
    {
        get;
    }
    bool IsDouble
    {
        get;
    }
    bool IsInt
    {
        get;
    }
    bool IsLong
    {
        get;
    }
    bool IsObject
    {
        get;
    }
    bool IsString
    {
        get;
    }

    bool GetBoolean();
    double GetDouble();
    int GetInt();
    /// <summary>
    /// IsInt and IsLong are separate, so an integer held as long is read through GetLong and one
    /// held as int through GetInt.
    /// </summary>
    JsonType GetJsonType();
    long GetLong();
    string GetString();

    void SetBoolean(bool val);
    void SetDouble(double val);
    void SetInt(int val);
    void SetJsonType(JsonType type);
    void SetLong(long val);
    void SetString(string val);

    string ToJson();
    void ToJson(JsonWriter writer);
}
