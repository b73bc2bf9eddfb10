/*
 * Quits the application when clicked, through Application.Quit.
 */
using UnityEngine;

public class LoginButtonRegister : MonoBehaviour {

	void OnClick()
	{
		//退出游戏
		Application.Quit();
	}
}
