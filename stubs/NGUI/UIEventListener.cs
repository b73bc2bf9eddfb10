// Replaces NGUI: UIEventListener, which hands the events UICamera sends to its object on to delegates.
using UnityEngine;

/// <summary>
/// Receives OnClick, OnPress and OnDrag (sent by UICamera through SendMessage) and calls the
/// matching delegate with this object.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
}
