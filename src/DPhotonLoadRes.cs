/// <summary>
/// Groups of numeric codes: two static classes with explicit int and short values, and thirteen
/// enums whose members are numbered from 0 in declaration order. Eleven of the enums are
/// byte-backed, so each value fits in one byte. Because numbering follows position, inserting a
/// member shifts the number of every member after it.
/// </summary>
public static class DActive_TimeLimit_Type
{
    internal const int DA_ForEver = -1;

    internal const int DA_Relaative = 0;

    internal const int DA_Time = 1;
}
public enum E_ROOM_INFO : byte
{
    GAMEID,
    GAMETYPE,
    ROOMNAME,
    SCENEID,
    HARDLEVEL,
    PASSWORD,
    MEMBERCOUNT
}
/// <summary>
/// SCENEID and HARDLEVEL are 3 and 4 here, the same numbers as in E_ROOM_INFO.
/// </summary>
public enum E_ROOM_SEARCH : byte
{
    PAGEINDEX,
    ROOMCOUNT,
    ROOMS,
    SCENEID,
    HARDLEVEL
}
public enum E_LOGIN_ROLE_INFO : byte
{
    ROLE_ID,
    ROLE_NAME,
    ROLE_TYPE,
    ROLE_SEX,
    ROLE_LEVEL
}
public enum E_GET_ITEM_INFO : byte
{
    ITEM_INFO,
    GET_TYPE,
    GEM_INFO,
    FEATHER_INFO,
    FASHION_INFO
}
public enum E_GET_OtherDataINFO : byte
{
    ACTIVESOULINFO,
    PEERAGEWARD,
    ACTIVECOUNT,
    CHALLAGEINFO,
    FRIENDS,
    GET_COPYINFO_GROUPID,
    GET_COPYINFO_LIST,
    GET_MISSION,
    GET_ACTIVEINFO,
    FREEACSTIME,
    USEALLSTAR,
    EXPALLTIME
}
public enum E_GET_ROLE_INFO : byte
{
    ROLE_INFO
}
public enum GET_ROOMMEMBER_INFO : byte
{
    ROOM_INFO_ID
}
public enum ENTERMUTICOPY : byte
{
    EMC_COPY_ID
}
public enum ENTERSINGLECOPY : byte
{
    ESC_COPY_ID
}
public enum ENTERMAINSCENE : byte
{
    EMS_SCENE_NAME,
    EMS_SCENE_TYPE,
    EMS_SCENE_TIME
}
public enum EXP_DISAPEAR
{
    LEFT,
    RIGHT,
    UP,
    OPEN,
    JUMP,
    PAOWUXIAN
}
public enum E_AUTH_ACCOUNT : byte
{
    ACCOUNT,
    PASSWORD,
    TYPE,
    M_TYPE,
    M_ID
}

public static class ENTER_COPY_ERROR
{
    /// <summary>
    /// Errors count down from -1 to -6, none is zero, and the next would be -7.
    /// </summary>
    internal const short NOT_EXIST_COPY = -1;

    internal const short NOT_ENOUGH_GAMEPOINT = -2;

    internal const short NOT_ENOUGH_ITEM = -3;

    internal const short NOT_ENOUGH_TIME = -4;

    internal const short NOT_IN_ACT_TIME = -5;

    internal const short NOT_ENOUGH_ALLTIME = -6;
}
public enum GM_TYPES
{
    GM_TYPE_DISSCONNECT
}
