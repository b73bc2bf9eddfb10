/// <summary>
/// Codes travel as single bytes, so every value must stay within 0 to 255 and be unique within its
/// own set. EV_ codes and STATUS_ codes are separate sets whose numbers overlap:
/// EV_HOST_ENTER_SCENE and STATUS_DROP_ID are both 100. A code means something only alongside the
/// set it came from.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Event codes run 100 to 250 in steps of one, with 198, 199 and 210 unassigned. Renaming a
    /// constant is harmless, but changing a number breaks agreement with the peer that reads it.
    /// </summary>
    internal const byte EV_HOST_ENTER_SCENE = 100;

    internal const byte EV_MOVE = 101;

    internal const byte EV_MOVEDIR = 102;

    internal const byte EV_PLAYER_POS = 103;

    internal const byte EV_PLAYER_ROT = 104;

    internal const byte EV_CHAT = 105;

    internal const byte EV_CHAT_ERROR = 106;

    internal const byte EV_SYSTEM_MESSAGE = 107;

    internal const byte EV_HONGON = 108;

    internal const byte EV_ROLEINFOASK = 109;

    internal const byte EV_PLAYER_ANI = 110;

    internal const byte EV_MONSTER_ANI = 111;

    internal const byte EV_MONSTER_HP = 112;

    internal const byte EV_MONSTER_POS = 113;

    internal const byte EV_PVP_ATTACK = 114;

    internal const byte EV_MONSTER_FIRE = 115;

    internal const byte EV_PLAYER_ATTACK = 116;

    internal const byte EV_PLAYER_DIRINPUT = 117;

    internal const byte EV_MONSTER_AIEVENT = 118;

    internal const byte EV_MONSTER_PATROL = 119;

    internal const byte EV_PLAYER_SKILL = 120;

    internal const byte EV_BOSS_TRIGGER = 121;

    internal const byte EV_PLAYER_CANCLELASER = 122;

    internal const byte EV_PLAYER_HOLDSKILLDO = 123;

    internal const byte EV_PLAYER_HOLDSKILLCANCLE = 124;

    internal const byte EV_PLAYER_DRESS = 125;

    internal const byte EV_PLAYER_THROWITEM = 126;

    internal const byte EV_PLAYER_PICKUPTHROWITEM = 127;

    internal const byte EV_PLAYER_THROWITEMPICKED = 128;

    internal const byte EV_PLAYER_DOREVIVE = 129;

    internal const byte EV_PLAYER_HP = 130;

    internal const byte EV_PLAYER_DIE = 131;

    internal const byte EV_PLAYER_PICKUPSELF = 132;

    internal const byte EV_OTHER_SYNCEVENT = 133;

    internal const byte EV_DROP_ASK = 134;

    internal const byte EV_GETITEM = 135;

    internal const byte EV_ITEMUSE = 136;

    internal const byte EV_PRODUCT = 137;

    internal const byte EV_COST = 138;

    internal const byte EV_PER_UPDATE = 139;

    internal const byte EV_ITEM_INFO = 140;

    internal const byte EV_GAMBLEINDEX = 141;

    internal const byte EV_SHILIAN = 142;

    internal const byte EV_GAMEPOINT = 143;

    internal const byte EV_GETHEROCOPYLIST = 144;

    internal const byte EV_GET_EX_GAMEPOINT = 145;

    internal const byte EV_SYSTEM_MAINTENANCE = 146;

    internal const byte EV_MATCH_SIGN_RETURN = 147;

    internal const byte EV_PEOPLE_OFFLINE = 148;

    internal const byte EV_MATCH_TIMEOVER = 149;

    internal const byte EV_EFFECT = 150;

    internal const byte EV_EFFECT_DEL = 151;

    internal const byte EV_GETITEM_PRO_INFO = 152;

    internal const byte EV_SynHeroPos2S = 153;

    internal const byte EV_TIPS_MESSAGE = 154;

    internal const byte EV_SOULSTONECHANGE = 155;

    internal const byte EV_SOULSTONECOMBINE = 156;

    internal const byte EV_EQUIPFUWEN = 157;

    internal const byte EV_SOULSTONE_INFO = 158;

    internal const byte EV_GEM_INFO = 159;

    internal const byte EV_LINK_ITEMINFO = 160;

    internal const byte EV_OTHER_DATA = 161;

    internal const byte EV_FRIEND = 162;

    internal const byte EV_BADGUY = 163;

    internal const byte EV_CHEANGEEQUIP = 164;

    internal const byte EV_COPYSTATUS = 165;

    internal const byte EV_COPYCLEANOUT = 166;

    internal const byte EV_MISSION = 167;

    internal const byte EV_MUTIMATCH_SingUp = 168;

    internal const byte EV_MUTIMATCH_LEADER_STOP = 169;

    internal const byte EV_MUTIMATCH_Match = 170;

    internal const byte EV_MUTIMATCH_Ready = 171;

    internal const byte EV_MUTIMATCH_AskInto = 172;

    internal const byte EV_MUTIMATCH_CREATE = 173;

    internal const byte EV_MUTIMATCH_ACCECPT = 174;

    internal const byte EV_MUTIMATCH_INTOTEAM = 175;

    internal const byte EV_MUTIMATCH_GetTEAMInfo = 176;

    internal const byte EV_MUTIMATCH_WAITINGFOR = 177;

    internal const byte EV_MUTIMATCH_LEAVETEAM = 178;

    internal const byte EV_MUTIMATCH_LEAVEReady = 179;

    internal const byte EV_MUTIMATCH_CANCELSINGUP = 180;

    internal const byte EV_MUTIROOM_MASTERID = 181;

    internal const byte EV_MONSTER_NAVSTOP = 182;

    internal const byte EV_MONSTER_NAVDEST = 183;

    internal const byte EV_GETITEM_CHEST = 184;

    internal const byte EV_GETITEM_CHEST_TIMES = 185;

    internal const byte EV_CATCH_SOULTONE_RETURN = 186;

    internal const byte EV_NEWMESSAGE_HAVE = 187;

    internal const byte EV_COPYTIMES = 188;

    internal const byte EV_OTHER_MESG = 189;

    internal const byte EV_ACTIVE_UP_STARS = 190;

    internal const byte EV_ACTIVE_STATUS = 191;

    internal const byte EV_REVIVE = 192;

    internal const byte EV_SAVESKILL = 193;

    internal const byte EV_MUTIMATCH_GETINFO = 194;

    internal const byte EV_FEATHER_INFO = 195;

    internal const byte EV_PETSKILLITEM = 196;

    internal const byte EV_KILLMONSTER = 197;

    internal const byte EV_PK_GETALLINFO = 200;

    internal const byte EV_PK_START = 201;

    internal const byte EV_PK_END = 202;

    internal const byte EV_PK_INFO = 203;

    internal const byte EV_POWER_UPDATE = 204;

    internal const byte EV_GETTOPLIST = 205;

    internal const byte EV_GETLOGININFO = 206;

    internal const byte EV_HOLEBATTLE = 207;

    internal const byte EV_PLAYER_BUFF = 208;

    internal const byte EV_PLAYER_BUFFEFFECT = 209;

    internal const byte EV_PLAYER_TRAP = 211;

    internal const byte EV_MONSTER_CHANGETARGET = 212;

    internal const byte EV_MONSTER_DIE = 213;

    internal const byte EV_MONSTER_SKILLAIID = 214;

    internal const byte EV_PLAYER_TARGETCANCEL = 215;

    internal const byte EV_PLAYER_PERCENTHP = 216;

    internal const byte EV_COPY_ELITERESET = 217;

    internal const byte EV_GAMBLEONCE = 218;

    internal const byte EV_MONSTER_BUFF = 219;

    internal const byte EV_MONSTER_BUFFEFFECT = 220;

    internal const byte EV_LEVELUP = 221;

    internal const byte EV_MULTICOPY_SUCCESS = 222;

    internal const byte EV_CHESTPIECE = 223;

    internal const byte EV_MESSAGE = 224;

    internal const byte EV_MONSTER_CREATE = 225;

    internal const byte EV_CHEST_GETITEMS = 226;

    internal const byte EV_CHEST_GETREWARD = 227;

    internal const byte EV_CHEST_GETINDEX = 228;

    internal const byte EV_GIFT_LOGIN = 229;

    internal const byte EV_GetDynamicsActiveInfo = 230;

    internal const byte EV_GetDynamicsActiveReward = 231;

    internal const byte EV_SaveEquipExtraAttr = 232;

    internal const byte EV_RefreshEquipReturn = 233;

    internal const byte EV_NormalMutiCopy = 234;

    internal const byte EV_NormalMutiCopy_Return = 235;

    internal const byte EV_COMMON_EVENT = 236;

    internal const byte EV_ACTIVITY_UPDATECOPY = 237;

    internal const byte EV_ActiveCountInfo = 238;

    internal const byte EV_ACTIVITY_COPYINFO = 239;

    internal const byte EV_Common_UI_Info = 240;

    internal const byte EV_OPERATE_RETURN = 241;

    internal const byte EV_CHANGE_MAP_OK = 242;

    internal const byte EV_WING_OPERATE = 243;

    internal const byte EV_SERVER_WORLDCOPY = 244;

    internal const byte EV_PET_MESSAGE = 245;

    internal const byte EV_CHALLENGE_MESSAGE = 246;

    internal const byte EV_GETITEM____ = 247;

    internal const byte EV_GUILD = 248;

    internal const byte EV_GUILD_BATTLE = 249;

    /// <summary>
    /// This code lacks the EV_ prefix but shares the event code range, as its highest value at 250.
    /// </summary>
    internal const byte ActiveMonsterRegion = 250;

    /// <summary>
    /// Status codes are not contiguous. They start at 43 and skip 49 to 63, 67 to 69, 77 to 79, 92
    /// to 98, 114 and 124.
    /// </summary>
    internal const byte STATUS_PLAYER_POS = 43;

    internal const byte STATUS_PLAYER_ROT = 44;

    internal const byte STATUS_TARGET_POS = 45;

    internal const byte STATUS_PLAYER_MOVE = 46;

    internal const byte STATUS_ATTACK_VALUE = 47;

    internal const byte STATUS_CRITICAL_RATE = 48;

    internal const byte STATUS_MONSTER_MONSTERTYPE = 64;

    internal const byte STATUS_MONSTER_SPAWNPOS = 65;

    internal const byte STATUS_MONSTER_BLOOD = 66;

    internal const byte STATUS_SKILL_ID = 70;

    internal const byte STATUS_SKILL_POS = 71;

    internal const byte STATUS_SKILL_FACING = 72;

    internal const byte STATUS_EFFECT_INDEXID = 73;

    internal const byte STATUS_EFFECT_NODE = 74;

    internal const byte STATUS_PLAYER_ANIMATE = 75;

    internal const byte STATUS_PLAYER_DIRINPUT = 76;

    internal const byte STATUS_MONSTER_ANI = 80;

    internal const byte STATUS_MONSTER_HP = 81;

    internal const byte STATUS_MONSTER_POS = 82;

    internal const byte STATUS_MONSTER_FIRE = 83;

    internal const byte STATUS_MONSTER_AIEVENT_TYPE = 84;

    internal const byte STATUS_MONSTER_ID = 85;

    internal const byte STATUS_MONSTER_TARGETID = 86;

    internal const byte STATUS_MONSTER_HP_TYPE = 87;

    internal const byte STATUS_BEATTACK_TYPE = 88;

    internal const byte STATUS_PLAYER_HP = 90;

    /// <summary>
    /// This is declared after STATUS_PLAYER_HP but valued 89, one below it. Source order is not
    /// numeric order, so check values, not neighbours, before adding a code.
    /// </summary>
    internal const byte STATUS_MONSTER_SKILLID = 89;

    internal const byte STATUS_TARGET_ROLE_ID = 91;

    internal const byte STATUS_PLAYER_ID = 99;

    internal const byte STATUS_DROP_ID = 100;

    internal const byte STATUS_DROP_MONEY = 101;

    internal const byte STATUS_DROP_MONEYID = 102;

    internal const byte STATUS_HONGON_STATES = 103;

    internal const byte STATUS_MONSTER_TRANS0 = 104;

    internal const byte STATUS_MONSTER_TRANS1 = 105;

    internal const byte STATUS_MONSTER_TRANS2 = 106;

    internal const byte STATUS_MONSTER_TRANS3 = 107;

    internal const byte STATUS_BUFF_ID = 108;

    internal const byte STATUS_BUFF_ACTION = 109;

    internal const byte STATUS_EFFECT_DELETEID = 110;

    internal const byte STATUS_BUFF_TIMECONTINUE = 111;

    internal const byte STATUS_ATTACKER = 112;

    internal const byte STATUS_BUFF_TARGETS = 113;

    internal const byte STATUS_TRAP_ID = 115;

    internal const byte STATUS_TRAP_POS = 116;

    internal const byte STATUS_TRAP_ACTION = 117;

    internal const byte STATUS_AGENT_STOPDIS = 118;

    internal const byte STATUS_AGENT_SPEED = 119;

    internal const byte STATUS_AGENT_DESTINATION = 120;

    internal const byte STATUS_SOUND_ID = 121;

    internal const byte STATUS_MONSTER_HEALTH = 122;

    internal const byte STATUS_PLAYER_HEALTH = 123;

    internal const byte STATUS_PLAYER_TOTAL_HEALTH = 125;

    internal const byte STATUS_COUNT = 126;

    internal const byte STATUS_RUN = 127;

    internal const byte STATUS_PREFAB_ID = 128;

    /// <summary>
    /// 129 is the highest status code here, so 130 to 255 remain unassigned in this set.
    /// </summary>
    internal const byte STATUS_RADIUS = 129;
}
/// <summary>
/// The six EquipQlt weights add up to MaxEquipQlt exactly: 5500 + 3800 + 500 + 150 + 30 + 20 =
/// 10000. Read each as parts per 10000, so EquipQlt1 is 55% and EquipQlt6 is 0.2%. Changing one
/// weight without offsetting another breaks that total.
/// </summary>
public static class DropConst
{
    internal const int DropMaxRand = 100;

