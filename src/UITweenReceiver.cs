/*
 * Plays a pop effect. BeginScale snaps to m_Begin and tweens to m_End over 0.1s. The finish
 * callback waits one second and then tweens back over 0.2s, after which the object is deactivated.
 * Calling BeginScale again cancels a pending shrink, so the hold restarts.
 */
using UnityEngine;

public class UITweenReceiver : MonoBehaviour
{
    Transform trans;

    public Vector3 m_Begin;
    public Vector3 m_End;
	// Use this for initialization
	void Start () {
        trans = this.gameObject.transform;
	}

    void Update()
    {
    }

    public bool BeginScale()
    {
        //图标爆炸的Invoke按钮，点击了不算
        CancelInvoke("endBegin");
        gameObject.transform.localScale = m_Begin;
        TweenScale ts = TweenScale.Begin(this.gameObject, 0.1f, m_End);

        ts.eventReceiver = this.gameObject;
        // The tweener calls these finish handlers by name, so renaming the methods would silently
        // break the sequence.
        ts.callWhenFinished = "OnRFFinished0";

        return true;
    }

    void OnRFFinished0(UITweener t)
    {
        Invoke("endBegin",1f);
    }

    void endBegin()
    {
        TweenScale ts = TweenScale.Begin(this.gameObject, 0.2f, m_Begin);

        ts.eventReceiver = this.gameObject;
        ts.callWhenFinished = "OnRFFinished1";
    }

    void OnRFFinished1(UITweener t)
    {
        this.gameObject.SetActive(false);
    }
}
