/*
 * Teleports the local hero to m_TransferTo once they have stayed inside this trigger for
 * m_StayTime seconds. Enter records the entry time and spawns a pooled stay effect, parented to
 * the hero's child named m_EffectAttachPosName when that child exists. Stay compares the elapsed
 * time with m_StayTime. Exit resets the timer to -1, hides the effect and signals its
 * DestroyObject. Only the local hero's collider is handled by all three callbacks.
 */
using UnityEngine;

public class TransferTriggerDoor : MonoBehaviour
{
    public Vector3 m_TransferTo;
    public int m_StayTime;
    public GameObject m_StayEffect;
    public string m_EffectAttachPosName = "jiaoxia";

    private float m_EnterTime;
    private GameObject m_CurrentEffect;

    private DestroyObject m_EffectDestroy;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != Hero.MyHero.heroObj)
        {
            return;
        }
        m_EnterTime = Time.time;
        m_CurrentEffect = ObjectPool.poolHandle.CreateObject(m_StayEffect, Hero.MyHero.heroObj.transform.position, Quaternion.identity);

        // If the hero has no such child, the effect stays unparented at the hero's entry position
        // and does not follow the hero.
        Transform Effectfather = other.transform.FindChild(m_EffectAttachPosName);
        if (Effectfather != null)
        {
            m_CurrentEffect.transform.parent = Effectfather;
        }
        
         
        m_CurrentEffect.SetActive(true);
        // A DestroyObject aimed at the effect itself is added when missing, so OnTriggerExit can
        // always signal it.
        m_EffectDestroy = m_CurrentEffect.GetComponent<DestroyObject>();
        if (m_EffectDestroy == null)
        {
            m_EffectDestroy = m_CurrentEffect.AddComponent<DestroyObject>();
            m_EffectDestroy.objectToDestroy = m_CurrentEffect;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != Hero.MyHero.heroObj)
        {
            return;
        }
        // The timer is 0 before the first entry and -1 after an exit, so stay callbacks outside a
        // tracked visit are ignored.
        if (m_EnterTime <= 0)
        {
            return;
        }
        // Example: with m_StayTime 3 and entry at 10.0, the first stay callback at or after 13.0
        // moves the hero and sends the new position.
        if (Time.time - m_EnterTime >= m_StayTime)
        {
            other.gameObject.transform.position = m_TransferTo;
            CharacterMovementMotor movementMotor = other.gameObject.GetComponent<CharacterMovementMotor>();
            movementMotor.SendPositionData();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject != Hero.MyHero.heroObj)
        {
            return;
        }
        m_EnterTime = -1;
        if (m_CurrentEffect != null)
        {
            m_CurrentEffect.SetActive(false);
        }
        // m_EffectDestroy is set in OnTriggerEnter, so an exit is expected to follow an entry.
        if (m_EffectDestroy.objectToDestroy != null)
        {
            m_EffectDestroy.OnSignal();
        }
    }
}
