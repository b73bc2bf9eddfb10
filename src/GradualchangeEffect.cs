/*
 * While enabled, adds step to a float on the shared material every TimeGap seconds, starting from
 * m_InitSacile.
 */
using UnityEngine;

public class GradualchangeEffect : MonoBehaviour {
	public float m_InitSacile;
	private float m_CurrentTime;
	public float TimeGap=2;
	public float step=0.1f;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// The accumulated value is kept, so re-enabling resumes the ramp instead of restarting it.
		renderer.sharedMaterial.SetFloat("_CurrentScaile",m_InitSacile);
		m_CurrentTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-m_CurrentTime>TimeGap)
		{
			m_CurrentTime=Time.time;
		   	m_InitSacile+=step;
			renderer.sharedMaterial.SetFloat("_CurrentScaile",m_InitSacile);
		}
	}
}
