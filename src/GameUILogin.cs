/*
 * Subscribes OnEnterGame to the enter-game button's click in Start, and skips the subscription
 * when no listener is assigned.
 */
using UnityEngine;

public class GameUILogin : MonoBehaviour {
	public UIEventListener btn_EnterGame;
	public UIInput userNameInput;
	public UIInput passwordInput;

	// Use this for initialization
	void Start () {
		if(null != btn_EnterGame)
		{
			btn_EnterGame.onClick += OnEnterGame;
		}
	}
	
	private void OnEnterGame(GameObject go)
	{
	}
	
	void OnEnable()
	{
	}

    void OnDestroy()
    {
    }
}
