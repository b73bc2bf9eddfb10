using UnityEngine;

[System.Serializable]
public class KeyEffect
{
    /// <summary>
    /// Selects whether the effect is placed in local or world space.
    /// </summary>
    public bool m_LocalOrWorld; //effect position local or world
    public eHitType m_EffectType;
    public GameObject m_preEffect;
}
