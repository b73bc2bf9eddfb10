// Replaces NGUI: UITweener, the base of the tweens (TweenPosition, TweenScale, TweenRotation, TweenColor).
using UnityEngine;

/// <summary>
/// Runs once from 0 to 1 over duration seconds of real time (so a paused game still animates its
/// UI) in Update, shaping the factor by method and applying it. At the end it disables itself and
/// sends callWhenFinished(this tween) to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;

	void Update()
	{
		mFactor += duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		if (mFactor < 1f)
		{
			Sample(mFactor);
			return;
		}
		mFactor = 1f;
		Sample(1f);
		enabled = false;
		// The receiver may start this tween again (Begin) from here.
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Applies the tween at factor (0 = from, 1 = to) after shaping it by method.
	/// </summary>
	protected void Sample(float factor)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn)
		{
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		}
		else if (method == Method.EaseOut)
		{
			val = Mathf.Sin(0.5f * Mathf.PI * val);
		}
		else if (method == Method.EaseInOut)
		{
			const float pi2 = Mathf.PI * 2f;
			val = val - Mathf.Sin(val * pi2) / pi2;
		}
		OnUpdate(val);
	}

	/// <summary>
	/// Sets the tweened value for the shaped factor.
	/// </summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Gets (or adds) the tween of type T on the object and starts it from the beginning, linear;
	/// a new start clears the previous finish receiver. A duration of 0 or less jumps to the end
	/// at once, without the finish message.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.method = Method.Linear;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = duration > 0f;
		return comp;
	}

	/// <summary>
	/// Ends a tween started with no duration (see Begin), once its from and to are set.
	/// </summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0f) Sample(1f);
	}
}
