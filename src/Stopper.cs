using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gate that opens when every id in m_KeyList has been touched. An empty list opens only after the
/// first KeyTouched call.
/// </summary>
public class Stopper : MonoBehaviour
{

    private bool m_UnLocked;
    public int[] m_KeyList;
    public GameObject m_EffectNormal;
    public GameObject m_EffectEnd;

    List<int> m_Keys = new List<int>();

    // Use this for initialization
    void Start()
    {
        foreach (int key in m_KeyList)
        {
            m_Keys.Add(key);
        }
        if (m_EffectEnd)
        {
            m_EffectEnd.SetActive(false);
        }

    }

    public void KeyTouched(int nKeyId)
    {
        if (m_UnLocked)
            return;
        foreach (int key in m_Keys)
        {
            if (key == nKeyId)
            {
                // Safe to remove inside the foreach only because the loop breaks right after.
                // Duplicate ids in the list need one touch each.
                m_Keys.Remove(key);
                break;
            }
        }

        if (m_Keys.Count <= 0)
        {
            UnLock();
        }
    }

    /// <summary>
    /// Locks the gate again: the keys left are replaced by all of m_KeyList and the collider is
    /// enabled, so the gate unlocks again once every key is touched.
    /// </summary>
    public void ResetStop()
    {
        m_UnLocked = false;
        m_Keys.Clear();
        foreach (int key in m_KeyList)
        {
            m_Keys.Add(key);
        }
        if (gameObject.collider)
            gameObject.collider.enabled = true;
    }

    public void UnLock()
    {
        m_UnLocked = true;
        if (gameObject.collider)
            gameObject.collider.enabled = false;
        if (m_EffectNormal)
        {
            m_EffectNormal.SetActive(false);
        }
        if (m_EffectEnd)
        {
            m_EffectEnd.SetActive(true);
        }
    }
}
