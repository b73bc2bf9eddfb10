/// <summary>
/// Numbers shared by the networking and item code: EV_ event codes, STATUS_ and OV_ keys for the
/// values carried inside events, drop tuning numbers in DropConst and item type ids in EItemType.
/// Most constants are literals, but later EV_ and OV_ names are defined from earlier ones, so one
/// number can carry two names and changing the base constant moves every alias with it. Numbers
/// must stay distinct within each set, but the sets may repeat one another's numbers.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Event codes start here at 100 and rise by one per name through EV_KILLMONSTER at 197; as a
    /// byte, a code cannot go past 255.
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

    /// <summary>
    /// EV_PLAYER_DRESS is also EV_EQUIP_CHANGE further down, so giving it a new number changes both
    /// names.
    /// </summary>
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

    /// <summary>
    /// EV_GAMBLEINDEX (141) differs from EV_UPDATE_GAMBLE_INDEX (35) further down; the names are
    /// close but the codes are not interchangeable.
    /// </summary>
    internal const byte EV_GAMBLEINDEX = 141;

    internal const byte EV_SHILIAN = 142;

    internal const byte EV_GAMEPOINT = 143;

    internal const byte EV_GETHEROCOPYLIST = 144;

    internal const byte EV_GET_EX_GAMEPOINT = 145;

    /// <summary>
    /// EV_SYSTEM_MAINTENANCE is 146, while EV_SYSTEM_MAINTENANCE_NOTICE further down is 39, so a
    /// handler must test the one it means.
    /// </summary>
    internal const byte EV_SYSTEM_MAINTENANCE = 146;

    internal const byte EV_MATCH_SIGN_RETURN = 147;

    internal const byte EV_PEOPLE_OFFLINE = 148;

    /// <summary>
    /// EV_MATCH_TIMEOVER (149) and EV_MATCH_TIME_OVER (47) are different codes despite the
    /// near-identical names.
    /// </summary>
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

    /// <summary>
    /// EV_CHEANGEEQUIP is 164; EV_EQUIP_CHANGE (125, through EV_PLAYER_DRESS) and EV_CHANGE_EQUIP
    /// (69) are two further, separate codes.
    /// </summary>
    internal const byte EV_CHEANGEEQUIP = 164;

    internal const byte EV_COPYSTATUS = 165;

    /// <summary>
    /// EV_COPYCLEANOUT is 166; EV_CLEANOUT further down is the separate code 17.
    /// </summary>
    internal const byte EV_COPYCLEANOUT = 166;

    internal const byte EV_MISSION = 167;

    /// <summary>
    /// The EV_MUTIMATCH_ codes fill 168 to 180 without a gap, while EV_MUTIMATCH_GETINFO sits apart
    /// at 194.
    /// </summary>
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

    /// <summary>
    /// EV_OTHER_MESG (189) is neither EV_OTHERMESSAGE (65) nor EV_RESOURCE_OTHERMESSAGE (66).
    /// </summary>
    internal const byte EV_OTHER_MESG = 189;

    internal const byte EV_ACTIVE_UP_STARS = 190;

    internal const byte EV_ACTIVE_STATUS = 191;

    /// <summary>
    /// EV_REVIVE is 192; EV_RELIVE further down follows EV_PLAYER_DOREVIVE and is 129, and
    /// EV_NEWCOPY_REVIVE is 41.
    /// </summary>
    internal const byte EV_REVIVE = 192;

    internal const byte EV_SAVESKILL = 193;

    internal const byte EV_MUTIMATCH_GETINFO = 194;

    internal const byte EV_FEATHER_INFO = 195;

    internal const byte EV_PETSKILLITEM = 196;

    /// <summary>
    /// 197 ends the first run; 198 and 199 are skipped here, and the literal codes resume at 200.
    /// </summary>
    internal const byte EV_KILLMONSTER = 197;

    internal const byte EV_PK_GETALLINFO = 200;

    internal const byte EV_PK_START = 201;

    internal const byte EV_PK_END = 202;

    internal const byte EV_PK_INFO = 203;

    internal const byte EV_POWER_UPDATE = 204;

    internal const byte EV_GETTOPLIST = 205;

    internal const byte EV_GETLOGININFO = 206;

    internal const byte EV_HOLEBATTLE = 207;

    /// <summary>
    /// EV_PLAYER_BUFF (208) and EV_PLAYER_BUFFEFFECT (209) also carry the names EV_BUFF and
    /// EV_BUFF_EFFECT further down, so renumbering either one renumbers both names.
    /// </summary>
    internal const byte EV_PLAYER_BUFF = 208;

    internal const byte EV_PLAYER_BUFFEFFECT = 209;

    /// <summary>
    /// EV_PLAYER_TRAP jumps to 211, skipping 210 after EV_PLAYER_BUFFEFFECT (209); from here the
    /// codes rise by one to 250.
    /// </summary>
    internal const byte EV_PLAYER_TRAP = 211;

    internal const byte EV_MONSTER_CHANGETARGET = 212;

    internal const byte EV_MONSTER_DIE = 213;

    internal const byte EV_MONSTER_SKILLAIID = 214;

    internal const byte EV_PLAYER_TARGETCANCEL = 215;

    internal const byte EV_PLAYER_PERCENTHP = 216;

    internal const byte EV_COPY_ELITERESET = 217;

    internal const byte EV_GAMBLEONCE = 218;

    internal const byte EV_MONSTER_BUFF = 219;

    /// <summary>
    /// EV_MONSTER_BUFF (219) and EV_MONSTER_BUFFEFFECT (220) have no alias; the short EV_BUFF names
    /// further down point at the player codes 208 and 209.
    /// </summary>
    internal const byte EV_MONSTER_BUFFEFFECT = 220;

    /// <summary>
    /// EV_LEVELUP (221) is also EV_UP_LEVEL further down.
    /// </summary>
    internal const byte EV_LEVELUP = 221;

    internal const byte EV_MULTICOPY_SUCCESS = 222;

    /// <summary>
    /// EV_CHESTPIECE is 223; EV_CHEST_PIECE further down is 48.
    /// </summary>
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

    internal const byte EV_GET_TREASURE_REWARD = 247;

    internal const byte EV_GUILD = 248;

    internal const byte EV_GUILD_BATTLE = 249;

    /// <summary>
    /// ActiveMonsterRegion continues the run with 250, its highest number; no EV_ name uses 251 to
    /// 255.
    /// </summary>
    internal const byte ActiveMonsterRegion = 250;

    /// <summary>
    /// STATUS_ keys are a set apart from the event codes; they start at 43 and cluster in 43–48,
    /// 64–66, 70–76, 80–91 and 99–129.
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

    /// <summary>
    /// STATUS_PLAYER_HP (90) is declared before STATUS_MONSTER_SKILLID (89), so declaration order
    /// is not numeric order; check the whole list before taking a free number.
    /// </summary>
    internal const byte STATUS_PLAYER_HP = 90;

    internal const byte STATUS_MONSTER_SKILLID = 89;

    internal const byte STATUS_TARGET_ROLE_ID = 91;

    internal const byte STATUS_PLAYER_ID = 99;

    /// <summary>
    /// From here the keys reuse numbers of EV_ codes (STATUS_DROP_ID and EV_HOST_ENTER_SCENE are
    /// both 100); only a clash inside the STATUS_ set matters.
    /// </summary>
    internal const byte STATUS_DROP_ID = 100;

    internal const byte STATUS_DROP_MONEY = 101;

    internal const byte STATUS_DROP_MONEYID = 102;

    internal const byte STATUS_HONGON_STATES = 103;

    /// <summary>
    /// The four TRANS keys are 104 to 107 in index order, so STATUS_MONSTER_TRANS0 plus n is the
    /// key for index n, for n from 0 to 3.
    /// </summary>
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

    /// <summary>
    /// STATUS_PLAYER_TOTAL_HEALTH is 125, leaving 124 free after STATUS_PLAYER_HEALTH at 123.
    /// </summary>
    internal const byte STATUS_PLAYER_TOTAL_HEALTH = 125;

    internal const byte STATUS_COUNT = 126;

    internal const byte STATUS_RUN = 127;

    internal const byte STATUS_PREFAB_ID = 128;

    /// <summary>
    /// STATUS_RADIUS, 129, is the highest STATUS_ key; 114 and 124 are the only free numbers
    /// between 99 and 129.
    /// </summary>
    internal const byte STATUS_RADIUS = 129;

    /// <summary>
    /// Event codes of the handler in GlobalTools.DoPhotonEvent. A code the client itself raises to
    /// the other players (CharacterMovementMotor, Hero, Trap, TrapLogic, PlayerController,
    /// BuffManager) is the code of the event above that it sends, so those names stand for the same
    /// number. The others take the numbers still free in the event set (198, 199, 210, then 0 up),
    /// so no two cases of the handler's switch share a value.
    /// </summary>
    internal const byte EV_POSE = EV_PLAYER_POS;

    /// <summary>
    /// EV_PLAYER_HPBUFF_RECOVER is 216, the code of EV_PLAYER_PERCENTHP, so both names match the
    /// same event.
    /// </summary>
    internal const byte EV_PLAYER_HPBUFF_RECOVER = EV_PLAYER_PERCENTHP;

    internal const byte EV_PLAYER_TURN = EV_PLAYER_ROT;

    internal const byte EV_ANI = EV_PLAYER_ANI;

    internal const byte EV_DIRMOVE = EV_MOVEDIR;

    /// <summary>
    /// EV_FACEDIR is 116 (EV_PLAYER_ATTACK) and EV_STOP_FACEDIR is 215 (EV_PLAYER_TARGETCANCEL);
    /// the pair is far apart in number.
    /// </summary>
    internal const byte EV_FACEDIR = EV_PLAYER_ATTACK;

    internal const byte EV_STOP_FACEDIR = EV_PLAYER_TARGETCANCEL;

    internal const byte EV_RELIVE = EV_PLAYER_DOREVIVE;

    internal const byte EV_HERO_DIE = EV_PLAYER_DIE;

    /// <summary>
    /// 198 is the first of the two numbers skipped after EV_KILLMONSTER (197), so it meets no EV_
    /// literal above.
    /// </summary>
    internal const byte EV_BOX_CERATE = 198;

    internal const byte EV_HOLD_SKILL = EV_PLAYER_HOLDSKILLDO;

    internal const byte EV_HOLD_SKILL_CANCLE = EV_PLAYER_HOLDSKILLCANCLE;

    internal const byte EV_NET_DIR_INPUT = EV_PLAYER_DIRINPUT;

    internal const byte EV_SKILL_INPUT = EV_PLAYER_SKILL;

    internal const byte EV_BUFF = EV_PLAYER_BUFF;

    internal const byte EV_BUFF_EFFECT = EV_PLAYER_BUFFEFFECT;

    internal const byte EV_TRAP_DAMAGE = EV_PLAYER_TRAP;

    internal const byte EV_UP_LEVEL = EV_LEVELUP;

    internal const byte EV_EQUIP_CHANGE = EV_PLAYER_DRESS;

    /// <summary>
    /// EV_ITEM_THROW, EV_ITEM_GATHERED and EV_ITEM_GATHERED_RESULT are 126, 127 and 128, but
    /// EV_ITEM_THROW_BACK is 132, from EV_PLAYER_PICKUPSELF, not the next number.
    /// </summary>
    internal const byte EV_ITEM_THROW = EV_PLAYER_THROWITEM;

    internal const byte EV_ITEM_GATHERED = EV_PLAYER_PICKUPTHROWITEM;

    internal const byte EV_ITEM_GATHERED_RESULT = EV_PLAYER_THROWITEMPICKED;

    internal const byte EV_ITEM_THROW_BACK = EV_PLAYER_PICKUPSELF;

    /// <summary>
    /// 199 is the second number skipped after 197.
    /// </summary>
    internal const byte EV_UPDATE_SELFDATA = 199;

    /// <summary>
    /// 210 is the number skipped between EV_PLAYER_BUFFEFFECT (209) and EV_PLAYER_TRAP (211).
    /// </summary>
    internal const byte EV_PARTNER = 210;

    /// <summary>
    /// The numbering from 0 runs 0 to 8 and then 10 to 69; 9 is skipped where the chat alias sits
    /// with 105.
    /// </summary>
    internal const byte EV_UPDATE_SELFDATA_RESOURCE = 0;

    internal const byte EV_CAST_END = 1;

    internal const byte EV_ADD_ITEM_RESULT = 2;

    internal const byte EV_ADD_ITEM_RESULT_EX = 3;

    internal const byte EV_ADD_SOULSTONE_RESULT_EX = 4;

    internal const byte EV_ADD_GEM_RESULT_EX = 5;

    internal const byte EV_ADD_EQUIP_FEATHER_EX = 6;

    internal const byte EV_ADD_PETSKILLITEM_RESULT_EX = 7;

    internal const byte EV_SHOWTIPS = 8;

    /// <summary>
    /// Chat arrives as event 105, the event NetLogic.Chat and GMPeer.SysMsg raise to everyone.
    /// </summary>
    internal const byte EV_SHOWCHAT = EV_CHAT;

    /// <summary>
    /// EV_SHOWERRORCHAT is 10; EV_CHAT_ERROR above is the separate code 106.
    /// </summary>
    internal const byte EV_SHOWERRORCHAT = 10;

    internal const byte EV_SHOWLINKITEM = 11;

    internal const byte EV_SHOWTOPCHAT = 12;

    internal const byte EV_SRT_ADD_ATTR = 13;

    internal const byte EV_FRIEND_OP_RETURN = 14;

    internal const byte EV_BADGUY_OP_RETURN = 15;

    internal const byte EV_SHOW_TARGET = 16;

    internal const byte EV_CLEANOUT = 17;

    internal const byte EV_COPY_DIFFICULTY_STATUS = 18;

    internal const byte EV_ADD_HOLE_BATTLE_RESULT = 19;

    internal const byte EV_GROUP_CONFIRM_MATCH = 20;

    internal const byte EV_MATCH_GROUP_ASK = 21;

    internal const byte EV_GROUP_OTHER_JOIN = 22;

    internal const byte EV_OTHER_MYCONTROL = 23;

    internal const byte EV_GROUP_TEAM_IN_MATCH = 24;

    internal const byte EV_GROUP_LEAVE_READY_LIST = 25;

    internal const byte EV_GROUP_WAITING_FOR = 26;

    internal const byte EV_HOLE_CHANGE_MASETER = 27;

    internal const byte EV_ACTIVE_UPDATE_STAR = 28;

    /// <summary>
    /// EV_PK_UPDATE_INFO (29) is not EV_PK_INFO (203), and EV_PK_START_RETURN (31) is not
    /// EV_PK_START (201).
    /// </summary>
    internal const byte EV_PK_UPDATE_INFO = 29;

    /// <summary>
    /// EV_UPDATE_ACTIVECOUNT is 30, while EV_ActiveCountInfo above is 238.
    /// </summary>
    internal const byte EV_UPDATE_ACTIVECOUNT = 30;

    internal const byte EV_PK_START_RETURN = 31;

    internal const byte EV_OPERAT_PK = 32;

    internal const byte EV_UPDATE_LOGIN_INFO = 33;

    internal const byte EV_DO_HOLEBATTLE_WORK = 34;

    internal const byte EV_UPDATE_GAMBLE_INDEX = 35;

    internal const byte EV_ROB_DO = 36;

    internal const byte EV_UPDATE_GAME_POINT = 37;

    internal const byte EV_SHILIAN_UPDATE_DAY_GAME_POINT = 38;

    internal const byte EV_SYSTEM_MAINTENANCE_NOTICE = 39;

    internal const byte EV_SIGNEDRETURN = 40;

    internal const byte EV_NEWCOPY_REVIVE = 41;

    internal const byte EV_MUTIPUBCOPY_CREATEROOM = 42;

    internal const byte EV_GROUP_STOP_MATCH = 43;

    internal const byte EV_CLIENT_MATCHGROUPUPDATE = 44;

    internal const byte EV_BACKCHARACTER = 45;

    /// <summary>
    /// EV_MATCH_ACCECPTERROR is 46, apart from EV_MUTIMATCH_ACCECPT at 174.
    /// </summary>
    internal const byte EV_MATCH_ACCECPTERROR = 46;

    internal const byte EV_MATCH_TIME_OVER = 47;

    internal const byte EV_CHEST_PIECE = 48;

    internal const byte EV_CHEST_PK_END = 49;

    internal const byte EV_COMMON_MESSAGE_BOX = 50;

    internal const byte EV_UPDATE_ONLINEGIFIINFO = 51;

    /// <summary>
    /// EV_ADD_CATCH_SOULSTONE_RESULT is 52, while EV_CATCH_SOULTONE_RETURN above is 186.
    /// </summary>
    internal const byte EV_ADD_CATCH_SOULSTONE_RESULT = 52;

    internal const byte EV_UPDATE_MAIL_NUM = 53;

    internal const byte EV_ADD_COPY_TIME_RESULT = 54;

    internal const byte EV_DYNAMIC_ACTIVE_STATUS = 55;

    internal const byte EV_DYNAMIC_OTHER_STATUS = 56;

    internal const byte EV_REFRESH_MORE_EQUIP_RESULT = 57;

    internal const byte EV_COPYNET_NORMAL_REQ_START = 58;

    internal const byte EV_COPYNET_NORMAL_RES_START = 59;

    internal const byte EV_ADD_NEW_REFEQUIP_EX = 60;

    internal const byte EV_ACTIVE_Copy_STATUS = 61;

    /// <summary>
    /// EV_COMMON_UI_DATA is 62, while EV_Common_UI_Info above is 240.
    /// </summary>
    internal const byte EV_COMMON_UI_DATA = 62;

    internal const byte EV_CLIENT_QUERYRANK_RES = 63;

    internal const byte EV_CLIENT_WING_EQUIP = 64;

    internal const byte EV_OTHERMESSAGE = 65;

    internal const byte EV_RESOURCE_OTHERMESSAGE = 66;

    internal const byte EV_WORLDCOPY_OTHERMSG = 67;

    internal const byte EV_MENGXIN_MESSAGE = 68;

    /// <summary>
    /// EV_CHANGE_EQUIP, 69, is the last number of this run; the next free one is 70, and the run
    /// has room up to 99 before it meets the codes from 100.
    /// </summary>
    internal const byte EV_CHANGE_EQUIP = 69;

    /// <summary>
    /// Parameter keys of the events above. The sender and actor keys are where the Photon relay puts
    /// the raised table and the sender (245, 254); a key that a client-raised event fills is the key
    /// its sender uses (Hero.cs: item uid 0, item id 3; the STATUS_ keys of CharacterMovementMotor
    /// and TrapLogic; the RaiseEventDataType and GameDefine keys of PlayerController and
    /// BuffManager). The rest take numbers from 200 up, unique among these keys.
    /// </summary>
    internal const byte OV_ACTPRIM_ACTORID = 254;

    internal const byte OV_ACTPRIM_BROADCASTED_STATE = 245;

    /// <summary>
    /// The OV_ keys from here through OV_ACTCOMM_ELEMENTTYPE are the STATUS_ keys 43, 44, 46, 127,
    /// 99, 90 and 88, so renumbering one of those STATUS_ keys moves its OV_ name too.
    /// </summary>
    internal const byte OV_ACTOBJ_POS = STATUS_PLAYER_POS;

    internal const byte OV_ACTOBJ_ROTATION = STATUS_PLAYER_ROT;

    internal const byte OV_ACTCOM_POS = STATUS_PLAYER_MOVE;

    internal const byte OV_ACTCOMM_SHOULDSTAY = STATUS_RUN;

    internal const byte OV_ACTCOMM_PLAYERID = STATUS_PLAYER_ID;

    internal const byte OV_ACTCOMM_DAMAGETYPE = STATUS_PLAYER_HP;

    internal const byte OV_ACTCOMM_ELEMENTTYPE = STATUS_BEATTACK_TYPE;

    /// <summary>
    /// Literal keys count up from 200: 200 to 204 here, 205 to 212 after the two RaiseEventDataType
    /// keys, and 213 to 227 at the end.
    /// </summary>
    internal const byte OV_ACTCOMM_REDUCED_HP = 200;

    internal const byte OV_ACTCOMM_SKILLID = 201;

    internal const byte OV_ACTCOMM_HP = 202;

    internal const byte OV_ACTCOMM_MAXHP = 203;

    internal const byte OV_ACTCOMM_ANIINDEX = 204;

    /// <summary>
    /// The number comes from RaiseEventDataType at compile time; a member above 255 would not
    /// build, since an overflowing constant cast to byte is a compile error.
    /// </summary>
    internal const byte OV_ACTCOMM_TARGETID = (byte)RaiseEventDataType.Target_PlayerID;

    internal const byte OV_ACTCOMM_SKILLDIR = (byte)RaiseEventDataType.Skill_Face_Dir;

    internal const byte OV_DROPLIST = 205;

    internal const byte OV_DROP_ID = 206;

    internal const byte OV_DROPITEM_ID = 207;

    internal const byte OV_BOX_BOUND_X = 208;

    internal const byte OV_BOX_BOUND_Z = 209;

    internal const byte OV_MOVESTATE = 210;

    internal const byte OV_SPECIAL_DROPLIST = 211;

    internal const byte OV_ACTCOMM_SKILLFLAG = 212;

    /// <summary>
    /// Taken from GameDefine.GP_SYNC_INDEX_ATTR in the same compile-time way as the
    /// RaiseEventDataType keys.
    /// </summary>
    internal const byte OV_CAST_ACTORID = (byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_NET_ID;

    internal const byte OV_ITEM_UID = 0;

    internal const byte OV_ITEM_TID = 3;

    internal const byte OV_UPDATE_SELFDATA_KEY = 213;

    internal const byte OV_UPDATE_SELFDATA_VALUE1 = 214;

    internal const byte OV_UPDATE_SELFDATA_VALUE2 = 215;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_KEY = 216;

    internal const byte OV_UPDATE_SELFDATA_MAIN_KEY = 217;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_VALUE1 = 218;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_PLAYERTYPE = 219;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_SERVERNAME = 220;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_RETURN_NUM = 221;

    internal const byte OV_UPDATE_SELFDATA_RESOURCE_COST_NUM = 222;

    /// <summary>
    /// OV_PK_TYPE through OV_COPY_ENTER_TIME close the literal run at 227, so the next free literal
    /// key is 228; an OV_ key may equal an EV_ code, as 223 is also EV_CHESTPIECE.
    /// </summary>
    internal const byte OV_PK_TYPE = 223;

    internal const byte OV_COM_KEY = 224;

    internal const byte OV_NEW_COPYTYPE_KEY = 225;

    internal const byte OV_COPY_BUY_TIME = 226;

    internal const byte OV_COPY_ENTER_TIME = 227;
}
public static class DropConst
{
    internal const int DropMaxRand = 100;

