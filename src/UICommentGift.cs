/*
 * Entry button for the praise gift: clicking opens the comment frame, and each frame it polls the
 * gift status, lighting the effect when claimable and hiding itself once claimed.
 */
using UnityEngine;

public class UICommentGift : MonoBehaviour
{
    public GameObject go_Effect;
    public UIGrid gd_elemGrid;
	// Use this for initialization
	void Start () 
    {
        go_Effect.SetActive(false);
	}
	
	void OnClick()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMMENT_FRAME);
    }

	
	// Update is called once per frame
	void Update () 
    {
        GiftStatus status = ExchangeManager.MyExchangeManager.m_PraiseGift;
        if (GiftStatus.Gift_CanGet == status)
        {
            go_Effect.SetActive(true);            
        }
        else if (GiftStatus.Gift_Got == status)
        {
            gameObject.SetActive(false);
            // Makes the parent grid re-lay out so the hidden button leaves no gap.
            gd_elemGrid.repositionNow = true;
        }
	}
}
