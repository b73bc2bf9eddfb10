/// <summary>
/// Kinds of item use NetLogic reports to the server, by the type of the item used: a pet egg.
/// </summary>
public enum UseItemEvent
{
    Pet = ItemType.ItemType_PetEgg,
}
