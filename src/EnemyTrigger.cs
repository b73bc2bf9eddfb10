/*
 * Uses the same player-entry and multiplayer event logic as BossTrigger, but firing only sets
 * m_Triggered, which stops later entries from raising the event again. The zone deactivates once
 * BossAppearControl.BossAppearEnd is true.
 */
using UnityEngine;
using ExitGames.Client.Photon.Lite;

public class EnemyTrigger : MonoBehaviour
{
    private bool m_Triggered = false;

    void Start()
    {
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (BossAppearControl.BossAppearEnd)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!Game.Instance.IsMultiPlayer())
            {
                // Single player calls ActiveTrigger on every entry, which has no further effect
                // because it returns early after the first call.
                ActiveTrigger();
            }
            else if (!m_Triggered)
            {
                ActiveTrigger();

                PlayerController pc = other.gameObject.GetComponent<PlayerController>();
                if (pc)
                {
                    RaiseEventData eData = new RaiseEventData(121, ReceiverGroup.Others);
                    EventDataQueue.Instance.EnRaiseData(eData);
                }
            }
        }
    }

    public void ActiveTrigger()
    {
        if (m_Triggered)
        {
            return;
        }

        m_Triggered = true;
    }
}
