/// <summary>
/// Keys 1 to 6, one per model slot a role wears.
/// </summary>
public enum FashionDressPropertyCode
{
    BodyModelID = 1,
    PantsModelID = 2,
    FashionDressModelID = 3,
    FashionWeaponModelID = 4,
    HeadModelID = 5,
    WeaponModelID = 6
}
