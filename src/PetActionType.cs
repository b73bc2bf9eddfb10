/// <summary>
/// What a pet is doing (SinglePet.m_ActionType); nothing reads or sets a value of it yet.
/// </summary>
public enum PetActionType
{
}
