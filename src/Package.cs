/// <summary>
/// Sizes of the bags: a page of the backpack holds NORMAL_SLOT_MAX slots (HeroBackpack's 16).
/// </summary>
public static class Package
{
    public enum PACK_DEFINE
    {
        NORMAL_SLOT_MAX = 16,
    }
}
