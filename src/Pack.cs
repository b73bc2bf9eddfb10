/// <summary>
/// Qualities (the quality column, see ITEM_QUALITY) the store tests for.
/// </summary>
public static class Pack
{
    public enum Quality
    {
        RED = ITEM_QUALITY.RED,
    }
}
