// Replaces NGUI: NGUIMath, NGUI's helper maths (colours from hex, widget bounds), with this project's text length.
using UnityEngine;

/// <summary>
/// Helper maths for the UI.
/// </summary>
public static class NGUIMath
{
	/// <summary>
	/// Colour from 0xRRGGBBAA.
	/// </summary>
	public static Color HexToColor(uint val)
	{
		float r = ((val >> 24) & 0xFF) / 255f;
		float g = ((val >> 16) & 0xFF) / 255f;
		float b = ((val >> 8) & 0xFF) / 255f;
		float a = (val & 0xFF) / 255f;
		return new Color(r, g, b, a);
	}

	/// <summary>
	/// The half-pixel shift is only needed by Direct3D 9 renderers; there is none here, so the
	/// position is returned as it is.
	/// </summary>
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos)
	{
		return pos;
	}

	/// <summary>
	/// Length of the text for input limits: a character outside Latin-1 (e.g. Chinese) counts 2,
	/// any other 1.
	/// </summary>
	public static int GetTextLength(string text)
	{
		if (string.IsNullOrEmpty(text)) return 0;
		int len = 0;
		for (int i = 0; i < text.Length; ++i) len += text[i] > 0xFF ? 2 : 1;
		return len;
	}

	/// <summary>
	/// Box, in root's local space, around the enabled widgets of the active objects at and below
	/// root; a zero box at the origin when there are none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>(false);
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;
			Vector2 size = w.relativeSize;
			Vector2 offset = w.pivotOffset;
			float x0 = offset.x * size.x;
			float y0 = offset.y * size.y;
			Vector3 c0 = new Vector3(x0, y0 - size.y, 0f);
			Vector3 c1 = new Vector3(x0 + size.x, y0, 0f);
			Transform wt = w.cachedTransform;
			c0 = root.InverseTransformPoint(wt.TransformPoint(c0));
			c1 = root.InverseTransformPoint(wt.TransformPoint(c1));
			if (!any)
			{
				min = Vector3.Min(c0, c1);
				max = Vector3.Max(c0, c1);
				any = true;
			}
			else
			{
				min = Vector3.Min(min, Vector3.Min(c0, c1));
				max = Vector3.Max(max, Vector3.Max(c0, c1));
			}
		}
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		if (any) b.SetMinMax(min, max);
		return b;
	}
}
