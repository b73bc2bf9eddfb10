/*
 * One entry in the platform privileges list. When IsGet is set, its button requests the gift at
 * index from GiftManager. Otherwise it shows the Obtained tip when loc_vip holds the PlatCreat
 * key, and the paytequan tip in every other case.
 */
using UnityEngine;

public class UIPlatformPriviligesElement : MonoBehaviour {

    public UIEventListener btn;
    public UILocalize loc_btn;
    public UISprite sp_btn;

    public UILocalize loc_vip;

    public UIPlatformPrivilegesSlot[] slots;

    public int index;

    public UILabel lb_bfcost;
    public UILabel lb_atCost;
    public bool IsGet;

    public string paltNeme;

    void Start()
    {
        btn.onClick += delegate(GameObject go)
        {
            if (IsGet)
            {
                GiftManager.MyGiftManager.ApplyGetPlatformGift(index);
            }
            else
            {
                if (loc_vip.key == "PlatCreat")
                {
                    UIFontEffectManager.AddFontEffect("Obtained");
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("paytequan");
                }
            }
            
        };
    }
}
