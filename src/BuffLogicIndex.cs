/// <summary>
/// Keys of the buff effect event's hashtable (BuffManager.SendBuffEffectEvent/SendBuffDeleteEvent):
/// the keys that PlayerController.BuffEffectInput reads on the other players' side.
/// </summary>
public enum BuffLogicIndex : byte
{
    BUFF_ID = (byte)RaiseEventDataType.BuffID,
    BUFF_EFFECT_SELF = (byte)RaiseEventDataType.EffectID,
    BUFF_EFFECT_END = (byte)RaiseEventDataType.EffectID,
    BUFF_NODE_SELF = (byte)RaiseEventDataType.BindName,
}