    internal const int DropGoldRate = 100;

    internal const int MaxEquipType = 7;

    internal const int MaxEquipQlt = 10000;

    internal const int EquipQlt1 = 5500;

    internal const int EquipQlt2 = 3800;

    internal const int EquipQlt3 = 500;

    internal const int EquipQlt4 = 150;

    internal const int EquipQlt5 = 30;

    internal const int EquipQlt6 = 20;

    /// <summary>
    /// Minimum equals maximum, so a blue item gets exactly two properties and a yellow one exactly
    /// three, however the range is rolled.
    /// </summary>
    internal const int PropertyNumBlueMin = 2;

    internal const int PropertyNumBlueMax = 2;

    internal const int PropertyNumYellowMin = 3;

    internal const int PropertyNumYellowMax = 3;
}
/// <summary>
/// Values start at 1, so 0 names no item type. EIT_MaxCount is 12, one past EIT_Money, so an array
/// of that length covers every value with index 0 unused. Keep it last.
/// </summary>
public enum EItemType
{
    EIT_Sword = 1,
    EIT_Head = 2,
    EIT_Body = 3,
    EIT_Hand = 4,
    EIT_Leg = 5,
    EIT_Shoe = 6,
    EIT_Staff = 7,
    EIT_Bow = 8,
    EIT_Claw = 9,
    EIT_Potion = 10,
    EIT_Money = 11,
    EIT_MaxCount = 12
}
