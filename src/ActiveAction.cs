/*
 * Holds one activity's progress counters, award flags and three maximum times, with Clear
 * resetting it.
 */
using System.Collections.Generic;

public class ActiveAction
{
    public int                m_nCurrentStar;
    public int                m_nCurrentTime;
    public List<bool>         AwardStat = new List<bool>();
    public int[]              m_nMaxTime = new int[3];
    public void Clear()
    {
        m_nCurrentStar = 0;
        m_nCurrentTime = 0;
        // Emptying the list first leaves exactly three award flags, all true, however many existed
        // before.
        AwardStat.Clear();
        AwardStat.Add(true);
        AwardStat.Add(true);
        AwardStat.Add(true);
    }
}
