/// <summary>
/// WT_NO is -1 and WT_ANY is 0, the default; the remaining values run 1 to 7.
/// </summary>
public enum WEAPON_TYPE
{
    WT_NO           = -1,
    WT_ANY          = 0,
    WT_NONE         = 1,
    WT_SWORD        = 2,
    WT_BOW          = 3,
    WT_STICK        = 4,
    WT_SWORD_BOW    = 5,
    WT_SWORD_STICK  = 6,
    WT_BOW_STICK    = 7,
}
