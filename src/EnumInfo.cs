/// <summary>
/// Implicit values: CreateGame is 0, JoinGame 1, JoinRandomGame 2.
/// </summary>
internal enum JoinType  
{  
    CreateGame,  
    JoinGame,
    JoinRandomGame
}  

/// <summary>
/// Codes are explicit and run 0 to 29 without gaps. A new code would take 30 so that no existing
/// number shifts.
/// </summary>
public enum MPETypes
{
    /// <summary>
    /// JOIN_ROOM_OK is 0, so a default MPETypes value reads as this code.
    /// </summary>
    JOIN_ROOM_OK            = 0,
    PLAYER_JOIN             = 1,
    PLAYER_LEAVE            = 2,
    ETNER_MAP               = 3,
    ROOMLIST_CHANGED        = 4,
    ROLELIST_CHANGED        = 5,
    CREATE_ROOM_OK          = 6,
    AUTH_OK                 = 7,
    AUTH_FAIL               = 8,
    DISCONNECT              = 9,
    NETWORKERROR            = 10,
    NO_ACCOUNT              = 11,
    ENTER_GAME              = 12,
    GET_ROLE_INFOR          = 13,
    CREATE_ROLE_NAME_EXIST  = 14,
    ENTER_SINGLE_COPY       = 15,
    CREATE_ROLE             = 16,
    ENTER_MUTI_COPY         = 17,
    CREATE_ROLE_SUCCESS     = 18,
    ROLE_INFO_ERROR         = 19,
    ROLE_INFO_NONE          = 20,
    GetRandomName           = 21,
    CREATE_ROLE_NAME_ERROR  = 22,
    ENTER_BOSS_ROOM         = 23,
    CONNECT_SERVER_TIMEOUT  = 24,
    SERVER_CLOSE            = 25,
    ENTER_GUILD_BOSS_ROOM_EV = 26,
    CREATE_ROLE_FIRST_DEAL  = 27,
    ENTER_GUILD_MONSTER_ROOM = 28,
    ENTER_GUILD_GUARD_ROOM = 29,
}

/// <summary>
/// LOGIN_NONE is 0; LOGIN_AUTHOR and LOGIN_ENTER take 1 and 2.
/// </summary>
public enum LOGIN_STATE { LOGIN_NONE =0, LOGIN_AUTHOR, LOGIN_ENTER}

/// <summary>
/// Byte error codes 1 to 7 are contiguous. OtherError sits apart at 20, leaving 8 to 19 free.
/// </summary>
public static class MatchTeamError
{
        internal const byte InTeamOrInSign = 1;//正在组队,将不能再组队.
        internal const byte NoInMainCity = 2;//不是在主城.不能进入
        internal const byte Refuse = 3;//队长或队员拒绝你进入

        internal const byte OffLine = 4;//对方不在线
        internal const byte FullTeam = 5;//队伍已经满员
        internal const byte NoTeamOrStart = 6;//队伍不存在了,或者正在进行中.无法在新加入玩家

        internal const byte NotEnoughTimes =7;//副本次数为0：Cannot enter

        internal const byte OtherError = 20;
}

/// <summary>
/// Byte keys for message operations, starting at 1.
/// </summary>
public static class Message_mType
{
    internal const byte MMType_GetMsg = 1;
    internal const byte MMType_ReadMsg = 2;
    internal const byte MMType_GetWard = 3;
}

/// <summary>
/// Byte keys 1 to 3; none uses 0.
/// </summary>
public static class Message_Value
{
    internal const byte MV_Op = 1;
    internal const byte MV_Value = 2;
    internal const byte MV_Param = 3;
}
//归属于同一个活动的信息集合
public static class NET_DYNAMIC_ACITIVE
{
    //活动号
    internal const byte ACTIVE_ID = 1;
    //奖励索引号
    internal const byte ACTIVE_REWARD_INDEX = 2;
    //奖励领取状态
    internal const byte ACTIVE_REWARD_STATUS = 3;
    //积分节点
    internal const byte ACTIVE_REWARD_STEP = 4;
    //奖励数量
    internal const byte ACTIVE_REWARD_NUM = 5;
    //奖励积分
    internal const byte ACTIVE_REWARD_JIFENG = 6;
}
/// <summary>
/// The starters increase: 0, 1, 100, 10000, 20000. They are declared as short, whose maximum is
/// 32767, so from PET_STARTER up there are 12768 values, 20000 through 32767.
/// </summary>
public static class MONSTERID_DEFINE
{
    internal const short WOLRD_BOSS = 0;
    internal const short NPC_STARTER = 1;
    internal const short NORMAL_MONSTER_STARTER = 100;
    internal const short SUMMON_MONSTER_STARTER = 10000;
    internal const short PET_STARTER = 20000;

}

/// <summary>
/// Byte keys 1 and 2, for the id and the star count.
/// </summary>
public static class NET_ActiveInfo_Star
{
    internal const byte NET_ActiveInfo_Id=1;
    internal const byte NET_ActiveInfo_Stars=2;
}

