/// <summary>
/// Kind of a pet challenge request (OpParam.ChallengePet_OperateType of OpCode.Rasie_ChallengePet).
/// </summary>
public enum ChallengePetOperate : byte
{
    Open = 0,
    Buff,
    Refresh,
    BuyItem,
    Finish,
    GiftWard,
    Start,
    GetProcess,
}
