/*
 * Switches its own GameObject off once m_period seconds have passed since it was enabled or since
 * Reset, which also switches it back on.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour {
	private float m_start;
	public float m_period = 1;

	void Start () {
	
	}

	void OnEnable () {
		m_start = Time.time;
	}

	public void Reset()
	{
		m_start = Time.time;
		gameObject.SetActive(true);
	}

	void Update () {
		if((Time.time - m_start) >= m_period && null != gameObject)
		{
			gameObject.SetActive(false);
		}
	}
}
