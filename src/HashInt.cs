/*
 * Integer keys for a role's id, name, sex, level and type.
 */
namespace Protocol
{
    public enum HashInt
    {
        RoleID = 0,
        Name = 1,
        Sex = 2,
        Level = 3,
        RoleType = 4
    }
}
