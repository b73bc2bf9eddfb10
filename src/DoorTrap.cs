/*
 * Door that starts closed on every enable, whatever m_DefaultStatus says. On each accepted switch
 * it toggles its collider, shifts itself by the open or close offset and swaps which effect object
 * is shown.
 */
using UnityEngine;

public class DoorTrap : ActionTrap//简单开门机关
{
    public Vector3 m_OpenMoveDir;
    public Vector3 m_CloseMoveDir;
    public GameObject m_OpenEffect;
    public GameObject m_CloseEffect;

    protected GameObject m_CurrOpenEffect;
    protected GameObject m_CurrCloseEffect;

    protected override void Init()
    {
        base.Init();

        m_Opened = TrapStatus.Close;

        // The starting look matches the forced closed state: open effect hidden, close effect
        // shown.
        if (m_OpenEffect != null)
        {
            m_CurrOpenEffect = m_OpenEffect;
            m_CurrOpenEffect.SetActive(false);
        }

        if (m_CloseEffect != null)
        {
            m_CurrCloseEffect = m_CloseEffect;
            m_CurrCloseEffect.SetActive(true);
        }
    }

    public override void AfterSwitch(bool isNormalClose = true)
    {
        if (m_Opened == TrapStatus.Open)
        {
            // Needs a Collider on this object; it is switched off while open so the door stops
            // blocking.
            m_Transform.collider.enabled = false;
            // Translate is relative and in local space, so the door moves each time it changes
            // state; the collider is re-enabled on close.
            m_Transform.Translate(m_OpenMoveDir);
            if (m_CurrOpenEffect != null)
            {
                m_CurrOpenEffect.SetActive(true);
            }

            if (m_CurrCloseEffect != null)
            {
                m_CurrCloseEffect.SetActive(false);
            }
        }
        else
        {
            m_Transform.collider.enabled = true;
            m_Transform.Translate(m_CloseMoveDir);

            if (m_CurrOpenEffect != null)
            {
                m_CurrOpenEffect.SetActive(false);
            }

            if (m_CurrCloseEffect != null)
            {
                m_CurrCloseEffect.SetActive(true);
            }
        }
    }
}
