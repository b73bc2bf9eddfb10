/*
 * Per-clip settings that QueuedAnimation reads to configure, queue and follow up clips.
 */
using UnityEngine;

[System.Serializable]
public class ObjectAniSet
{   
    public bool bLoop;//是否循环
    public AnimationClip AniClip;//播放动画
    public string MethodWhenEnd;
    public int nAniLayer = 1;
}