/// <summary>
/// Byte key 1 holds the id, then 2 to 4 hold three status values.
/// </summary>
public static class NET_ActiveInfo_Status
{
    internal const byte NET_ActiveInfo_id = 1;
    internal const byte NET_ActiveInfo_Status1 = 2;
    internal const byte NET_ActiveInfo_Status2 = 3;
    internal const byte NET_ActiveInfo_Status3 = 4;
}

/// <summary>
/// Keys run 1 to 15 with no gaps. CURID is the only one noted as a single byte.
/// </summary>
public static class NET_GETSHILIANINFO
{
    internal const byte NET_SHILIANINFO_CURID = 1;//单独的当前波 byte
    internal const byte NET_SHILIANINFO_ALL = 2;  //结构整体
    internal const byte NET_SHILIANINFO_TIMES = 3;  //本次关卡免费的次数
    internal const byte NET_SHILIANINFO_ALL_ID = 4;
    internal const byte NET_SHILIANINFO_ALL_MAX = 5;
    internal const byte NET_SHILIANINFO_ALL_INDEX = 6; //记得刷新
    internal const byte NET_SHILIANINFO_FREE_REVIVE = 7;//消息报错可以使用免费复活0
    internal const byte NET_SHILIANINFO_FREE_RESTART = 8;//0可以使用免费重生
    internal const byte NET_SHILIANINFO_BUY_REVIVE = 9;//已经购买复活次数
    internal const byte NET_SHILIANINFO_BUY_RESTART = 10;//已经购买的重生次数
    internal const byte NET_SHILIANINFO_SKIPWAVE = 11;//本次已经使用的跳过次数,>要跳转的波
    internal const byte NET_SHILIAN_MSG_STARTROUND = 12;//如果上面有东西 表示通过  没有就是不是第一次进入
    internal const byte NET_SHILIAN_MSG_BUYTIMES = 13;//通知客户端 购买的次数输入和错误.
    internal const byte NET_SHILIAN_MSG_DOBULECHARGE = 14;//客户端购买充值的双倍.
    internal const byte NET_SHILIANINFO_MEDAL = 15;//试炼勋章
}
/// <summary>
/// Single key for the changed amount in a cost reply.
/// </summary>
public static class NET_COST_OPERATE_RETURN
{//主要用来保证货币的增加和付出经过服务器确认
    internal const byte ReturnCost = 1; //减少的或者增加的值
}

public static class NET_CHANGESOULPOS_TYPE
{
    internal const byte ChangeSoulPos = 1;
}

/// <summary>
/// The values are separate bits 1, 2 and 4, so an OR of them is unambiguous; for example, Gold |
/// Energy = 5. 3 is not assigned.
/// </summary>
public static class NET_COST_TYPE
{
    internal const byte CostType_Gold       = 1;
    internal const byte CostType_Dem        = 2;
    internal const byte CostType_Energy     = 4;
}

/// <summary>
/// Byte keys 1 to 3.
/// </summary>
public static class NET_COPYSTATEUPDATE
{
    internal const byte COPYSTATUS_ID       = 1;   // 副本id  
    internal const byte COPYSTATUS_LEVEL    = 2;   // 等级
    internal const byte COPYSTATUS_STAR     = 3;   // 星星
}

/// <summary>
/// Keys 1 to 13 with no gaps.
/// </summary>
public static class NET_COPY_CLEANOUT
{
    internal const byte COPY_CLEAN_COPYID       = 1;
    internal const byte COPY_CLEAN_MONSTERID    = 2;
    internal const byte COPY_CLEAN_DIS1FLAG     = 3;
    internal const byte COPY_CLEAN_DIS2FLAG     = 4;
    internal const byte COPY_CLEAN_MONSTERNUM   = 5;
    internal const byte COPY_CLEAN_NORMALITEM   = 6;
    internal const byte COPY_CLEAN_DISITEM      = 7;
    internal const byte COPY_CLEAN_SELLITEM     = 8;
    internal const byte COPY_CLEAN_GAINMONEY    = 9;
    internal const byte COPY_CLEAN_GAINGEM      = 10;
    internal const byte COPY_CLEAN_EXP          = 11;
    internal const byte COPY_DISMONEY           = 12;
    internal const byte COPY_SPRITER            = 13;
}

/// <summary>
/// Two keys, 1 and 2.
/// </summary>
public static class NET_COPY_ELITERESET
{
    internal const byte COPY_ELITE_COPYIDLIST       = 1;
    internal const byte COPY_ELITE_ACTIVESTATUS     = 2;
}

