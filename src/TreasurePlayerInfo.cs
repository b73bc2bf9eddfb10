/*
 * Holds a player name and a gem count, with no behavior.
 */
using UnityEngine;


public class TreasurePlayerInfo
{
    public string m_Name;
    public int m_Gem;

}
