/*
 * Three return kinds numbered 1 to 3; zero, the default, matches none.
 */
using UnityEngine;

public enum GAMERETURN_TYPE
{
    GAMERETURN_LOGIN = 1,
    GAMERETURN_ROOM = 2,
    GAMERETURN_ROLEINFO = 3,
}