/// <summary>
/// Operation codes run 1 to 46 without gaps. As bytes they can grow to 255.
/// </summary>
public static class NET_COST_OPERATE
{
    internal const byte CostOperate_buyItem         = 1;
    internal const byte CostOperate_UpSoul          = 2;
    internal const byte CostOperate_RefreshEquip    = 3;
    internal const byte CostOperate_UpSkill         = 4;
    internal const byte CostOperate_ActiveSoul      = 5;
    internal const byte CostOperate_CatchSoul       = 6;
    internal const byte CostOperate_Disenchant      = 7;
    internal const byte CostOperate_RefreshFuwen    = 8;
    internal const byte CostOperate_OpenSealSlot    = 9;
    internal const byte CostOperate_InsertGem       = 10;
    internal const byte CostOperate_PullOutGem      = 11;
    internal const byte CostOperate_CombineGem      = 12;
    internal const byte CostOperate_Contribute      = 13;
    internal const byte CostOperate_GetLiBao        = 14;
    internal const byte CostOperate_BuyGamePoint    = 15;
    internal const byte CostOperate_RefreshChallage = 16;
    internal const byte CostOperate_ExchangeGold    = 17;
    internal const byte CostOperate_SellItem        = 18;
    internal const byte CostOperate_Gamble          = 19; // 豪赌

    internal const byte CostOperate_SellItemOnce    = 20; // 一键卖装
    internal const byte CostOperate_RefreshPk       = 21; // 竞技场刷新
    internal const byte CostOperate_OpenBagSlot     = 22;
    internal const byte CostOperate_UseItem         = 23;
    internal const byte CostOperate_PKFresh         = 24;

    internal const byte CostOperate_BuyStoneTimes   = 25;
    internal const byte CostOperate_GetVipWard      = 26;
    internal const byte CostOperate_GetVipEveryWard = 27;
    internal const byte CostOperate_ExchangeEquip   = 28;

    internal const byte CostOperate_UpEquip = 29; //直接升级装备需要钱
    internal const byte CostOperate_DropItem = 30; //丢弃物品
    internal const byte CostOperate_ExchangeSoulStone = 31; //兑换碎片
    internal const byte CostOperate_EliteCopyReset = 32;
    internal const byte CostOperate_BuyChestTime = 33;
    internal const byte CostOperate_UseChest = 34;
    internal const byte CostOperate_ChestReward = 35;
    internal const byte CostOperate_ProduceEquip = 36;
    internal const byte CostOperate_CombineRefreshStone = 37;
    internal const byte CostOperate_GainExp = 38;
    internal const byte CostOperate_BuyMultiTime = 39;
    internal const byte CostOperate_AddSocket = 40;
    internal const byte CostOperate_BuyCopyTimes = 41;
    internal const byte CostOperate_WorldCopyReward = 42;
    internal const byte CostOperate_WorldCopyBuff = 43;
    internal const byte CostOperate_DemonCount = 44;
    internal const byte CostOperate_freshequip_putin = 45;

    internal const byte CostOperate_OpenMonthCard = 46;
}

/// <summary>
/// Gift kinds 1 to 15 without gaps.
/// </summary>
public static class NET_COST_GETLIBAO_TYPE
{
    internal const byte LIBAO_Contribute                    = 1;
    internal const byte LIBAO_Assistant                     = 2;
    internal const byte LIBAO_Active                        = 3;
    internal const byte LIBAO_Login                         = 4;
    internal const byte LIBAO_PK                            = 5;
    internal const byte LIBAO_VIPWARD                       = 6;
    internal const byte LIBAO_VIP_EVERYDATE_WARD            = 7;
    internal const byte LIBAO_FIRST_PAYMENT                 = 8;
    internal const byte LIBAO_TOTAL_PAYMENT                 = 9;
    internal const byte LIBAO_SP_LOGIN                      = 10;
    internal const byte LIBAO_GUILD_SIGN                    = 11;
    internal const byte LIBAO_GUILD_ACTIVE                  = 12;
    internal const byte LIBAO_GUILD_COMBAT_DAY              = 13;
    internal const byte LIBAO_GUILD_COMBAT_WEEK             = 14;
    internal const byte LIBAO_GUILD_MONSTER_TIMEEND_GIFT    = 15;
}

/// <summary>
/// Four keys, 1 to 4.
/// </summary>
public static class NET_CHANGE_EQUIP
{
    internal const byte CHANGEEQUIP_SLOT        = 1;
    internal const byte CHANGEEQUIP_ITEMID      = 2;
    internal const byte CHANGEEQUIP_TYPE        = 3;
    internal const byte CHANGEEQUIP_SHOWFASHION = 4;
}

/// <summary>
/// Keys 1 to 8 with no gaps.
/// </summary>
public static class NET_CHAT
{
    internal const byte CHAT_CHANNEL    = 1;
    internal const byte CHAT_TARGET     = 2;
    internal const byte CHAT_CONTENT    = 3;
    internal const byte CHAT_RETURN     = 4;
    internal const byte CHAT_TYPE       = 5;
    internal const byte CHAT_EX_CONTENT = 6;
    internal const byte CHAT_EX_CONTENT_2 = 7;
    internal const byte CHAT_WHO_SAY    = 8;
}

