using UnityEngine;

/// <summary>
/// One buff slot of a BuffManager: the buff id, its stack count, when it began and ends, the skill
/// that gave it, its logic with that logic's data, and its effect object.
/// </summary>
[System.Serializable]
public class BuffInfo
{
    public int m_Id;
    public int m_count;
    public float m_StartTime;
    public float m_EndTime;
    public int m_nSkillId;
    public BuffLogic m_buffLogic;
    public LogicData m_LogicData;
    public GameObject m_Effect;
}
