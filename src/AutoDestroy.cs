/*
 * Sends its game object back to the object pool once m_period seconds have passed since it was
 * last enabled; each enable restarts the timer.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	float m_start;
	public float m_period = 1.0f;
	// Use this for initialization
	void OnEnable()
	{
		m_start = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// With the default period of 1.0, an object enabled at 10.0 is returned on the first frame
		// at or after 11.0.
		if (Time.time - m_start >= m_period)
		{
			if (null != gameObject)
			{
				gameObject.transform.parent = null;
				ObjectPool.poolHandle.DestroyObject(gameObject,false);
			}
		}
	}

	void DeleteEffect()
	{
		gameObject.transform.parent = null;
		ObjectPool.poolHandle.DestroyObject(gameObject,false);
	}
}
