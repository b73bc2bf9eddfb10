/// <summary>
/// Item types (the type column, see ItemType) the tooltips tell apart.
/// </summary>
public static class ITEM_TYPE
{
    public const int IT_GEM = (int)ItemType.ItemType_SocketGem;
    public const int ITEM_TYPE_STIGMATA = (int)ItemType.ItemType_Seal;
    public const int ITEM_TYPE_PET = (int)ItemType.ItemType_PetEgg;
    public const int ITEM_TYPE_FASHION = (int)ItemType.ItemType_Fashion;
    public const int ITEM_TYPE_SKILLSCROLL = (int)ItemType.ItemType_SkillBook;
    public const int ITEM_TYPE_SKILLBOOK = (int)ItemType.ItemType_PetSkillBook;
}
