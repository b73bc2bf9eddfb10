// Replaces NGUI: TweenScale, which scales an object.
using UnityEngine;

/// <summary>
/// Tweens the local scale from from to to.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor)
	{
		scale = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Scales the object from its scale to s over duration seconds.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 s)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = s;
		comp.FinishIfInstant();
		return comp;
	}
}
