/// <summary>
/// RoleType of a hero: 1 strength, 2 agility, 3 intelligence (HeroAttrData's main attribute).
/// </summary>
public enum EHeroType
{
    Warrior = 1,
    Hunter = 2,
    Wizard = 3,
}
