/// <summary>
/// Keys for the hero's game points and their last time.
/// </summary>
public enum HeroGamePointProperties
{
    GamePoint = 0,
    LastTime = 1
}
