/// <summary>
/// Keys of the table sent with a store purchase: info holds the index of the chosen price.
/// </summary>
public enum GameReturnKey
{
    info = 1,
}
