/// <summary>
/// Holds a fixed array of four profession name strings, indexed from zero.
/// </summary>
internal static class ProfessionDefine
{
    internal static string[] proessions = new string[] { "Warrior", "Archer", "Master", "General" };
}
