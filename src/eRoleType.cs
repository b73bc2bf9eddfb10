/// <summary>
/// A role's class as the server numbers it (1 warrior, 2 archer, 3 mage, as Relations.cs notes).
/// </summary>
public enum eRoleType
{
    Warrior = 1,
    Ranger = 2,
    Mage = 3,
}
