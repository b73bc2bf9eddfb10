//夯火排序枚举
public enum TortchHotchEleSortType
{
    /// <summary>
    /// Explicit values 0 to 3 give Gift the lowest number and Disable the highest.
    /// </summary>
    Gift = 0,
    Enable = 1,
    HalfEnable = 2,
    Disable = 3,
}
