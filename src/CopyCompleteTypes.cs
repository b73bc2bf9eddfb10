/// <summary>
/// Complete types (ints, as CopyManager.m_nCurrentCopyCompleteType holds them) that set their own
/// time limit: survive for m_nCompleteCoefficient seconds, or the DIJING countdown; they follow the
/// CopyAchievement numbers.
/// </summary>
public static class CopyCompleteTypes
{
    public const int SURVIVAL = 7;
    public const int DIJING = 8;
}
