/*
 * One VIP gift row whose button, once Start has subscribed it, asks the VIP manager to apply for
 * the gift at this row's index.
 */
using UnityEngine;

public class UIVIPGiftElement : MonoBehaviour   {

    public UIEventListener btn;
    public UILocalize loc_btn;
    public UISprite sp_btn;
    public UILocalize loc_vip;
    public UIVIPGiftSlot[] slots;
    public int index;
    public UILabel lb_bfcost;
    public UILabel lb_atCost;
    public UISprite sp_Mark;
    
    private void Start()
    {
        btn.onClick += (GameObject go) => { VIPManager.MyVIPManager.ApplyVIPGift(index); };
    }
}
