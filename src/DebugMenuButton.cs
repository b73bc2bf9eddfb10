/*
 * Forwards a click to the GameUIDebugMenu singleton and, by the mType chosen on the button,
 * creates an item, closes the panel or opens it.
 */
using UnityEngine;

public class DebugMenuButton : MonoBehaviour {
	public enum E_TYPE
	{
		CREATEITEM,
		CLOSEUI,
		OPENUI
	}
	
	public E_TYPE mType;
	
	void OnClick()
	{
		switch (mType)
		{
			case E_TYPE.CLOSEUI:
			GameUIDebugMenu.Instance.ClosePanel();
			break;
			case E_TYPE.OPENUI:
			GameUIDebugMenu.Instance.OpenPanel();
			break;
			case E_TYPE.CREATEITEM:
			GameUIDebugMenu.Instance.CreateItem();
			break;
		}
	}
	
}
