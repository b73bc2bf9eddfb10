/*
 * Shows the recharge gift pages. Each page lists one gift's items, the total paid, the amount the
 * gift needs, and a claim button whose look follows the gift's status. PayGiftManager holds all
 * the data, and this frame keeps only the current page in m_Page. Opening the frame shows the page
 * for the player's payment level and calls ApplyOpenUI. Later onUpdatePayGift jumps to the
 * manager's m_nJumpPage.
 */
using UnityEngine;
using System.Collections.Generic;
public class RechargeFrame : IFrame
{

    public UIEventListener btn_Recharge;
    public UILabel lb_all;
    public UILabel lb_CurRecharge;

    public UILabel lb_page;
    public UIEventListener btn_obtain;
    public UIRechargerSlot[] slots;
    public UIEventListener btn_Left;
    public UIEventListener btn_Right;
    public UIEventListener btn_Close;
    /// <summary>
    /// Zero-based page; the arrows keep it between 0 and GetPayGiftNum() - 1, and claim uses it as
    /// the gift index.
    /// </summary>
    private int m_Page;
    public UILocalize loc_Obtain; 
    protected override void OnActive(bool active)
    {

        base.OnActive(active);
        if (bActive)
        {
            // A payment level of 0 or less opens page 0; otherwise the page number equals the
            // level.
            if (PayGiftManager.MyPayGiftManager.m_nPaymentLevel <= 0)
            {
                ShowItemPage(0);
            }
            else
            {
                ShowItemPage(PayGiftManager.MyPayGiftManager.m_nPaymentLevel);
            }
            PayGiftManager.MyPayGiftManager.ApplyOpenUI();
            
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Left.onClick += (GameObject go) =>
        {
            if (m_Page > 0)
            {
                ShowItemPage(m_Page - 1);
            }
        };
        btn_Close.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideAll(false);
        };
        btn_Right.onClick += (GameObject go) =>
        {
            // Stops at the last page, e.g. with 5 gifts the right arrow does nothing at page 4.
            if (m_Page < PayGiftManager.MyPayGiftManager.GetPayGiftNum() - 1)
            {
                ShowItemPage(m_Page + 1);
            }
        };
        btn_obtain.onClick += (GameObject go) =>
        {
            // A claim is requested only for Gift_CanGet, and other statuses ignore the click; the
            // page redraws only when onUpdatePayGift fires.
            GiftStatus status = PayGiftManager.MyPayGiftManager.GetGiftStatus(m_Page);
            switch (status)
            { 
                case GiftStatus.Gift_CanGet:

                    PayGiftManager.MyPayGiftManager.ApplyGetGift(m_Page);
                    break;
            }
        };

        PayGiftManager.MyPayGiftManager.onUpdatePayGift += onUpdatePayGift;
    }

    void OnDestroy()
    {
        PayGiftManager.MyPayGiftManager.onUpdatePayGift -= onUpdatePayGift;
    }

    
    void onUpdatePayGift()
    {
        m_Page = PayGiftManager.MyPayGiftManager.m_nJumpPage;
        ShowItemPage(m_Page);
    }


    void ShowItemPage(int page)
    {
        m_Page = page;
        // Shows the page one-based, e.g. page 0 of 5 gifts reads "1/5".
        lb_page.text = (page+1).ToString() + "/" + PayGiftManager.MyPayGiftManager.GetPayGiftNum().ToString();
        int lvlup;
        List<InvGameItem> list = PayGiftManager.MyPayGiftManager.GetGiftItems(page,out lvlup);
        int i = 0;
        if (list != null)
        {
            // Items fill slots in order, so slots must hold at least as many entries as the list.
            // Each item gets extra attributes for lvlup and display sockets before being assigned.
            for (; i < list.Count;i++ )
            {
                slots[i].gameObject.SetActive(true);
                GlobalTools.MakeItemExattr(list[i], lvlup);
                list[i].ItemSocketGenerate_ForShow();
                slots[i].RItem = list[i];
            }
        }
        // Slots past the list get a null item; they are not switched off here.
        for (int j = i; j < slots.Length; j++)
        {
            slots[j].RItem = null;
        }

        lb_CurRecharge.text = PayGiftManager.MyPayGiftManager.m_nTotalPayment.ToString();
        lb_all.text = PayGiftManager.MyPayGiftManager.GetGiftNeedGem(m_Page).ToString();
        GiftStatus status = PayGiftManager.MyPayGiftManager.GetGiftStatus(m_Page);

        // Claimable shows the button at full alpha. Claimed hides it at alpha 0.15 with the
        // Obtained key. None shows it at alpha 0.15 with the claim key.
        switch (status)
        {
            case GiftStatus.Gift_CanGet:
                loc_Obtain.Key = "obtainGift";
                btn_obtain.gameObject.SetActive(true);
                UIWidget[] wds = btn_obtain.gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget wd in wds)
                {
                    Color co = wd.color;
                    co.a = 1.0f;
                    wd.color = co;
                }
                break;
            case GiftStatus.Gift_Got:
                loc_Obtain.Key = "Obtained";
                btn_obtain.gameObject.SetActive(false);
                UIWidget[] wds1 = btn_obtain.gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget wd in wds1)
                {
                    Color co = wd.color;
                    co.a = 0.15f;
                    wd.color = co;
                }
                break;
            case GiftStatus.Gift_None:
                loc_Obtain.Key = "obtainGift";
                btn_obtain.gameObject.SetActive(true);
                UIWidget[] wds2 = btn_obtain.gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget wd in wds2)
                {
                    Color co = wd.color;
                    co.a = 0.15f;
                    wd.color = co;
                }
                break;
        }
    }
}
