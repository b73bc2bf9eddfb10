/// <summary>
/// Sub-operations of OpCode.Raise_GetMsg, sent under OpParam.GetMsg_Type.
/// </summary>
public enum MsgEventViction
{
    GET = 1,
    Read = 2,
    GetReward = 3
}
