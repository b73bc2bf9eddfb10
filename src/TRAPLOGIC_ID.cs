/// <summary>
/// Two int constants: TRAPLOGIC_SKILL is 0 and TRAPLOGIC_OBJ is 1.
/// </summary>
internal static class TRAPLOGIC_ID
{
    internal const int TRAPLOGIC_SKILL = 0;
    internal const int TRAPLOGIC_OBJ = 1;
}
