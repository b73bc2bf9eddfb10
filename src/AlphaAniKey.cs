/*
 * Serializable settings that pair an effect object with several frame counts and a total color
 * value.
 */
using UnityEngine;


[System.Serializable]
public class AlphaAniKey
{
    public GameObject EffectObj;
    public int m_MaxFrame = 0;
    public int m_0Frame = 0;
    public int m_01Frame = 0;
    public int m_11Frame = 0;
    public int m_10Frame = 0;
    // 对象总的颜色值
    public float m_fMaxColor = 1f;
}
