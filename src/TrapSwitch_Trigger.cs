using UnityEngine;

/// <summary>
/// A switch at a story point: thrown once, when the player first walks into its trigger.
/// </summary>
public class TrapSwitch_Trigger : TrapSwitch
{
    private bool m_Triggered;

    protected override void OnEnable()
    {
        base.OnEnable();
        m_Triggered = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (m_Triggered || !other.CompareTag("Player"))
        {
            return;
        }
        m_Triggered = true;
        Switch();
    }
}
