/// <summary>
/// buffconfig.nType (an int): a plain buff (0) only lasts ContinuousTime; a continued buff ticks
/// every Interval; a once buff acts on its first update and goes; a forever buff ignores its end
/// time.
/// </summary>
public static class BUFF_TYPE
{
    public const int BUFF_CONTINUED = 1;
    public const int BUFF_ONCE = 2;
    public const int BUFF_FOREVER = 3;
}