    internal const int DropGoldRate = 100;

    internal const int MaxEquipType = 7;

    /// <summary>
    /// The six quality weights below add up to exactly MaxEquipQlt: 5500 + 3800 + 500 + 150 + 30 +
    /// 20 = 10000, which as parts of 10000 is 55%, 38%, 5%, 1.5%, 0.3% and 0.2%; changing one
    /// weight leaves the total off MaxEquipQlt unless another changes with it.
    /// </summary>
    internal const int MaxEquipQlt = 10000;

    internal const int EquipQlt1 = 5500;

    internal const int EquipQlt2 = 3800;

    internal const int EquipQlt3 = 500;

    internal const int EquipQlt4 = 150;

    internal const int EquipQlt5 = 30;

    internal const int EquipQlt6 = 20;

    /// <summary>
    /// Each min equals its max, so a range between them holds one value: 2 for blue, 3 for yellow.
    /// </summary>
    internal const int PropertyNumBlueMin = 2;

    internal const int PropertyNumBlueMax = 2;

    internal const int PropertyNumYellowMin = 3;

    internal const int PropertyNumYellowMax = 3;
}
/// <summary>
/// Item types numbered explicitly from 1 to 11; EIT_MaxCount is 12, one more than the last, so it
/// counts slots 0 to 11 with slot 0 unnamed.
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
    EIT_MaxCount = 12,
    /// <summary>
    /// Item types compared with baseItem.type (WishingScoreStoreFrame), so they carry the ItemType
    /// numbers; E_TYPE_FUWEN is the rune bag's slot type, the seal type that bag holds.
    /// </summary>
    WINGNEW = (int)ItemType.ItemType_Wing,
    SUIT = (int)ItemType.Ring,
    E_TYPE_FUWEN = (int)ItemType.ItemType_Seal
}
