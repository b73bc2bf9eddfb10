/*
 * Holds a GameObject reference and float settings as plain serializable data, with no behavior of
 * its own.
 */
using UnityEngine;

[System.Serializable]
public class AlphaAniKeyFloat
{
    public GameObject EffectObj;
    public float m_f0Frame;
    public float m_f01Frame;
    public float m_f11Frame;
    public float m_f10Frame;
    public float m_fdist0;
    public float m_fdist01;
    public float m_fdist11;
    public float m_fdist10;
    public float m_fdist0e;
    /// <summary>
    /// Defaults to 1, while the other float fields start at 0.
    /// </summary>
    public float m_fMaxColor = 1f;
};
