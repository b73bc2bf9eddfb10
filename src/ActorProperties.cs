/// <summary>
/// Holds one constant, PlayerName, set to 255, the largest byte value.
/// </summary>
public class ActorProperties 
{
    public const byte PlayerName = 255;
}
