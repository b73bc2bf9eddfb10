/*
 * Serializable entry pairing a check with an action, three numeric parameters and a runtime IsDo
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class MonsterEvent
{
    public MonsterEvtCheck m_ec;
    public MonsterEvtDo m_ed;
    public float m_Value0 = 0.0f;
    public float m_Value1 = 0.0f;
    public float m_Value2 = 0.0f;
    public bool IsDo { get; set; }
}
