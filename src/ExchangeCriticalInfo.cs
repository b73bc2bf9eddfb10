/*
 * Holds two counters, m_nTimes and m_nGolds, both starting at zero.
 */
using UnityEngine;


public class ExchangeCriticalInfo
{
    public int m_nTimes = 0;
    public int m_nGolds = 0;

}
