/// <summary>
/// One value, NO_HIDE_TOOLTIP, set to 0, which is also this enum's default.
/// </summary>
public enum TAG_FLAG
{
    NO_HIDE_TOOLTIP = 0,
}
