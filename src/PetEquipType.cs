/// <summary>
/// The guard slot a pet is set in. 0 is no slot (a pet that may be summoned); the code names it
/// four ways, all the same value. The six slots follow the stat order of SinglePet.PetAddGuardAttr.
/// </summary>
public enum PetEquipType
{
    PetEQ_Null = 0,
    PetEQ_None = 0,
    None = 0,
    NONE = 0,
    PetEQ_Atk,
    PetEQ_Def,
    PetEQ_Res,
    PetEQ_MHP,
    PetEQ_Dod,
    PetEQ_Cri,
}
