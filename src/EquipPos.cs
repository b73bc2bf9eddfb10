/// <summary>
/// Places of the five body models in RoleDataRaw.DressingModels (indexed by EquipPart; the
/// weapon is held apart in WeaponID).
/// </summary>
public enum EquipPos
{
    EP_SHOULDER = EquipPart.EPartShoulder,
    EP_CHEST = EquipPart.EPartBody,
    EP_FASHION_BODY = EquipPart.EPartHand,
    EP_FASHION_PANTS = EquipPart.EPartShoe,
    EP_PANTS = EquipPart.EPartHead,
}
