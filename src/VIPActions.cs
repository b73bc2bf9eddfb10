/// <summary>
/// Nine actions are numbered 0 to 8 by order, and VIP_Max is 9, equal to their count.
/// </summary>
public enum VIPActions
{
    VIP_ActiveSoulCircle,
    VIP_FreeRevive,
    VIP_HangOnTime,
    VIP_ExchangeTime,
    VIP_Gamble,
    VIP_CatchSoul,
    VIP_Refresh,
    VIP_RefreshSeal,
    VIP_Challenge,
    VIP_Max
}
