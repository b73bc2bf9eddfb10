/*
 * Stores a hero's serializable peerage progress (level, experience, 72 award slots) and looks up
 * the experience needed for the next level in PeeragesConfig.
 */
using UnityEngine;
using System;

[Serializable]
public class HeroPeerage
{
    public int m_nLevel;
    public int m_nExp;
    public int[] m_nAwards;

    public HeroPeerage()
    {
        this.Init();
    }

    public int m_nNeedExp
    {
        get
        {
            int needExp = 0;
            // The requirement stays 0 at level 18 or higher, or before config loads; the starting
            // level of -1 reads entry 0.
            if (PeeragesConfig.dic != null && m_nLevel < 18)
                needExp = PeeragesConfig.dic[m_nLevel + 1].NeedExp;
            return needExp;
        }
    }

    public void Init()
    {
        m_nLevel = -1;
        m_nExp = 0;
        // An existing array is kept and zeroed in place, so it needs at least 72 entries.
        if (m_nAwards == null)
            m_nAwards = new int[72];

        for (int i = 0; i < 72; ++i)
        {
            m_nAwards[i] = 0;
        }
    }
}
