/// <summary>
/// Item types (see ItemType) the guild store previews as a whole: mounts (wings) and fashion suits.
/// </summary>
public static class MyItems
{
    public static class SuitType
    {
        public const int t_Mounts = (int)ItemType.ItemType_Wing;
        public const int t_SingleSuit = (int)ItemType.ItemType_Fashion;
    }
}
