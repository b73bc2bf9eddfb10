/*
 * Holds an integer time and a gift status, with no behaviour.
 */
using UnityEngine;

public class RankFloorInfo
{
    public int m_nTime;
    public GiftStatus m_Gift;
}
