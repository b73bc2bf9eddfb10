/*
 * Plays a list of animation ids in order, advancing one entry each time an animation ends.
 */
using UnityEngine;

public class AnimateQueueControl : AnimateMsgAccepter
{
    public PlayerAnimation m_PlayerAni;
    public int[] m_AniIdList;
    private int m_CurIdx;

    void Start()
    {
        m_CurIdx = 0;
    }

    void AniEnd()
    {
        // Stops at the last id; Start only resets the index and plays nothing itself.
        if (m_CurIdx < m_AniIdList.Length - 1)
        {
            m_CurIdx++;
            m_PlayerAni.SetAniState(m_AniIdList[m_CurIdx], false, false, 1f);
        }
    }
}
