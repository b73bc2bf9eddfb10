/*
 * Serializable record holding a case id, an active flag, a scene object and an integer.
 */
using UnityEngine;
using System;

[Serializable]
public class CasePointData
{
    public int       m_CaseId;
    public bool      m_bActive;
    public GameObject     m_Obj;
    public int       m_nPercent;

    public CasePointData()
    {
        m_bActive = false;
        m_Obj = null;
        // Defaults to 100, while m_CaseId stays at 0.
        m_nPercent = 100;
    }
}
