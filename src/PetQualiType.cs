/// <summary>
/// Index of a pet's six qualifications in SinglePet.m_nQualifications, in the order the server's
/// int[6] carries them (health, attack, armor, resistance, dodge, critical).
/// </summary>
public enum PetQualiType
{
    MaxHealth = 0,
    Attack,
    ArmorClass,
    Resistance,
    DodgeClass,
    CriticalClass,
}
