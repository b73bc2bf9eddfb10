// Replaces NGUI: UIWidget, the base of every drawn element (colour, pivot, depth, size for layout).
using UnityEngine;

/// <summary>
/// A drawn element. Nothing is rendered here: the widget keeps its state, and its size (relativeSize
/// times the transform's scale) is what layout and bounds are computed from.
/// </summary>
public class UIWidget : UIDisplay
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;

	protected Transform mTrans;

	// Colour kept while NGUITools.GrayGameObject shows this widget grey.
	internal bool mGrayed;
	internal Color mColorBeforeGray;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Material the widget is drawn with; a widget given none gets its own on first use.
	/// </summary>
	public Material material
	{
		get
		{
			if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMat;
		}
		set { mMat = value; }
	}

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}

	/// <summary>
	/// Size of the widget in its own transform's units (the transform's scale turns it into pixels).
	/// </summary>
	internal virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Rounds the position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		t.localPosition = pos;
	}

	/// <summary>
	/// Corner offsets of the widget rectangle in relative units for the pivot: x spans [x, x + 1], y spans [y - 1, y].
	/// </summary>
	internal Vector2 pivotOffset
	{
		get
		{
			Vector2 v = Vector2.zero;
			if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = -0.5f;
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = -1f;
			if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
			else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
			return v;
		}
	}
}
