/// <summary>
/// Index into Health.defs: physical defence first, then the four element resistances.
/// </summary>
public enum HurtType
{
    PHYSIC = 0,
    ICE,
    FIRE,
    THUNDER,
    POISION,
}
