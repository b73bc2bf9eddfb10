/// <summary>
/// Slots run 0 to 6 by order; SOUL_MAX is 7, which equals the number of slots before it.
/// </summary>
public enum SoulSlot
{
    SOUL_WEAPON = 0,
    SOUL_HELMET,
    SOUL_SHOULDER,
    SOUL_BODY,
    SOUL_GLOVE,
    SOUL_BELT,
    SOUL_BOOT,

    SOUL_MAX
}
