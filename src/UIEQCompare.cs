/*
 * Holds references to a localized name and a value label; Start is empty.
 */
using UnityEngine;

public class UIEQCompare : MonoBehaviour 
{
    public UILocalize name;
    public UILabel data;

	void Start ()
    {
	
	}
}
