/*
 * Effect helpers. PingpongAlpha drives a brightness envelope on the tint colour of each listed
 * object from the normalized time of one animation clip, between PlayEffect and StopEffect.
 * RangeUVAnimation switches texture offset and scale between two frame settings through a small
 * state machine and hides itself after a delay. TronTrailSection stores a trail point with a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PingpongAlpha : MonoBehaviour{

	public AnimationClip m_AniClip;
	
	public float m_AniNormalSpeed = 1.0f;
	
	public AlphaAniKey[] m_AlphaAnimationKey;
	
	Color m_showColor = Color.white;
	
	float m_pp = 0.0f;
	float m_tmp = 0.0f;
	
	List<AlphaAniKeyFloat> m_AlphaKeyFloat = new List<AlphaAniKeyFloat>();

	bool m_bPlaying = false;
	
	/// <summary>
	/// Cached in Start; Update reads its normalizedTime.
	/// </summary>
	AnimationState _animationState;
	void Start(){
		_animationState = this.gameObject.animation[m_AniClip.name];
		//预处理
		for(int i=0;i<m_AlphaAnimationKey.Length;++i){
			//计算
			AlphaAniKeyFloat key = new AlphaAniKeyFloat();
			key.EffectObj = m_AlphaAnimationKey[i].EffectObj;
			// Frame numbers become fractions of the clip. For example, frame 6 of 30 gives 0.2, so
			// m_MaxFrame must be nonzero.
			key.m_f0Frame = (float)m_AlphaAnimationKey[i].m_0Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			key.m_f01Frame = (float)m_AlphaAnimationKey[i].m_01Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			key.m_f11Frame = (float)m_AlphaAnimationKey[i].m_11Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			key.m_f10Frame = (float)m_AlphaAnimationKey[i].m_10Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			
			// The segment lengths are: before fade-in, fade-in, hold, fade-out and tail. A segment
			// of zero length disables its branch in Update.
			key.m_fdist0 = key.m_f0Frame;
			key.m_fdist01 = key.m_f01Frame - key.m_f0Frame;
			key.m_fdist11 = key.m_f11Frame - key.m_f01Frame;
			key.m_fdist10 = key.m_f10Frame - key.m_f11Frame;
			key.m_fdist0e = 1.0f - key.m_f10Frame;
			
			key.m_fMaxColor = m_AlphaAnimationKey[i].m_fMaxColor;
			
			m_AlphaKeyFloat.Add(key);
			
		}
		
		gameObject.animation[m_AniClip.name].normalizedSpeed = m_AniNormalSpeed;
		// The animation is stopped here so the effect stays idle until PlayEffect.
		gameObject.animation.Stop();
		
	}
	
	void Update(){
		if(!m_bPlaying)
			return;
		
		m_pp = _animationState.normalizedTime;
		
		// Looping time is reduced to its fraction, so 2.3 becomes 0.3.
		if(m_pp>1.0f)
			m_pp = m_pp - Mathf.Floor(m_pp);

		foreach(AlphaAniKeyFloat key in m_AlphaKeyFloat){
			if(!key.EffectObj)
				continue;
			
			m_tmp = m_pp;
			
			bool bInit = false;
			// The envelope is 0 before f0, ramps up to 1 until f01, holds 1 until f11, falls to 0
			// until f10, and stays 0 after that. For example, with f0=0.2 and f01=0.4, a time of
			// 0.3 gives 0.5.
			if(key.m_fdist0 > 0 && m_tmp < key.m_f0Frame){
				m_tmp = 0.0f;
				bInit = true;
			}
			
			if(!bInit && key.m_fdist01 > 0 && m_tmp > key.m_f0Frame && m_tmp < key.m_f01Frame){
				m_tmp = ( m_tmp - key.m_f0Frame )/key.m_fdist01;
				
				bInit = true;
			}
			
			if(!bInit && key.m_fdist11 > 0 && m_tmp > key.m_f01Frame && m_tmp < key.m_f11Frame ){
				m_tmp = 1.0f;
				bInit = true;
			}
			
			if(!bInit && key.m_fdist10 > 0 && m_tmp > key.m_f11Frame && m_tmp < key.m_f10Frame){
				m_tmp = 1.0f - ( m_tmp - key.m_f11Frame )/key.m_fdist10;
				bInit = true;
			}
			
			if(!bInit && key.m_fdist0e > 0 && m_tmp > key.m_f10Frame){
				m_tmp = 0.0f;
			}
			
			// The value is scaled by m_fMaxColor and applied to r, g and b only; alpha stays at
			// white's 1.
			m_tmp = m_tmp * key.m_fMaxColor;
			
			m_showColor.r = m_tmp;
			m_showColor.g = m_tmp;
			m_showColor.b = m_tmp;
			
			key.EffectObj.renderer.material.SetColor("_TintColor",m_showColor);
			
		}
		
		// The effect stops and hides once the clip's elapsed time passes its length.
		if(gameObject.animation[m_AniClip.name].time > gameObject.animation[m_AniClip.name].length){
			StopEffect();
		}
	}
	
	
	
	public void PlayEffect(bool bRandRot = false)
	{
		gameObject.SetActive(true);
		
		if(bRandRot)
		{
			// The random turn about the local up axis is applied on top of the current rotation,
			// so turns add up across calls.
			Quaternion rot = Quaternion.AngleAxis(Random.Range(0.0f,360.0f),transform.up);
			rot = transform.rotation * rot;
			transform.rotation = rot;
		}
		
		
		gameObject.animation.Play();
		m_bPlaying = true;
	}
	public void StopEffect()
	{
		gameObject.animation.Stop();
		m_bPlaying = false;
		
		gameObject.SetActive(false);
	}
}


[System.Serializable]
public class FrameUV
{

    public float m_OffsetX;//设置X偏移量

    public float m_OffsetY;	//设置Y偏移量

    public float m_TilingX;	//设置X图片拆分数量

    public float m_TilingY;	//设置y图片拆分数量
}
	
public class RangeUVAnimation : MonoBehaviour {
	
	public FrameUV[] m_FrameInfo;

	public float m_LastTime = 1.0f;
	
	float m_StopTime = 0.0f;
	/// <summary>
	/// In state 0 the object applies frame 0 and then idles in 1. State 2 applies frame 1 and sets
	/// the stop time; state 3 waits and then hides, moving to 4. State 4 does nothing. Starting at
	/// 2 shows frame 1 on the first Update.
	/// </summary>
	int m_state = 2;
	
	Vector2 m_UVPix;
	Vector2 m_UVTiling;
	Material m_material;
	
	// Use this for initialization
	void Start () 
	{
		m_material = gameObject.renderer.material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_state == 4)
			return;
		
		if(m_state == 0)
		{
			m_UVPix.x = m_FrameInfo[0].m_OffsetX;
			m_UVPix.y = m_FrameInfo[0].m_OffsetY;
			
			m_UVTiling.x = m_FrameInfo[0].m_TilingX;
			m_UVTiling.y = m_FrameInfo[0].m_TilingY;
			//播放开始
			m_material.SetTextureOffset("_MainTex",m_UVPix);
			m_material.SetTextureScale("_MainTex",m_UVTiling);
			
			// State 1 has no branch, so frame 0 stays until Play2 or Stop.
			m_state = 1;
		}
		else if( m_state == 2)
		{

			m_UVPix.x = m_FrameInfo[1].m_OffsetX;
			m_UVPix.y = m_FrameInfo[1].m_OffsetY;
			
			m_UVTiling.x = m_FrameInfo[1].m_TilingX;
			m_UVTiling.y = m_FrameInfo[1].m_TilingY;
			//播放开始
			m_material.SetTextureOffset("_MainTex",m_UVPix);
			m_material.SetTextureScale("_MainTex",m_UVTiling);
			
			// For example, Time.time 10 with m_LastTime 1 hides the object at 11.
			m_StopTime = Time.time + m_LastTime;
			
			m_state = 3;
		}
		else if( m_state == 3)
		{
			if(Time.time >= m_StopTime)
			{
				m_state = 4;
				//播放到了
				gameObject.SetActive(false);
			}
			
			return;
		}	
	}
	
	public void Play()
	{
		//播放要开始了
		gameObject.SetActive(true);
		m_state = 0;
	}
	
	/// <summary>
	/// Play2 does not activate the object, so it only has an effect while the object is already
	/// active.
	/// </summary>
	public void Play2()
	{
		//播放要开始了
		m_state = 2;
	}
	
	public void Stop()
	{
		m_state = 4;
		gameObject.SetActive(false);
	}

}
/// <summary>
/// A trail sample holding a position and a time. Neither constructor sets upDir.
/// </summary>
class TronTrailSection{
	public Vector3 point;
	public Vector3 upDir;
	public float time;
	public TronTrailSection(){
		
	}
	
	public TronTrailSection(Vector3 p, float t){
		point = p;
		time = t;
	}

}
