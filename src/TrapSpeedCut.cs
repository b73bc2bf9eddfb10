/*
 * Returns itself to the object pool m_LifeTime seconds after Start. Until then it moves m_NextTime
 * forward in steps of m_Interval, 0.3 seconds.
 */
using UnityEngine;

public class TrapSpeedCut : MonoBehaviour 
{
	private float m_NextTime = 0;
	private float m_Interval = 0.3f;
	private float m_EndTime;
	
	public float m_SpeedRate = 1f;
	public float m_Radius = 2f;
	private GameObject m_shooter;
	public float m_LifeTime = 0;
	public bool m_IsPlayer = false;
	
	public int m_BuffId;
	
	public GameObject m_Shooter
	{
		set{
			m_shooter = value;
			if(m_IsPlayer && m_shooter != null)
			{
			}
		}
		get{ return m_shooter; }
	}
	
	// Use this for initialization
	void Start () 
	{
		if(m_IsPlayer)
		{
			if(m_Shooter) 
			{
			}
		}
		else
		{
		}

		m_NextTime = Time.time;
		// With m_LifeTime 0, the first Update already meets the end time and removes the object.
		m_EndTime = Time.time + m_LifeTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time >= m_EndTime)
		{
            ObjectPool.poolHandle.DestroyObject(gameObject);
			return;
		}
		
		if(Time.time>= m_NextTime) 
		{
			// Schedules the next tick 0.3 seconds after the current time.
			m_NextTime = Time.time + m_Interval;
		}
	}
	
	void CheckCircle()
	{
	}
}
