/*
 * Tells the server, with this trap's skill and trap IDs, when the local hero enters the trigger.
 */
using UnityEngine;

public class ServerTriggerTrap : MonoBehaviour {


    public int m_SkillId;
    public byte m_trapId;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Hero.MyHero.heroObj)
        {
            NetLogic.Instance.SendWorldTrapActive(m_SkillId, m_trapId);
        }
    }
}
