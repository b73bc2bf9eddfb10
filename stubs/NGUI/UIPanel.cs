// Replaces NGUI: UIPanel, the container that draws its widgets, optionally clipped to a rectangle.
using UnityEngine;

/// <summary>
/// Keeps the clip rectangle (clipRange: centre x, centre y, width, height in the panel's space)
/// that draggable panels scroll within. Nothing is drawn here.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic = false;

	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>
	/// Rebuilds the draw calls; there is no renderer here, so there is nothing to rebuild.
	/// </summary>
	public void UpdateDrawcalls()
	{
	}
}
