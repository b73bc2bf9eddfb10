using UnityEngine;

/// <summary>
/// Button that opens the Facebook share frame; the effect is set only in Start.
/// </summary>
public class UISocialGift : MonoBehaviour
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
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FACEBOOK_SHARE_FRAME);
    }



    
}
