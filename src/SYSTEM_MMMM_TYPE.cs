/// <summary>
/// Two values by declaration order: MMM_KUANGDONG_ is 0 and MMM_OTHER is 1.
/// </summary>
public enum SYSTEM_MMMM_TYPE
{
    MMM_KUANGDONG_,
    MMM_OTHER
};
