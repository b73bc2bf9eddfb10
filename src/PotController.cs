/*
 * Plays a pot's break sequence: OnBlowup starts the blow-up animation. OnBlowupAniEnd switches to
 * the broken animation and deactivates every object in m_Emitter_HideWhenBroken. An animation id
 * of zero or below skips that animation.
 */
using UnityEngine;

public class PotController : AnimateMsgAccepter
{

    public PlayerAnimation m_PlayAni;
    public int m_BlowupAniId;
    public int m_BlowedAniId;
    public GameObject[] m_Emitter_HideWhenBroken;
    // Use this for initialization
    void Start()
    {

    }

    public void OnBlowup()
    {
        if (m_BlowupAniId > 0)
        {
            m_PlayAni.SetAniState(m_BlowupAniId, false);
        }
    }

    public void OnBlowupAniEnd()
    {
        if (m_BlowedAniId > 0)
        {
            m_PlayAni.SetAniState(m_BlowedAniId, false);
        }
        for (int i = 0; i < m_Emitter_HideWhenBroken.Length; i++)
        {
            m_Emitter_HideWhenBroken[i].SetActive(false);
        }
    }
}
