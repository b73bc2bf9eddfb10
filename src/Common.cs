/*
 * Shared constants and enums for game operations, results, chest actions, conditions, colors, chat
 * channels and camera modes; the file holds no logic. Several enums are byte-backed, so each
 * member fits in one byte, and members without explicit values take the previous value plus one.
 * Changing or reordering a member therefore changes the number every other piece of code sees.
 */
using UnityEngine;

    /// <summary>
    /// Plain byte constants rather than an enum, numbered 1 to 6; C# const values are copied into
    /// each place that uses them when that code is compiled.
    /// </summary>
    static public class COMMON_UIINFO_TYPE
    {
        internal const byte INFO_PAYMENT_GIFT = 1;
        internal const byte INFO_WEALTH_GOD = 2;
        internal const byte INFO_DEMON_SQUARE = 3;
        internal const byte INFO_ACTIVE_RANK = 4;
        internal const byte INFO_PET_EXCHANGE = 5;
        internal const byte INFO_PLATFORM_REWARD = 6;
    }
	
    /// <summary>
    /// Only SELF has an explicit value, so each later member counts up by one: ALI is 1 and the
    /// last member is 52. Adding a member anywhere but the end shifts every value after it. The
    /// largest value stays far below the byte limit of 255.
    /// </summary>
    public enum PUBLISH_VERSION : byte 
	{
        SELF = 0,
        ALI, 
        KUAIYONG, 
        PP, 
        SN, 
        APP, 
        ELMERO_APP,
        ELMERO_JB_ORIGIN,
        ELMERO_ANDROID,
        SELTENOR_IOS,
        SELTENOR_ANDROID,
        DANGLE,
        TONGBUTUI,
        SELTENOR_KORA,
        SELTENOR_KORA_ANDROID,
        DANGLE_ANDROID,
        UC_ANDROID,
        QIHU_ANDROID,
        DUOKU_ANDROID,
		SN_ANDROID,
		ANZHI_ANDROID,
		WANDOUJIA_ANDROID,
		XIAOMI_ANDROID,
        OPPO_ANDROID,
        YJ4399_ANDROID,
		APPCHINA_ANDROID,
		MZW_ANDROID,
		HUAWEI_ANDROID,
        YYB_ANDROID,
		LENOVO_ANDROID,
		GIONEE_ANDROID,
        PIPAW_ANDROID,
        VIVO_ANDROID,
        WAN_ANDROID,
		YOU49_ANDROID,
        AIYX_ANDROID,
		MOBILEBASE_ANDROID,
		CHINAUNICOM_ANDROID,
		WUGWAN_ANDROID,
		WOODANT_ANDROID,
        ELMERO_ZB,
        ELMERO_JB,
        MMBILLING_ANDROID,
        VIETNAM_ANDROID,
        VIETNAM_IOS,
        UNIONSDK_ANDROID,
        RUSSIA_ANDROID,
        RUSSIA_IOS,
        NORTHERN_AMERICA_ANDROID,
        NORTHERN_AMERICA_IOS,
        THAILAND_ANDROID,
        THAILAND_IOS,
        LITTLE_WEALTHGOD_ANDROID
	}

    /// <summary>
    /// FULL_PACK is 0, so the other member is 1.
    /// </summary>
    public enum CLIENT
    {
        FULL_PACK = 0,
        GOOLE_PLAY
    }

    /// <summary>
    /// Every code is set explicitly, counting down from 255 with gaps such as 219 to 200. C#
    /// accepts two members with the same value without error, so a new code must use a number not
    /// already taken.
    /// </summary>
    public enum E_OP_TYPE:byte
    {
        Join = 255,
        Leave = 254,
        RaiseEvent = 253, 
        SetProperties = 252,
        GetProperties = 251,
        Ping = 249,
        /// <summary>
        /// Numbered 250 but declared after Ping at 249, so declaration order is not numeric order
        /// here.
        /// </summary>
        ActiveMonsterRegion = 250,

        AUTH_ACCOUNT = 248,
        GET_ROLE_INFO = 247,
        CREATE_ROLE = 246,
        SELECT_ROLE = 245,
        CREATE_ROOM = 244,
        SEARCH_ROOM =  243,
        SAVE_ROLE_INFO = 242,
        UPDATE_ROLE_INFO = 241,
        SAVE_ITEM_INFO = 240,
        UPDATE_ITEM_INFO = 239,
        GET_ITEM_INFO = 238,
        LEAVE_ROOM = 237,
        RETURN_TO_ROLE_LIST = 236,
        RETURN_TO_MENU = 235,
        ROOM_GAME_START = 234,
        CREATE_ACCOUNT = 233,
        DELETE_ROLE = 232,
        ENTER_GAME = 231,
        GETROOMMEMBER_INFO = 230,
        GET_ACTIVE_SOULCIRCLE_INFO = 229,
        GET_EQUIPINFO = 228,

        GET_SOULSTONES = 227,
        GET_GEM_INFO = 226,
        GET_PEERAGEAWARD   = 225,
        ENTER_SINGLE_COPY = 224,

        LEAVE_MAINSCENE = 223,
        GET_BAG_SEALS = 222,
        GET_ACTIVECOUNT = 221,
        GET_CHALLAGEINFO = 220,


		/*------1.5.0------*/
		GET_FRIENDS = 199,
		GET_BADGUYS = 198,
		GET_COPYINFO = 197,
		GET_MISSIONINFO = 196,

		/*------2.0.0------*/
		CREATEMUTI_ROOM    = 195,
		ENTER_MUTI_COPY    = 194,
		ASK_OTHER_INTO_ROOM = 193,

        GET_OTHER_ROLE_DATA_INFO = 192,

        GET_SHILIANINFO = 191,
        GET_RANDOM_NAME = 190,

        ENTER_BOSS_ROOM = 189,
        ENTER_BOSS_ROOM_ROOM_DEAL = 188,

        GET_ACTIVE_INFO_STATUS = 185,

        GET_HERO_COPYINFO = 184,

        RELOAD_SERVER_DATA = 183,
        ENTER_TEAMP_MAIN_SCENE = 182,
        ENTER_TEAMP_SIGNLE_COPY = 181,

        GET_SERVER_DATA = 180,
        ACCOUNT_PLATFORM = 179,

        ACCOUNT_GAME_INIT = 178,

        ACCOUNT_MODIFY_PWD = 177,

        CREATENORMAL_MUTI_ROOM = 176,

        ACCOUNT_EXCHANGE_GIFT = 175,//我有礼-礼包兑换验证

        GET_TOWERINFO = 174,

        GET_ACTIVE_PETINFO = 173,  //获取指定序号宠物信息

        GET_PETINFO = 172,   //获取自己的宠物信息

        GET_OTHERPETINFO = 171,   //查看别人宠物信息

        GET_CHALLENGERANK_INFO = 170,  //精英试炼排行榜

        GET_ROLEOTHERDATA_INFO = 169,

        GET_ACTIVE_FASHION = 168,  //获取激活的时装id

        GUILD = 167,     //公会

        BRANCH_MISSION = 166,//支线任务


        ENTER_GUILD_BOSS_ROOM = 165,   //进入公会boss
        ENTER_GUILD_BOSS_ROOM_DEAL = 164,

        AUTH_DIGITAL_SIGNATURE = 163,  //公钥加密

        ROLE_SKILL = 162,//角色技能相关

        ANGELL_OPERATE = 161,  //天使圣柜操作

        ROLE_HELP = 160,//角色帮助

        ENTER_GUILD_COMBAT_BOSS_ROOM = 159,   //进入公会战boss
        ENTER_GUILD_COMBAT_BOSS_ROOM_DEAL = 158,

        ENTER_GUILD_MONSTER_ROOM = 157,   //进入公会副本
        ENTER_GUILD_MONSTER_ROOM_DEAL = 156,

        /*------2.0.1------*/
        /*------link------*/
        CL_GET_GAMESERVER_INFO = 5,  //登陆服获取游戏服信息
        /// <summary>
        /// These two link codes use the low values 5 and 6, far below the other codes.
        /// </summary>
        CL_Plat_Payfor = 6,      // 如果cs上找不到玩家，则向login寻求充值方案

        /// <summary>
        /// Declared last but numbered 155, one below ENTER_GUILD_MONSTER_ROOM_DEAL at 156.
        /// </summary>
        SERVER_TIME = 155,  // 检查服务器的时间
	}

    /// <summary>
    /// Implicit numbering gives CR_NONE 0, CR_SUCCESS 1, CR_NAME_EXISTED 2 and CR_NAME_ILLEGAL 3.
    /// </summary>
    public enum CREATE_ROLE_STATE:byte
    {
        CR_NONE =0,
        CR_SUCCESS,
 	    CR_NAME_EXISTED, // 角色名被占用
        CR_NAME_ILLEGAL,
    }

    public enum ChestStatus
    {
        Chest_Normal = 0,
        Chest_CoolDown
    }

    /// <summary>
    /// Tyep_Target keeps that spelling and takes the value 2.
    /// </summary>
    public enum ChestType
    {
        Type_Normal = 0,
        Type_SkillBook,
        Tyep_Target
    }

    /// <summary>
    /// Byte constants 1 to 3, a separate set from the ChestOperate_TYPE values below, which also
    /// start at 1.
    /// </summary>
    static public class ChestOperate
    {
        internal const byte COP_OP = 1;
        internal const byte COP_VALUE = 2;
        internal const byte COP_PARAM = 3;
    }

    static public class ChestOperate_TYPE
    {
        internal const byte COPT_OPENUI = 1;
        internal const byte COPT_REFRESHTARGET = 2;
        internal const byte COPT_COMMBIE = 3;
        internal const byte COPT_GETCHEST = 4;
        internal const byte COPT_AVOIDWAR = 5;
        internal const byte COPT_STOPCOOLDOWN = 6;
    }

    static public class CommonEventType
    {
        internal const byte BranchMissionEvent = 1;
        internal const byte BranchRewardEvent = 2;
    }

    /// <summary>
    /// No member is 0, so a default ConditionType value matches no named member.
    /// </summary>
    public enum ConditionType:byte
    {
        Type_AcceptMission = 1,
        Type_CompleteMission = 2,
        Type_Achievement = 3,
        /// <summary>
        /// Borrows its value from another enum's member. That value must fit in a byte, and if it
        /// equals 1, 2 or 3 it silently becomes an alias of one of the other types.
        /// </summary>
        CONDITIONTYPE_ITEM_NUMBER = NET_COST_OPERATE.CostOperate_UseItem,
    }

    /// <summary>
    /// Starts at 1, so default(ConditionTarget), which is 0, has no name.
    /// </summary>
    public enum ConditionTarget
    {
        Target_Level = 1,
        Target_VipLevel = 2,
    }

    /// <summary>
    /// Implicit numbering runs from White at 0 to LightYellow at 8, so inserting a color shifts
    /// each later one.
    /// </summary>
    public enum ColorType
    {
        White=0,
        Green,
        Blue,
        Violet,
        Orange,
        Gold,
        Red,
        Gray,
        LightYellow
    }

    /// <summary>
    /// Keys 1 to 15 are all explicit and in ascending order.
    /// </summary>
    public enum E_GETOTHERROLEDATA : byte
    {
        ROLE_ID = 1,
        ROLE_NAME = 2,
        ROLE_DATA_EQUIP = 3, 
        ROLE_DATA_SEAL = 4,
        ROLE_DATA_SOULLEVEL = 5,
        ROLE_DATA_SOULSTONE = 6, 
        ROLE_DATA_PER = 7,
        ROLE_DATA_PASS = 8,
        ROLE_DATA_SKILL = 9,
        ROLE_DATA_OPERATETYPE = 10,
        ROLE_DATA_WINGID = 11,
        ROLE_DATA_PET = 12,
        ROLE_DATA_PET_SKILL = 13,
        ROLE_DATA_PET_SKILL_POW = 14,
        ROLE_DATA_GUILD_ROLE_SKILL = 15    //查看角色其它数据服务器返回的 ： 角色公会技能列表    
    }

    /// <summary>
    /// Values 0 to 4 are explicit, so the members can be reordered without changing any number.
    /// </summary>
    public enum ChatChannel 
    {
        PUBLIC = 0,
        FRIENDS = 1,
        STRANGER = 2,
        BLACKLIST = 3,
        PLAYERLIST = 4
    }

    /// <summary>
    /// Camera_None is 0 and Camera_Follow 1; the rest count up, so Camera_Shake is 4.
    /// </summary>
    public enum CameraCtrlType
    {
        Camera_None = 0,
        Camera_Follow = 1,
        Camera_Move,
        Camera_Fade,
        Camera_Shake
    }
