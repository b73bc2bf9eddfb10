/*
 * When this object receives OnClick, it asks the assistant manager to go to m_type's destination
 * through the help frame.
 */
using UnityEngine;

public class UIActionTypeOpenFrame : MonoBehaviour {
	public AssistUIType m_type;
	
	void OnClick()
	{
		AssistantManager.MyAssistantManager.AssistGoTo(m_type,ID_FRAME.ID_HELP_FRAME);
	}
}
