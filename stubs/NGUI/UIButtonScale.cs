// Replaces NGUI: UIButtonScale, which scales a button up a little while it is pressed.
using UnityEngine;

/// <summary>
/// Tweens tweenTarget (this object when not set) to its scale times pressed while pressed, and
/// back when released.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale).method = UITweener.Method.EaseInOut;
	}
}
