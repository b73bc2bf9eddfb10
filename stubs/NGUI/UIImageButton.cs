// Replaces NGUI: UIImageButton, a button that shows another sprite while pressed.
using UnityEngine;

/// <summary>
/// Sets target's sprite to pressedSprite while pressed, and back to hoverSprite (the pointer is
/// still on it) or normalSprite when released.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnPress(bool pressed)
	{
		if (!enabled || target == null) return;
		if (pressed) target.spriteName = pressedSprite;
		else target.spriteName = UICamera.IsHighlighted(gameObject) && !string.IsNullOrEmpty(hoverSprite) ? hoverSprite : normalSprite;
	}
}
