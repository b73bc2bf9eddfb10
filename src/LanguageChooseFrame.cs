/*
 * Three buttons set the Localization language to index 0, 1 or 2. The others reopen the system
 * settings frame or hide the topmost UI. All handlers are attached once in Start.
 */
using UnityEngine;

public class LanguageChooseFrame : IFrame {


	public	UIEventListener	btn_CHS;
	public	UIEventListener	btn_CHT;
	public	UIEventListener	btn_KAR;
	
	
	public	UIEventListener	btn_Return;
	public	UIEventListener	btn_Close;
	

	void Start()
	{
		btn_CHS.onClick	+= ChangeToCHS;
		btn_CHT.onClick	+= ChangeToCHT;
		btn_KAR.onClick	+= ChangeToKAR;
		
		
		btn_Return.onClick	+= ReturnToSysSet;
		btn_Close.onClick	+= CloseWindow;
	}
	
	
	void ChangeToCHS(GameObject go)
	{
		Localization.instance.SetLanguage(0);
	}

	void ChangeToCHT(GameObject go)
	{
		Localization.instance.SetLanguage(1);
	}

	void ChangeToKAR(GameObject go)
	{
		Localization.instance.SetLanguage(2);
	}

	void ReturnToSysSet(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SYS_SET);
	}
	
	void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideTop();
	}
	
	
	
}