/// <summary>
/// GUILD follows CHANNEL_ALL at 6 and, unlike the rest, has no CHANNEL_ prefix.
/// </summary>
public static class NET_CHAT_CHANNEL
{
    internal const byte CHANNEL_WORLD = 1;      // 世界
    internal const byte CHANNEL_AROAND = 2;     // 附近
    internal const byte CHANNEL_PERSONAL = 3;   //个人 密语
    internal const byte CHANNEL_SYSTEM = 4;     //系统
    internal const byte CHANNEL_ALL = 5;        // 所有频道同时显示
    internal const byte GUILD = 6;              // 公会
}

/// <summary>
/// Keys 1 to 22 without gaps.
/// </summary>
public static class NET_GETLOGININFO
{
    internal const byte NET_LOGININFO_LOGINGIF          = 1;
    internal const byte NET_LOGININFO_ACTIVE            = 2;
    internal const byte NET_LOGININFO_LOGINREWARDTIME   = 3;
    internal const byte NET_LOGININFO_VIPLEVELWARD = 4;
    internal const byte NET_LOGININFO_VIPEVERYDAYWARD = 5;
    internal const byte NET_LOGININFO_VIPEXP = 6;
    internal const byte NET_LOGININFO_MESSAGE_COUNT = 7;
    internal const byte NET_LOGININFO_FIRST_PAYMENTGIFT = 8; // 首次充值
    internal const byte NET_LOGININFO_VIP_GAINEXP = 9;
    internal const byte NET_LOGININFO_VIP_MultiCopyBuy = 10;
    internal const byte NET_LOGININFO_PureExp = 11;
    internal const byte NET_LOGININFO_PureStone = 12;
    internal const byte NET_LOGININFO_WingInfo = 13;
    internal const byte NET_LOGININFO_MultiCopy = 14;
    internal const byte NET_LOGININFO_HEROCOPY = 15;
    internal const byte NET_LOGININFO_TOTAL_PAYMENTGIFT = 16; //  累冲礼包
    internal const byte NET_LOGININFO_PUBLICDATA = 17;

    internal const byte NET_LOGININFO_TELEPHONE = 18;
    internal const byte NET_LOGININFO_PLATFORM = 19;
   internal const byte NET_LOGININFO_OPENFUWEN = 20;
    internal const byte NET_LOGININFO_GuildMissionReward = 21;
    internal const byte NET_LOGININFO_facebook_bind = 22; 
}

/// <summary>
/// Keys 1 to 16 are contiguous. The side comments give the wire type of each field: byte, long,
/// int, a 2-byte index, or a 2-byte size plus string.
/// </summary>
public static class NET_GETPK_INFO
{
    internal const byte NET_GETPK_INFO_SELF_INDEX       = 1;
    internal const byte NET_GETPK_INFO_OHTERS           = 2; // byte
    internal const byte NET_GETPK_INFO_OTHERS_ID        = 3; // long
    internal const byte NET_GETPK_INFO_OTHERS_NAME      = 4; // 2byte_size + string
    internal const byte NET_GETPK_INFO_OTHERS_LEVEL     = 5; // byte
    internal const byte NET_GETPK_INFO_OTHERS_INDEX     = 6; // 2byte
    internal const byte NET_GETPK_INFO_CANWARD          = 7; // byte // 战胜5名后可领奖
    internal const byte NET_GETPK_INFO_OTHERS_ROLETYPE  = 8; // byte // 角色类型，英灵界面显示用
    internal const byte NET_GETPK_INFO_POW              = 9; // int 战斗力

    internal const byte NET_GETPK_INFO_OTHER_SEX        = 10; // byte 性别 英灵界面显示用

    internal const byte NET_GETPK_INFO_LASTINDEX = 11;
    internal const byte NET_GETPK_INFO_SELF_Win = 12;
    internal const byte NET_GETPK_INFO_OTHER_Win = 13;
    internal const byte NET_GETPK_INFO_TIMES = 14;
    internal const byte NET_GETPK_INFO_TYPE = 15;
    internal const byte NET_GETPK_INFO_Remaintimes = 16;

}

