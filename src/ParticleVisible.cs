/*
 * Keeps the first particle child inactive except while this object's renderer is seen by a camera.
 * A legacy ParticleEmitter is preferred over a ParticleSystem when both exist.
 */
using UnityEngine;

public class ParticleVisible : MonoBehaviour 
{
    #region PRIVATE MEMBERS
    private GameObject m_child;
    #endregion

    #region MONO BEHAVIOUR

    void Start()
    {
        ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
        if (emitter)
        {
            m_child = emitter.gameObject;
        }
        else
        {
            ParticleSystem ps2 = gameObject.GetComponentInChildren<ParticleSystem>();
            if (ps2)
            {
                m_child = ps2.gameObject;
            }
        }
        if (m_child)
        {
            // The particles start hidden and appear only after the first OnBecameVisible.
            m_child.SetActive(false);
        }
    }

    void OnBecameVisible()  
    {
        if (m_child)
        {
            m_child.SetActive(true);
        }
    }  
    
    void OnBecameInvisible()  
    {
        if (m_child)
        {
            m_child.SetActive(false);
        }
    }
    
    #endregion
}
