/*
 * Holds a player's name, score and rank as plain fields.
 */
using UnityEngine;

public class RankPlayerInfo
{
    public int m_nPlayerScore;
    public string m_PlayerName;
    public int m_nPlayerRank;
}
