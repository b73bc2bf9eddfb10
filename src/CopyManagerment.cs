/// <summary>
/// Copy groups with their own rules.
/// </summary>
public enum CopyManagerment
{
    DragonBoat,
}
