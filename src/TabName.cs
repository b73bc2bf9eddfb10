/// <summary>
/// Keys of the player-state tables raised to the other players: PLAYER_STAT carries the buff
/// effect command (1 add with its node, 2 delete) that PlayerController.BuffEffectInput reads.
/// </summary>
public enum TabName : byte
{
    PLAYER_STAT = (byte)RaiseEventDataType.BuffEffectCmdType,
}
