/*
 * Shows or hides the effect object once at Start, based on ShowEffect, and on click asks the
 * exchange manager to open the invite interface.
 */
using UnityEngine;

public class UIFriendsGift : MonoBehaviour 
{
    public bool ShowEffect = false;
    public GameObject go_Fx;
	// Use this for initialization
	void Start () 
    {
        if (ShowEffect)
        {
            go_Fx.SetActive(true);
        }
        else
        {
            go_Fx.SetActive(false);
        }
	}
    void OnClick()
    {
        ExchangeManager.MyExchangeManager.ApplyOpenInviteUI();
    }
}
