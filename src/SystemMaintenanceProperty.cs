/// <summary>
/// Maintenance properties; TitleType, value 0, is the only member.
/// </summary>
public enum SystemMaintenanceProperty
{
    TitleType = 0
}
