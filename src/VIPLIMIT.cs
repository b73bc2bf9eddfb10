/// <summary>
/// Slots of RoleDataRaw.m_VIPActionTimes counting the day's VIP-limited refreshes: the free
/// equipment refresh (the login's freerefresh goes to slot 6) and the seal refresh.
/// </summary>
public enum VIPLIMIT
{
    VIPLIMIT_Refresh = 6,
    VIPLIMIT_RefreshSeal = 7,
}
