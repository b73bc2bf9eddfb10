/// <summary>
/// Keys and sub-types of the server's other-message reply (GlobalTools.OtherMessageReturn). The
/// sub-types share one switch with GemOpCode's and with the literal cases 29 and 30, so all are distinct.
/// </summary>
public static class OtherOpCode
{
    /// <summary>
    /// The first six constants, 0 to 5, are parameter keys; the sub-types below restart at 1, so
    /// sub-types 1 to 5 equal PARAMETER1 to PARAMETER5 in value and the two sets must not be mixed
    /// up.
    /// </summary>
    public const byte SUB_OPERATE_TYPE = 0;
    public const byte PARAMETER1 = 1;
    public const byte PARAMETER2 = 2;
    public const byte PARAMETER3 = 3;
    public const byte PARAMETER4 = 4;
    public const byte PARAMETER5 = 5;
    public const byte GET_DAILY_LEVEL_REWARD_RECORD = 1;
    public const byte WORLD_BOSS_RANK_NAME_DAMAGE = 2;
    public const byte WORLD_BOSS_RANK = 3;
    public const byte IS_ENTER_FININSH_SM_TOWER = 4;
    public const byte CHALLENGE_SUCCESS = 5;
    public const byte GET_CHEST_AWARD_SUCCESS = 6;
    public const byte GET_CHEST_AWARD_FAIL = 7;
    public const byte GET_REWARD_INFO = 8;
    public const byte GET_LOGIN_GAMBLE_INIT = 9;
    public const byte GET_LOGIN_GAMBLE_REFRESH = 10;
    public const byte GET_PUBLIC_DATA = 11;
    public const byte GET_WING_FASTDEVELOP = 12;
    public const byte CDKEY_GET_BASEINFO = 13;
    public const byte CDKEY_USE_COMMONWARD = 14;
    public const byte CDKEY_USE_REWARDCODE = 15;
    public const byte BIND_RENREN_AWARD_GET = 16;
    public const byte GET_APP_STOREPRODUCT = 17;
    public const byte GET_FREETIME_LEFTTIME = 18;
    public const byte GET_RUNEWISH_OPEN = 19;
    public const byte GET_PK_AWARD = 20;
    public const byte NEW_ROLE_DATA_NULL = 21;
    public const byte ENTER_SINGLE_COPY = 22;
    public const byte GET_SERVER_TIME = 23;
    public const byte END_BATTLE_ARENA = 24;
    public const byte GET_CONVERT_RICE_BACK = 25;
    public const byte GET_CONVERT_CHARACTOR_BACK = 26;
    public const byte GET_WEAPON_ORDER = 27;
    public const byte OPERATE_SKILL = 28;
    public const byte GET_TRESURE__EXCHANGEGOODS = 31;
    public const byte GET_FACEBOOK_FAN_STATU = 32;
    /// <summary>
    /// GUIDE_UI, 33, is the highest sub-type here; a new one must differ from these, from
    /// GemOpCode's values and from 29 and 30, because all are case labels of one switch, where a
    /// repeated label fails to compile.
    /// </summary>
    public const byte GUIDE_UI = 33;
}
