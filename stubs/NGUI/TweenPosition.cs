// Replaces NGUI: TweenPosition, which moves an object's local position.
using UnityEngine;

/// <summary>
/// Tweens the local position from from to to.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor)
	{
		position = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Moves the object from where it is to pos over duration seconds.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}
