/*
 * Holds a localized key, a key label and a value label.
 */
using UnityEngine;

public class UIKeyValue : MonoBehaviour
{
    public UILocalize key;
	public UILabel lb_key;
    public UILabel value;
}
