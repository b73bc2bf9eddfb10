// Replaces NGUI: UIButtonMessage, the button that sends a message to a target when clicked (the frames' menu buttons, set in the prefab).
using UnityEngine;

/// <summary>
/// On a click, sends functionName to target (this object when not set), with this object as the
/// argument for a method that takes one.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
