/// <summary>
/// The value kinds a buff fixes through BuffManager.BuffFixValue, matched against buffconfig.nParam0
/// (the other kinds are plain numbers at their callers: 1 walk speed, 2 life, 3 armour, 4 attack,
/// 6 resistances, 9 critical, 10 dodge); 5, the one between them, is the damage taken.
/// </summary>
public enum BUFF_FIXVALUE_TYPE
{
    FIX_SKILLDAMAGE = 5,
}
