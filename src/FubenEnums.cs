/*
 * Four enums numbered from 0 in declaration order. FUBEN_DOOR_TYPE ends with MaxCount, which is 8,
 * the count of members before it; CopyState's default value is State_None.
 */
using UnityEngine;

public enum FUBEN_DOOR_TYPE
{
    NORMAL,
    HERO,
    EXIT,
    DEMON_GAllERY,
    NEXT_WAVE,
    NEXT_FLOOR,
    MUTI_MAN,
    LimitCopy,
    MaxCount,
}
public enum CopyState
{
    State_None,
    State_Active,
    State_InActive,
    State_Gray,
}
public enum FubenFrameType
{
    SINGLE_MAN,
    SINGLE_HERO,
    Muti_MAN,
    DEMON_SQUARE,
    DEMON_GALLERY,
    LIMIT_COPY,
    COPY,
}
public enum FrameAnchoPoint
{
    FAP_LEFT,
    FAP_RIGHT,
    FAP_CENTER,
    FAP_BKCENTER,
    FAP_MAIN,
    FAP_REALLY_MAIN,
}
