/*
 * Turns the payment button's effect objects on or off from PayGiftManager state. It refreshes once
 * at Start and again whenever the manager raises its first-pay or gift update event. OnDestroy
 * removes both handlers so the manager stops calling a destroyed button.
 */
using UnityEngine;

public class UIPaymentBtn : MonoBehaviour
{
    public GameObject go_Fx;
    public GameObject go_Fx_first;
    // Use this for initialization
    void Start()
    {
        PayGiftManager.MyPayGiftManager.onUpdateFirstPayState += UpdateBtn;
        PayGiftManager.MyPayGiftManager.onUpdatePayGift += UpdateBtn;

        UpdateBtn();
        }

    void OnDestroy()
    {
        PayGiftManager.MyPayGiftManager.onUpdateFirstPayState -= UpdateBtn;
        PayGiftManager.MyPayGiftManager.onUpdatePayGift -= UpdateBtn;
    }


    void UpdateBtn()
    {
       // onShaLou is invoked with false on each refresh, only when a handler is set.
       if(GlobalTools.Instance.onShaLou!=null)
        GlobalTools.Instance.onShaLou(false);

        if (go_Fx_first!=null)
        {
            if (PayGiftManager.MyPayGiftManager.m_FirstPayState == GiftStatus.Gift_CanGet)
            {
                go_Fx_first.SetActive(true);
            }
            else
            {
                go_Fx_first.SetActive(true);
            }
        }


        if (go_Fx!=null)
        {
            // The general effect follows m_bShine directly.
            if (PayGiftManager.MyPayGiftManager.m_bShine)
            {
                go_Fx.SetActive(true);
            }else
            {
                go_Fx.SetActive(false);
            }
        }
    }
}
