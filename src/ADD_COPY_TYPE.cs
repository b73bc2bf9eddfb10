/// <summary>
/// Names a single member, numbered 1; the enum declares no other values.
/// </summary>
public enum ADD_COPY_TYPE
{
    ADD_NORMAL_FB_TIMES = 1
}
