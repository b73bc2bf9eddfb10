/// <summary>
/// The icon of the item being dragged, which follows the touch.
/// </summary>
public class UICursor
{
    static string s_SpriteName;

    public static void Set(UIAtlas atlas, string spriteName)
    {
        s_SpriteName = spriteName;
    }

    public static void Clear()
    {
        s_SpriteName = null;
    }

    /// <summary>
    /// An item is being dragged.
    /// </summary>
    public static bool ContainItem()
    {
        return !string.IsNullOrEmpty(s_SpriteName);
    }
}
