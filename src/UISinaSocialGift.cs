/*
 * Shows or hides its effect object once at Start according to ShowEffect, and opens the Sina
 * share-and-invite frame on click.
 */
using UnityEngine;

public class UISinaSocialGift : MonoBehaviour
{
    public bool ShowEffect;
    public GameObject go_Fx;
    void Start()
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
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SINA_SHARE_AND_INVITE_FRAME);
    }



    
}
