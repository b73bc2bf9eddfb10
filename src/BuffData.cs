/*
 * Holds one buff's id, name, description, type, value, time and effect ids, with no behavior.
 */
using UnityEngine;

public class BuffData
{
    public int m_Id;
    public string m_Name;
    public string m_Desc;
    public int m_Type;
    public int m_Value;
    public float m_Time;
    //开始出效果
    public int m_EffectId;
    //结束特效
    public int m_EffectEndId;
}
