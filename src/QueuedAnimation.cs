/*
 * Plays clips from m_AniSet by index through Animation.PlayQueued. Once playback stops, it invokes
 * the last entry's MethodWhenEnd on the AnimateMsgAccepter on this object. Start sets each entry's
 * layer and wrap mode.
 */
using UnityEngine;

public class QueuedAnimation : MonoBehaviour//指定队列播放动画脚本
{
    
    public ObjectAniSet[] m_AniSet;
    private Animation m_Animation;
    private ObjectAniSet m_LastAniset;

    private AnimateMsgAccepter m_InvokeScript;
   

    

	// Use this for initialization
	void Start () 
    {//给第Id个动画设置播放属性
        m_Animation = gameObject.GetComponent<Animation>();

        m_Animation.wrapMode = WrapMode.Loop;
		for (int i = 0; i < m_AniSet.Length; i++)
		{        
	        ObjectAniSet tempSet = m_AniSet[i];
	        
			if (tempSet.AniClip == null)
			{
				// Returning here also leaves later entries unconfigured and skips the culling
				// change and the m_InvokeScript lookup.
				return;
			}
	        AnimationState state = m_Animation[tempSet.AniClip.name];
	        state.layer = tempSet.nAniLayer;
	        state.wrapMode = tempSet.bLoop ? WrapMode.Loop : WrapMode.Once;
	        m_Animation.SyncLayer(state.layer);
		}

        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 3 ||
            CopyManager.MyCopyManager.m_nCurrentCopyType == 11)
        {
            //新手关，资料片任务的引导的怪物都引用该脚本，去掉Invisible显示，否则在客户端不可见
            m_Animation.cullingType = AnimationCullingType.AlwaysAnimate;
        }

		m_InvokeScript = gameObject.GetComponent<AnimateMsgAccepter>();
	}
    //外部调用启动动画
    public bool isPlaying(int nId)
    {
        // nId must index m_AniSet; the callers shown check for negative ids before calling.
        return m_Animation.IsPlaying(m_AniSet[nId].AniClip.name);
    }
    public void SetAniState(int nId, bool bStop = false)
    {
        if (nId >= m_AniSet.Length)
        {
            return;
        }

        // CompleteOthers starts the clip only after every other playing animation finishes.
        m_Animation.PlayQueued(m_AniSet[nId].AniClip.name, QueueMode.CompleteOthers);//排队播放指定动画

        m_LastAniset = m_AniSet[nId];
    }

	void LateUpdate()
	{//播放完成可执行结束脚本
		// Invoke with delay 0 calls the named method on the accepter.
		if (m_LastAniset != null && !m_Animation.isPlaying && m_InvokeScript != null
		    && !string.IsNullOrEmpty(m_LastAniset.MethodWhenEnd))
		{
			// Fires once after playback stops; m_LastAniset is cleared afterwards.
			m_InvokeScript.Invoke(m_LastAniset.MethodWhenEnd, 0);
			m_LastAniset = null;
		}
	}
}
