/*
 * One purchase option in a payment list. Refresh fills its labels and icon from PaymentManager for
 * PaymentID, and the buy button applies that payment.
 */
using UnityEngine;

public class UIPaymentSlot : MonoBehaviour 
{
    /// <summary>
    /// Stays -1 until set from code; it is not serialized.
    /// </summary>
    [HideInInspector]
    [System.NonSerialized]
    public int PaymentID = -1;

    public UILabel lb_MoneyCost;

    public UILabel lb_GemGet;

    public UISprite sp_Icon;

    public UIEventListener btn_buy;

    public UILabel lb_CostType;
    
     public void Start()
    {
        btn_buy.onClick += delegate(GameObject go)
        {
            // PaymentID is read when the button is clicked, so a later change of ID changes what
            // is bought.
            PaymentManager.MyPayManager.ApplyPay(PaymentID);
        };
    }

    /// <summary>
    /// 用于当icon加载成功之后的回掉函数
    /// </summary>
    void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spriteName;
    }

    public void Refresh()
    {
        gameObject.SetActive(true);
        lb_MoneyCost.text = PaymentManager.MyPayManager.GetMoneyCost(PaymentID).ToString();
        lb_GemGet.text = PaymentManager.MyPayManager.GetGemGet(PaymentID).ToString();
        //icon的读取需要异步操作
        string iconName = PaymentManager.MyPayManager.GetIconName(PaymentID);
        if (sp_Icon.spriteName != iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
            // The sprite name is set right after the request, so a later Refresh with the same
            // icon skips the load.
            sp_Icon.spriteName = iconName;
        }
        lb_CostType.text = PaymentManager.MyPayManager.GetPayTypeTag(PaymentID);
    }

}
