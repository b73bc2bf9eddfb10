/*
 * Plays its configured open and close clips through QueuedAnimation and enables its BoxCollider
 * only while closed, both on enable and after each accepted switch. A clip index below 0 disables
 * that clip.
 */
using UnityEngine;
public class AniDoorTrap : ActionTrap//动画机关
{
    public int m_AniIdOpen = -1;
    public int m_AniIdClose = -1;
	
	private GameObject m_GameObject;
    private UnityEngine.Collider m_BoxCollider;
    protected override void Init()
    {
        base.Init();
		m_GameObject = gameObject;
        if (m_BoxCollider == null)
        {
            m_BoxCollider = m_GameObject.GetComponent<UnityEngine.BoxCollider>();
        }
    }

    public override void PlayOpenAni()
    {
        if (m_AniIdOpen < 0)
            return;
        // Update calls this every frame, so the playing check stops the clip from being queued
        // again each frame.
        if (!m_AniScript.isPlaying(m_AniIdOpen))
        {
            m_AniScript.SetAniState(m_AniIdOpen);

        }
    }

    public override void PlayEndAni()
    {
        if (m_AniIdClose < 0)
            return;
        if (!m_AniScript.isPlaying(m_AniIdClose))
        {
            m_AniScript.SetAniState(m_AniIdClose);
        }

    }

    public override void AfterSwitch(bool isNormalClose)
    {
        if (m_Opened == TrapStatus.Open)
        {
            m_BoxCollider.enabled = false;
        }
        else
        {
            m_BoxCollider.enabled = true;
        }
    }

    /// <summary>
    /// Runs after Init, so the collider matches the starting state before any switch fires.
    /// </summary>
    public override void AfterInit()
    {
        if (m_BoxCollider == null)
        {
            m_BoxCollider = gameObject.GetComponent<UnityEngine.BoxCollider>();
        }
        if (m_Opened == TrapStatus.Open)
        {
            m_BoxCollider.enabled = false;
        }
        else
        {
            m_BoxCollider.enabled = true;
        }
    }
}
