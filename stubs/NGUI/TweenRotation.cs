// Replaces NGUI: TweenRotation, which turns an object.
using UnityEngine;

/// <summary>
/// Tweens the local rotation between the Euler angles from and to.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Quaternion rotation
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor)
	{
		rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	/// <summary>
	/// Turns the object from its rotation to rot over duration seconds.
	/// </summary>
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.FinishIfInstant();
		return comp;
	}
}