/// <summary>
/// All values are explicit and run 0 to 28 without gaps. MONEY_GEM_JUANXIAN at 8 and
/// OTHER_OPERATE_JUANXIAN at 28 are separate members.
/// </summary>
public enum MONEY_GEM_TYPE
{
    MONEY_GEM_CLEANOUT      = 0,    // 一键清除魔石
    MONEY_GEM_GAMBLE        = 1,    // 竞技场豪赌
    MONEY_GEM_QIANGKUANG    = 2,    // 抢矿
    MONEY_GEM_LIBAO         = 3,    // 礼包
    MONEY_GEM_BUY           = 4,    // 购买
    MONEY_GEM_ACTIVE        = 5,    // 装备强化
    MONEY_GEM_REFRESH       = 6,    // 刷新装备
    MONEY_GEM_OPENSEALSLOT  = 7,    // 开启火纹
    MONEY_GEM_JUANXIAN      = 8,    // 捐献 // 此类型不使用
    MONEY_GEM_EXCHANGE      = 9,    // 钻石兑换  
    MONEY_GEM_COPY          = 10,    // 购买副本次数    
    MONEY_GEM_FUHUO         = 11,    // 复活   
    MONEY_GEM_PK            = 12,    // 竞技场次数上限
    MONEY_GEM_OPENBAGSLOT   = 13,    // 开启背包
    MONEY_GEM_PKREFRESH     = 14,    // 消除pk挑战次数
    //增加标签 15=power 战力直接提升
    MONEY_GEM_SHOWPOW       = 15,
    MONEY_GEM_REFRESH_HERO  = 16,  
    MONEY_GEM_SHILIAN  = 17,//试炼复活消耗元宝
    OTHERVALUE = 18,
    GOLD_TYPE = 19,
    ENERGY_TYPE = 20,
    SPLITER_TYPE = 21,
    SHENGWANG_EXP_TYPE = 22,
    SHENGWANG_LEV_TYPE = 23,
    SPIRIT_TYPE = 24,
    // 升级消耗英雄体验更多值，为了显示，更新一下这里。仅仅是UI显示
    OTHER_OPERATE_LEVELUP = 25,

    // 提升
    OTHER_OPERATE_UPSOUL = 26,

    OTHER_OPERATE_SKILLUP = 27,

    OTHER_OPERATE_JUANXIAN = 28,
}

/// <summary>
/// Default is 0, Bundle is 1.
/// </summary>
public enum LoadSceneAndResourceType
{
    Default,
    Bundle,
    /// <summary>
    /// Loading from the build's own scenes and resources, the mode that is not Bundle.
    /// </summary>
    Resource = Default
}

/// <summary>
/// Buy is 0 and Obtain is 1.
/// </summary>
public enum MonthType { Buy, Obtain }; // 月卡状态

/// <summary>
/// <para> 平台中心类型 </para>
/// <para> KPlatformCenterProfile 用户信息和账号安全界面 </para>
/// <para> KPlatformCenterForum 论坛 </para>
/// <para> KPlatformCenterGame 游戏中心 </para>
/// </summary>
public enum SelvaNexCenterType {SelvaNexCenterProfile, SelvaNexCenterForum, SelvaNexCenterGame}

// 昆仑台湾平台 绑定类型
public enum SelvaNex_BIND_PLATFORM { SelvaNex_Facebook , SelvaNex_Twitter, SelvaNex_GooglePlus }

// 昆仑台湾平台, 区域枚举
public enum SelvaNex_REGION {SelvaNex_REGION_US, SelvaNex_REGION_CN, SelvaNex_REGION_TC, SelvaNex_REGION_JP, SelvaNex_REGION_KR}

// 昆仑台湾平台, 服务器类型枚举， 沙箱, 生产 Sandbox , Production
public enum SelvaNex_SERVER_TYPE {SelvaNex_SANDBOX, SelvaNex_PRODUCTION}

/** Used only by Seltenor SDK on Android/iOS platform.
 *
 *  SelvaNexXPromotionPosition
 *
 *  This enum is used as parameters to notify seltenor SDK for where to put seltenor promotion area.
 */
public enum SelvaNexXPromotionPosition
{
    /// <summary>
    /// Top, Center and Bottom take 0, 1 and 2.
    /// </summary>
    SelvaNexXPromotionPositionTop,
    SelvaNexXPromotionPositionCenter,
    SelvaNexXPromotionPositionBottom
};

/** Used only by Seltenor SDK on Android/iOS platform.
 *
 *  SelvaNexCalendarUnit
 *
 *  This enum is used as parameters to notify seltenor SDK to calculating NSDate type object.
 */
public enum SelvaNexCalendarUnit
{
    /// <summary>
    /// None is 0, and the units follow as 1 to 7, with Weekday last.
    /// </summary>
    SelvaNexCalendarUnitNone = 0,
    SelvaNexCalendarUnitYear,
    SelvaNexCalendarUnitMonth,
    SelvaNexCalendarUnitDay,
    SelvaNexCalendarUnitHour,
    SelvaNexCalendarUnitMinute,
    SelvaNexCalendarUnitSecond,
    SelvaNexCalendarUnitWeekday
};

/// <summary>
/// MailType uses the same numbers 1 to 5, 8 and 20. MailType's 6 and 7 have no counterpart here.
/// </summary>
public static class MESSAGE_OTHER_TYPE
{
    internal const byte MESSAGE_TYPE_SYSTEM = 1; //  win=0   操作对象     rankname        vip         lvl      操作对象提示       params
    internal const byte MESSAGE_TYPE_PK = 2; // params    
    internal const byte MESSAGE_TYPE_HOLE = 3;
    internal const byte MESSAGE_TYPE_CHEST = 4;
    internal const byte MESSAGE_TYPE_ACT_RANK = 5;//   win=0   毛玉使用     1       1    应用毛玉
    internal const byte MESSAGE_TYPE_GUILD_MONSTER = 8; //公会怪物
    internal const byte MESSAGE_TYPE_SYSTEM_MAQUEE = 20;//跑马灯
}

