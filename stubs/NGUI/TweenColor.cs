// Replaces NGUI: TweenColor, which fades a widget's colour.
using UnityEngine;

/// <summary>
/// Tweens the colour of the widget on the object from from to to.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	Color color
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : Color.black;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		color = Color.Lerp(from, to, factor);
	}

	/// <summary>
	/// Fades the widget from its colour to c over duration seconds.
	/// </summary>
	public static TweenColor Begin(GameObject go, float duration, Color c)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = c;
		comp.FinishIfInstant();
		return comp;
	}
}
