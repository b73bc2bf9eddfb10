/*
 * Forwards a click by invoking the method named m_msg on msg_call, at most once every MinClickTime
 * seconds.
 */
using UnityEngine;

public class UIBtnVirtualOpenFrame : MonoBehaviour {
	public MonoBehaviour msg_call;
	public string m_msg;

    private float lastClickTime = 0.0f;

    public float MinClickTime = 0.3f;
	
	void OnClick(){

        // Example: after a click accepted at 1.0 s, a click at 1.2 s is ignored with the default
        // 0.3.
        if (Time.time - lastClickTime < MinClickTime)
        {
            return;
        }

        lastClickTime = Time.time;

		if(null != msg_call && !string.IsNullOrEmpty(m_msg))
		{
			msg_call.Invoke(m_msg, 0);
		}

	}
}