/// <summary>
/// Values are explicit and 9 to 19 are unused. Casting any unlisted number yields an unnamed
/// MailType value.
/// </summary>
public enum MailType
{
    Mail_System = 1,
    Mail_PK = 2,
    Mail_Mine = 3,
    Mail_Chest = 4,
    Mail_rank = 5,
    Mail_guildboss = 6,
    Mail_changerolename = 7,
    MESSAGE_TYPE_GUILD_MONSTER = 8, //公会怪物
    MESSAGE_TYPE_SYSTEM_MAQUEE = 20,//跑马灯
}

/// <summary>
/// Implicit values 0 to 4. Loop kinds come first, one-shot kinds after.
/// </summary>
public enum MarqueeType
{
    LEFT_RIGHT_LOOP = 0,
    RIGHT_LEFT_LOOP,
    LEFT_RIGHT_ONCE,
    RIGHT_LEFT_ONCE,
    DOWN_UP_ONCE,
}

/// <summary>
/// Keys start at 2 and run consecutively to 8; after that, only even numbers 10 to 20 are used.
/// </summary>
public static class MET_HOLEINFO
{
    internal const byte NET_HOLEINFO_ID         = 2;
    internal const byte NET_HOLEOWNER_ID        = 3;
    internal const byte NET_HOLEOWNER_NAME      = 4;
    internal const byte NET_HOLEOWNER_DT        = 5;
    internal const byte NET_HOLEOWNER_DT_WARD   = 6;
    internal const byte NET_HOLEOWNER_HELP_ID   = 7;
    internal const byte NET_HOLEOWNER_GUILD     = 8;
    internal const byte NET_HOLE_BIGTYPE        = 10;
    internal const byte NET_HOLE_MONEYTYPE      = 12;
    internal const byte NET_HOLE_MONEY          = 14;
    internal const byte NET_HOLE_BATTLE_TIME    = 16;
    internal const byte NET_HOLE_REWARD_TIME    = 18;
    internal const byte NET_HOLE_PROTECT_TIME   = 20;
}

// 属性增益枚举
[System.Serializable]
public enum ItemAddAttr
{
    /// <summary>
    /// Serializable enum with implicit values from STR = 0. Unity stores enum fields as their
    /// number, so inserting or removing a member shifts every later value and changes what saved
    /// data reads back as.
    /// </summary>
    ItemAttr_STR = 0,           //  STR                 
    ItemAttr_AGI,               //  AGI                 
    ItemAttr_INT,               //  INT                 
    ItemAttr_VIT,               //  VIT             
    ItemAttr_AttackPower,       //  攻击强度             
    ItemAttr_Attack,            // 攻击               （暂时删除）
    ItemAttr_ArmorClass,       //  盔甲               
    ItemAttr_AllRes,            // 全抗性              
    ItemAttr_WaterRes,          //  水抗               
    ItemAttr_FireRes,          // 火抗               
    ItemAttr_LightRes,          // 光抗
    ItemAttr_PoisonRes,        // 毒抗
    ItemAttr_DodgeClass,       //  闪避系数
    ItemAttr_CriClass,        // 暴击系数
    ItemAttr_HPRecover,     // 每5秒回血
    ItemAttr_FireAtk,          // 火焰攻击
    ItemAttr_LightAtk,         // 光攻击
    ItemAttr_ColdAtk,          // 冰攻击
    ItemAttr_PoisonAtk,        // 毒攻击
    ItemAttr_HPRecoverOnKill, // 击杀敌人递回血
    ItemAttr_CriDamage, // 暴击伤害
    ItemAttr_HPSteal,   // 生命偷取
    ItemAttr_HP,   // 生命
    ItemAttr_MoveSpeed, // 移动速度

    ItemAttr_ReduceStunTime,       //  减少眩晕时间      
    ItemAttr_ReducePoisonTime,    //毒药持续时间    
    ItemAttr_MoneyDrop, //金币概率
    ItemAttr_MagicFind, //魔石概率
    ItemAttr_HpStealPercent, // 血魔百分比

    ItemAttr_NeedLvReduce, // 减少装备使用等级 ,配置表中不读取， 只在translastprefix 和 translatesuffix 中计算使用
    ItemAttr_ExtraEXP, // 增加额外经验值， 客户端不显示， 服务器计算使用
    ItemAttr_Reflect, // 反射伤害
    ItemAttr_AttackLv, // 客户端显示特殊属性用
    ItemAttr_MPRecover, // MP回复
    ItemAttr_HealLv, //暴击

    ItemAttr_StoneExp,//魔石经验
    ItemAttr_ExtraMp,//增加MP值
    /// <summary>
    /// Equals 37, the count of members above it. New attributes go above it to keep that true.
    /// </summary>
    ItemAttr_MaxNum,
}

