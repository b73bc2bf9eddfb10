/// <summary>
/// Keys 0 to 2 of the daily game point state and its mail.
/// </summary>
public enum DayGamePointProperties
{
    MailIsGot = 0,
    LastTime = 1,
    GamePoint = 2
}
