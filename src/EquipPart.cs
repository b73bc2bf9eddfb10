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
    /// <summary>
    /// The number of general parts, all of the above.
    /// </summary>
    NumberOfGeneral = EPartMax,
    /// <summary>
    /// Keys of another player's equipment models (GlobalTools.ShowOtherRoleInfo): the parts above.
    /// </summary>
    EquipPart_Weapon = EPartWeapon,
    EquipPart_Helmet = EPartHead,
    EquipPart_Clothes = EPartBody,
    EquipPart_Glove = EPartHand,
    EquipPart_Boot = EPartShoe,
    EquipPart_Sholder = EPartShoulder,
}