/// <summary>
/// POSITION_OVER is 5, the number of positions before it.
/// </summary>
public enum POS_TYPE
{
    POSITION_BACKPACK = 0,
    POSITION_EQUIP,
    POSITION_FUWEN,
    POSITION_KANSHOU,
    POSITION_PET,
    POSITION_OVER
}

/// <summary>
/// Values are explicit, 0 to 27 without gaps. None is 0, so an unset ItemType field reads as none.
/// </summary>
public enum ItemType
{
    ItemType_None = 0,      //  空
    ItemType_Equipment = 1,  //  装备
    ItemType_SoulStone = 2, //  英灵碎片
    ItemType_Seal = 3,      // 火纹
    ItemType_SocketGem = 4, // 魔石
    ItemType_GiftBox = 5, // 礼包
    ItemType_Chest = 6,
    ItemType_ChestSplit = 7,	
    ItemType_RefreshStone = 8, //洗练石，或者随机附魔石
    ItemType_MallItem = 9, 
    ItemType_Print =10,
    ItemType_DropGold=11,
    ItemType_Materials = 12,
    ItemType_Wing = 13,
    ItemType_Consumables = 14,
    ItemType_ConsumablesCanCombile = 15,
    ItemType_Feather = 16,
    ItemType_PetEgg = 17,
    ItemType_PetSkillBook = 18,
    ItemType_UseToPet = 19,
    ItemType_Fashion = 20, //时装
    ItemType_UpRoleNickName = 21,//改名道具
    ItemType_PetPiece = 22, // 宠物碎片，三片合一道具（使用凝聚道具时生成的碎片）
    ItemType_AllPiece = 23, // 碎片（托加星尘等）
    ItemType_SkillBook = 24, // 技能书
    ItemType_SkillBookPiece = 25, // 技能书碎片， 五本合成一本技能书
    ItemType_QualificationPotion = 26, // 英灵资质药水
    ItemType_NewChestType = 27,// 新的宝箱类型
    ItemType_CheckPoint_Unlock = 28, // 钥匙
    /// <summary>
    /// An item previewed as a whole set (MailFrame); EItemType.SUIT names the same type.
    /// </summary>
    Ring = 29,
    /// <summary>
    /// Other names callers use for the types above: equipment worn in the equipment slots, fashion
    /// worn in the fashion slots (ListManager, GlobalTools.ShowOtherRoleInfo), feathers in the wing bag, pet eggs
    /// previewed as pets, pet skill books used on the pet.
    /// </summary>
    Equipment = ItemType_Equipment,
    EQUIP = ItemType_Equipment,
    IronClad = ItemType_Equipment,
    EQUIP_PRE = ItemType_Fashion,
    WEAPON_Wear = ItemType_Fashion,
    WING_FEATHER = ItemType_Feather,
    PET = ItemType_PetEgg,
    ITEMTYPE_PNPSKILL = ItemType_PetSkillBook,
}
/// <summary>
/// Implicit values run from None = 0 through Null = 11.
/// </summary>
public enum JsonToken
{
    None,
    ObjectStart,
    PropertyName,
    ObjectEnd,
    ArrayStart,
    ArrayEnd,
    Int,
    Long,
    Double,
    String,
    Boolean,
    Null
}

/// <summary>
/// Int is 4 here but 6 in JsonToken, so the two enums cannot be cast into each other.
/// </summary>
public enum JsonType
{
    None,
    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
}

/// <summary>
/// Takes and returns object, so value types are boxed on both sides.
/// </summary>
internal delegate object ImporterFunc(object input);

/// <summary>
/// Typed form: converts a TJson input into a TValue.
/// </summary>
public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

/// <summary>
/// Ranking lists numbered 0 to 10 in declaration order.
/// </summary>
public enum ListType
{
    List_Level = 0,
    List_PK,
    List_FightPower,
    List_Challenge20,
    List_Challenge40,
    List_Challenge60,
    List_WorldBoss,
    List_SMTower,
    List_PetList,
    List_GuildList,
    List_GuildMemberList,
    List_Guild = List_GuildList,
    List_GuildMember = List_GuildMemberList
}

/// <summary>
/// Explicit values 0 to 3.
/// </summary>
public enum MONSTER_SKILL_USE
{
    SKILL_USE_NONE = 0,  // 无条件使用
    SKILL_USE_SELF_HP = 1,   // 判断自身血量
    SKILL_USE_TARGETS_COUNT = 2, // 判断目标数量
    SKILL_USE_BATTACK = 3, //被误伤使用技能
}

/// <summary>
/// Show is 0, Hide 1, CanGet 2.
/// </summary>
public enum LoginGiftStatus
{
    loginGift_Show = 0,
    loginGift_Hide = 1,
    loginGift_CanGet = 2
}

