/*
 * Acts as one key of a Stopper gate. The first qualifying player touch reports m_nKeyId to
 * m_Receiver and swaps the normal effect for the end effect.
 */
using UnityEngine;

public class StopKey : MonoBehaviour
{

    public Stopper m_Receiver;
    public int m_nKeyId;
    public GameObject m_EffectNormal;
    public GameObject m_EffectEnd;
    private bool m_Touched;
    public bool IsHit = false;
    void Start()
    {
        if (m_EffectEnd)
        {
            m_EffectEnd.SetActive(false);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // After IsHit is set or the key is touched once, every later entry is ignored.
        if (IsHit)
            return;
        if (m_Touched)
            return;
        if (other.CompareTag("Player"))
        {
            bool tFlag = true;
            if (Game.Instance.IsMultiPlayer())
            {
                RoleData data = other.gameObject.GetComponent<RoleData>();
                if (data != null && data.IsMaster == true)
                {
                    tFlag = true;
                }
                else
                {
                    tFlag = false;
                }
            }
            if (tFlag)
            {
                OnTouched();
            }
        }
    }

    /// <summary>
    /// Public, so it can also be called directly without the player and multiplayer checks.
    /// Stopper.KeyTouched removes one matching id and unlocks the gate once no ids remain.
    /// </summary>
    public void OnTouched()
    {
        m_Touched = true;
        m_Receiver.KeyTouched(m_nKeyId);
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
