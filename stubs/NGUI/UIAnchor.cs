// Replaces NGUI: UIAnchor, which keeps an object at a side or corner of the screen.
using UnityEngine;

/// <summary>
/// Each frame while enabled, puts the object at the side of the UI camera's view (plus
/// relativeOffset, in parts of the view), keeping its depth.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;

	void Update()
	{
		if (uiCamera == null)
		{
			UICamera cam = UICamera.FindCameraForLayer(gameObject.layer);
			if (cam != null) uiCamera = cam.cachedCamera;
			if (uiCamera == null) return;
		}

		Vector3 v = new Vector3(0.5f, 0.5f, 0f);
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) v.x = 0f;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) v.x = 1f;
		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) v.y = 0f;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) v.y = 1f;
		v.x += relativeOffset.x;
		v.y += relativeOffset.y;

		Transform t = transform;
		// The depth of the point is the object's distance along the camera's view.
		v.z = uiCamera.transform.InverseTransformPoint(t.position).z;
		Vector3 pos = uiCamera.ViewportToWorldPoint(v);
		pos.z = t.position.z;
		t.position = pos;
	}
}
