/*
 * Marks a trigger zone as fired when a player enters it and, on firing, turns every BoxCollider
 * under it into a trigger. In multiplayer only the first entry counts, and if the entering object
 * has a PlayerController an event with code 121 is queued for the other clients. The zone
 * deactivates itself as soon as BossAppearControl.BossAppearEnd is set.
 */
using UnityEngine;
using ExitGames.Client.Photon.Lite;

public class BossTrigger : MonoBehaviour
{
    
	public BossAppearControl m_BossAppearControl;

    private bool m_Triggered = false;
    private BoxCollider[] _boxCollider;

    void Start()
    {
        gameObject.SetActive(true);
        // The true argument also collects colliders on inactive children.
        _boxCollider = gameObject.GetComponentsInChildren<BoxCollider>(true);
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
        if (_boxCollider.Length > 0)
        {
            for (int i = 0; i < _boxCollider.Length; ++i)
            {
                _boxCollider[i].isTrigger = true;
            }
        }
    }
}
