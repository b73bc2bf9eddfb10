/// <summary>
/// Pet sync kinds: the RaiseEventDataType.PetOP values PlayerController sends (1 create, 2 player pet, 3 remove, 4 remove player pet).
/// </summary>
public enum NetType
{
    NetType_AddPet = 1,
    NetType_AddPlayerPet = 2,
    NetType_RemovePet = 3,
    NetType_RemovePlayerPet = 4
}
