/*
 * Holds one challenge's two player names, rank (default -1) and result.
 */
using UnityEngine;

public class PKInfo
{
    public string challengePlayer = string.Empty;
    public string bechallengePlayer = string.Empty;
    public int Rank = -1;
    public PkResult result = PkResult.Result_Draw;
}
