/*
 * Serializable settings for one audio clip, holding its id, 3D flag and volume.
 */
using UnityEngine;

[System.Serializable]
public class AudioSet
{
    public int m_id;
    public bool m_is3D;
    public AudioClip m_clip;
    public float m_audioVolumn;
    
    // 构造函数，初始化各成员
	public AudioSet()
	{
		m_id = 0;
		m_is3D = false;
		m_clip = null;
		m_audioVolumn = 0.0f;
	}
}
