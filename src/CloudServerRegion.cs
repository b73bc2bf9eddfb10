/// <summary>
/// Four named values, EU, US, Asia and Japan, numbered 0 to 3 in order.
/// </summary>
public enum CloudServerRegion
{
    EU,
    US,
    Asia,
    Japan
}
