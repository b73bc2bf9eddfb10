/// <summary>
/// The trap effect command of a remote player's trap event: an effect at a given spot or one
/// placed with the trap (both carry an effect id and a position).
/// </summary>
public enum TrapEffectCmdType
{
    Specify_Trap_Effect = 1,
    Placement_Trap_Effect = 2,
}
