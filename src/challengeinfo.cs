/*
 * Holds two public integers: a highest rank and a jump level.
 */
using LitJson;
using UnityEngine;

public class ChallengeInfo {
    public int m_nHighestRank;
    public int m_nJumpLevel;

    /// <summary>
    /// Leaves both fields at their default of zero.
    /// </summary>
    public ChallengeInfo() { }
}
