/*
 * Builds the recharge screen: a layout pass in Start, a one-time fill and button wiring in OnLoad,
 * and a refresh each time the frame is shown. Start switches to a compact three-per-row layout
 * when PayConfig.dic holds six or fewer entries, and hides the purchase area when the login value
 * ChargeOpen is "0". OnLoad assigns PayConfig entries to slots in descending key order. OnActive
 * then refreshes the filled slots, hides the unused ones and updates the VIP label and progress
 * bar from VIPManager.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaymentFrame : IFrame
{
    public UIPaymentSlot[] slots;

    /// <summary>
    /// vip按钮
    /// </summary>
    public UIEventListener btn_VIP;

    public UIEventListener btn_MonthCards;
    public UIEventListener btn_CLOSE;

    public UISlider2 sd_exp;
    public UILabel myVip;
    public UIGrid offset;

    public GameObject bk;
    public GameObject bk1;
    public GameObject bk5;
    public GameObject bk6;

    public GameObject go_Info;
    public GameObject go_Offset;
    public GameObject go_NotOpenTip;

    public UIEventListener btn_morePayment;

    protected override void Start()
    {
        base.Start();
        // The compact layout uses the same six-entry threshold that OnLoad uses to decide whether
        // to activate extra slots.
        if (PayConfig.dic.Count <= 6)
        {
            bk.transform.localScale = new Vector3(700, 435, 1);
            offset.transform.localPosition = new Vector3(-205, 80, -50);
            btn_CLOSE.transform.localPosition = new Vector3(330, 180, -20);
            offset.maxPerLine = 3;
            offset.repositionNow = true;
            btn_VIP.transform.localPosition = new Vector3(-222, 0, -20);
            sd_exp.transform.localPosition = new Vector3(-50, 0, 0);
            myVip.transform.localPosition = new Vector3(-107, -18, -30);
        }

        // A value of "0" hides the info and slot areas and shows the not-open tip; any other
        // value, including a missing one, keeps the purchase area visible.
        string SpendFree = LoginInfo.Instance.Get("ChargeOpen");
        if (SpendFree == "0")
        {
            go_Info.SetActive(false);
            go_Offset.SetActive(false);
            go_NotOpenTip.SetActive(true);
        }
        else
        {
            go_Info.SetActive(true);
            go_Offset.SetActive(true);
            go_NotOpenTip.SetActive(false);
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        int nSlotID = 0;
        if (PayConfig.dic.Count <= 6)
        {
            foreach (int i in PayConfig.dic.Keys)
            {
                // Slot nSlotID gets key Count - nSlotID, so slots run from the highest key down.
                // With Count 5 and keys 1 to 5, slot 0 gets key 5, slot 1 gets key 4, and so on.
                // If a key is absent, nSlotID does not advance, so later iterations test the same
                // key again.
                int nTemp = PayConfig.dic.Count - nSlotID;
                if (PayConfig.dic.ContainsKey(nTemp))
                {
                    slots[nSlotID].PaymentID = PayConfig.dic[nTemp].Id;
                    slots[nSlotID].Refresh();
                    nSlotID++;
                }
            }
        }else {
            foreach (int i in PayConfig.dic.Keys)
            {
                // Unlike the compact branch, this one also activates the slot before the key
                // check, so an extra slot beyond the first six can be shown.
                slots[nSlotID].gameObject.SetActive(true);
                int nTemp = PayConfig.dic.Count - nSlotID;
                if (PayConfig.dic.ContainsKey(nTemp))
                {
                    slots[nSlotID].PaymentID = PayConfig.dic[nTemp].Id;
                    slots[nSlotID].Refresh();
                    nSlotID++;
                }
            }
        }
        if (btn_morePayment != null)
        {
            btn_morePayment.gameObject.SetActive(false);
        }

        // These handlers are added with +=, so OnLoad must run only once per frame instance or
        // each click fires more than once.
        btn_VIP.onClick += (p) =>
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_VIP_FRAME, null);
        };

        btn_MonthCards.onClick += (p) =>
        {
            if (MonthCardManager.Instance.OnOpenMonthCards != null)
            {
                MonthCardManager.Instance.OnOpenMonthCards();
            }
        };

        btn_CLOSE.onClick += (p) =>
        {
            CommonUIManager.Instance.HideAll();
        };
    }

    IEnumerator aa()
    {
        yield return new WaitForSeconds(1.0f);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Slots with PaymentID -1 are treated as empty and hidden; every other slot is refreshed
        // to reflect current purchase state.
        if (bActive)
        {
            foreach (var i in slots)
            {
                if (i.PaymentID != -1)
                {
                    i.Refresh();
                }
                else
                {
                    i.gameObject.SetActive(false);
                }
            }

            Refresh();
        }
    }

    void Refresh()
    {
        // Level 0 shows the localized NormalPlayer text instead of "VIP.0".
        if (VIPManager.MyVIPManager.VIPLevel > 0)
        {
            myVip.text = "VIP." + VIPManager.MyVIPManager.VIPLevel.ToString();
        }
        else
        {
            myVip.text = Localization.instance.Get("NormalPlayer");
        }
        if (VIPManager.MyVIPManager.VIPLevel < 12)
        {
            // The slider is set from the current VIP experience against the charge that
            // GetVipNeedCharge reports.
            sd_exp.Set(VIPManager.MyVIPManager.m_nVIPEXP, VIPManager.MyVIPManager.GetVipNeedCharge());
        }
        else
        {
            sd_exp.Set(VIPManager.MyVIPManager.m_nVIPEXP, VIPManager.MyVIPManager.GetVipNeedCharge());
        }
    }
}