/** Used only by Seltenor SDK on Android/iOS platform.
 *
 *  GGVersion
 *
 *  This enum is used as a parameter to notify seltenor SDK if game show gg button, and which kind of gg callback.
 *  None: no gg button show and gg callback
 *  CBT: show when login gg, gg callback NOT check login availability
 *  OBT: show when login gg, gg callback will check login availability by request API "/api2/verifyLogin"
 */
public enum SeltenorKrGGVersion
{
    /// <summary>
    /// Explicit values 0 to 2, one per mode described above.
    /// </summary>
    None = 0,
    CBT = 1,
    OBT = 2
};


/** Used only by Seltenor SDK on iOS platform.
 *
 *  SelvaNexLogin protocol
 *
 *  The callback interface with (void)onSelvaNexLoginComplete:error:userInfo: interface.
 */
public interface SelvaNexLogin
{
    /// <summary>
    /// Receives the login result as an error and the user info.
    /// </summary>
    void onSelvaNexLoginComplete(SelvaNexError error, SelvaNexUserInfo userInfo);
};

/// <summary>
/// Byte-backed, with values 0 to 2.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>Keeps filling a room with players before starting a new room.</summary>
    /// <remarks>This mode makes rooms utilize a maximum number of slots available. Useful when the gameplay allows players to join or leave at any time and you simply want to besiege busy rooms.</remarks>
    FillRoom = 0,

    /// <summary>Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms remain empty.</summary>
    /// <remarks>This keeps a number of rooms open for high-intake of new players. Use this mode when you don't want to manually open / close rooms.</remarks>
    SerialMatching = 1,

    /// <summary>Joins a (fully) random room. Expected properties must match but aside from this, any available room might be selected.</summary>
    /// <remarks>This spreads players across all available rooms based on the server logic. Distribution might change over time.</remarks>
    RandomMatching = 2
}

/// <summary>
/// These counter indices start at 0, unlike the message keys elsewhere, which start at 1.
/// </summary>
internal static class COUNT_GUILD_DEFINE
{
    internal const byte count_donate = 0;//捐献次数
    internal const byte count_boss = 1;//公会宝箱挑战次数
    internal const byte count_pvp = 2;//公会pvp挑战次数，此值暂时不用，用宝箱表现行次数+重置消耗计算

}

/// <summary>
/// Byte-backed, with values 0 to 2.
/// </summary>
public enum MissionStatus : byte
{
    Status_Normal = 0,
    Status_Finish = 1,
    Status_Over = 2,
}
/// <summary>
/// Implicit values 0 to 3.
/// </summary>
public enum MineState
{
    Mine_None = 0,
    Mine_Other,
    Mine_Mine_Over,
    Mine_Mine_Digging,
}

/// <summary>
/// Mine_High is 0 and Mine_Low is 2, so a higher grade gets a lower number.
/// </summary>
public enum MineType
{
    Mine_High = 0,
    Mine_Medium,
    Mine_Low
}

/// <summary>
/// CLICK_OTHER is 0, CLICK_MISSON is 1.
/// </summary>
#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum MissonState
{
    CLICK_OTHER = 0,
    CLICK_MISSON
}
#endif

/// <summary>Values for the PropertyTypeFlag that a CustomProperty affects.</summary>
/// <remarks>The SDK will make a CustomProperty a member of the the specified properties set (room and/or player).</remarks>
public static class PropertyTypeFlag
{
    /// <summary>Nothing. A CustomProperty with this value is not part of Room.CustomProperties and not syncronized to non-masterclients.</summary>
    public const byte None = 0x00;
    /// <summary>Affects the Room.CustomProperties set.</summary>
    /// <remarks>
    /// If your CustomProperty affects Room.CustomProperties, then the MasterClient will syncronize it with the server and new players receive it when entering the room.
    /// </remarks>
    public const byte Game = 0x01;
    /// <summary>Affects the Player.CustomProperties set.</summary>
    /// <remarks>
    /// Properties in Player.CustomProperties are synchronized when a player enters a room and as soon as anyone sets them.
    /// </remarks>
    public const byte Player = 0x02;
}

/// <summary>Used to define the type of change to a room's properties for the Room.CustomPropertiesChanged callback.</summary>
/// <remarks>
/// Client reference:
/// http://doc-api.photonengine.com/en/unity/current/class_photon_1_1_player.html#a105430e12899985072d6cb13888c4659
/// </remarks>
public static class CustomPropertiesChanged
{
    /// <summary>Some CustomProperty was changed (same behaviour as OnPhotonCustomRoomPropertiesChanged).</summary>
    public const byte Properties = 0x00;

    /// <summary>Only CustomProperties marked for use in matchmaking (ExpectedCustomRoomProperties) were altered.</summary>
    public const byte MatchmakingProperties = 0x01;
}

/// <summary>
/// MONSTER is 0, FRIEND is 1.
/// </summary>
public enum MonsterTipType
{
    MONSTER = 0,
    FRIEND = 1,
}
