/*
 * Registers the static Show method for reconnect events and starts hidden. Show toggles the window
 * and does nothing before Awake has run.
 */
using UnityEngine;

public class ReconnectWindow : MonoBehaviour {

    private static ReconnectWindow instance;
	void Awake () {
        GlobalTools.Instance.OnGameReconnect += Show;
        instance = this;
        gameObject.SetActive(false);
	}

    public static void Show(bool bShow)
    {
        if (null != instance)
        {
            instance.gameObject.SetActive(bShow);
        }
    }
}
