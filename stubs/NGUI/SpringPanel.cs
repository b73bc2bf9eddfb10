// Replaces NGUI: SpringPanel, which springs a clipped panel to a position, moving its clip area with it.
using UnityEngine;

/// <summary>
/// Each frame moves the panel a strength-dependent part of the way to target (snapping when
/// close), and shifts the panel's clipRange back by the same amount so the visible area stays
/// where it is on screen while the content moves.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	UIPanel mPanel;
	Transform mTrans;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mTrans = transform;
	}

	void Update()
	{
		if (mTrans == null) Start();
		float delta = Time.unscaledDeltaTime;
		Vector3 before = mTrans.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * delta));
		if ((after - target).magnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		mTrans.localPosition = after;

		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector4 cr = mPanel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipRange = cr;
		}
	}

	/// <summary>
	/// Starts (or retargets) the spring on the panel object.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
