/// <summary>
/// Copy types the challenge monster creator runs (numbers of CopyType; the turn challenge has the
/// one number between 1 and 14 that no other caller names).
/// </summary>
public enum GameCopyType
{
    TYPE_CHALLENGE = CopyType.CopyType_Challenge,
    TYPE_CHALLENGE_TURN = 7,
    TYPE_SMTOWER = CopyType.CopyType_SMT,
}
