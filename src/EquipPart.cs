/// <summary>
/// EPartMax is 6, the number of slots above it, so keep it last.
/// </summary>
public enum EquipPart
{
    EPartShoulder,
    EPartBody,
    EPartHand,
    EPartShoe,
    EPartHead,
    EPartWeapon,
    EPartMax,
}
