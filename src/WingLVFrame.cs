/*
 * Wing upgrade panel: shows the next-level wing, the required material, an optional luck item, the
 * gold cost, the success rate and a lucky-value bar. Refresh only raises a flag, and Update runs
 * RealyRefresh once on the next frame. Wing updates, bag changes, the select button and item picks
 * can therefore all request a redraw without repeating the work. The strength button starts a
 * ProgressFrame bar of random length, whose callback OnStrength asks WingManager to upgrade. The
 * outcome comes back through onWingReturn, which plays the success or fail effect.
 */
using System;
using UnityEngine;

public class WingLVFrame : IFrame
{
    public UIWingSlot wingSlot;
    public UIWingLVSlot[] lvSlot;
    public UIEventListener[] btn_Add;
    public UILabel lb_Cost;
    public UILabel lb_Rate;
    public UIEventListener btn_Strength;

    public UICheckbox cb_Select;
    public UIEventListener btn_Select;

    public Transform m_progressTr;
    /// <summary>
    /// Minimum (x) and maximum (y) seconds for the random progress bar length.
    /// </summary>
    public Vector2 progressTime = new Vector2(0.4f, 2.0f);
    public GameObject go_ProgressEffect;
    public GameObject go_Success;
    public GameObject go_Fail;

    public UILabel lb_Des;
    public UILocalize loc_Strength;

    public UISlider slider_exp;
    public UILabel lb_exp;
    /// <summary>
    /// Cap of the lucky-value bar; larger values are shown as full.
    /// </summary>
    private float yusheValue = 100f;
    
    /// <summary>
    /// Position among the optional items; WingManager item indices for this choice are m_Index + 2,
    /// because indices 0 and 1 are not offered in the selector.
    /// </summary>
    int m_Index = 0;
    /// <summary>
    /// Set by RealyRefresh; the strength click only starts the progress bar while this is true.
    /// </summary>
    bool CanStreng;

    bool mRefresh;
    void OnClickItem(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ITEM_SELECT_FRAME, OnShowItemSelect, false);
    }
    public override void OnLoad()
    {
        base.OnLoad();
        // Only the second slot, the optional item, opens the item selector.
        lvSlot[1].OnClickItem += OnClickItem;
        btn_Add[0].onClick += (GameObject go) =>
        {
            BuyItemFrame.BuyItemID = WingManager.MyWingManager.WingNeedItemStoreID(0);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
        };
        btn_Add[1].onClick += (GameObject go) =>
        {
            // The second buy button targets whichever optional item is selected, using the same
            // m_Index + 2 offset.
            BuyItemFrame.BuyItemID = WingManager.MyWingManager.WingNeedItemStoreID(m_Index + 2);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
        };
        WingManager.MyWingManager.onUpdateWing += Refresh;
        btn_Select.onClick += (GameObject go) =>
        {
            Refresh();
        };
        btn_Strength.onClick += (GameObject go) =>
        {
            // Both the manager's m_bIsCanUpgrade and the locally computed CanStreng must hold;
            // otherwise the click does nothing and shows no message.
            if (!WingManager.MyWingManager.m_bIsCanUpgrade)
            {
               return;
            }
            if (CanStreng)
            {
                ProgressFrame.m_Pos = m_progressTr.position;
                ProgressFrame.SetCall(OnStrength, UnityEngine.Random.Range(progressTime.x, progressTime.y), "Strengthing");
                NGUITools.ResetGameObject(go_ProgressEffect);
            }
        };
        WingManager.MyWingManager.onWingReturn += OnWingReturn;
        Hero.onBagChanged += Refresh;
    }

    void OnWingReturn(bool bSuccess)
    {
        NGUITools.ResetGameObject(
            bSuccess?go_Success:go_Fail);
        // The slot-opening tip is shown only after a success, and only when the manager reports
        // one is needed.
        if (bSuccess && WingManager.MyWingManager.IsNeedSlotOpenTip())
        {
            MessageBox.Show("tip", "LingyuHole", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);
        }
    }

    void OnShowItemSelect()
    {
        ItemSelectFrame itemSelect = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ITEM_SELECT_FRAME) as ItemSelectFrame;
        itemSelect.onSelectOk = OnSelect;
        int len = WingManager.MyWingManager.WingNeedItemCount;
        // Items 0 and 1 are skipped, so a count of 5 gives an array of 3 built from indices 2, 3
        // and 4; the count must be at least 2 for the array size to be valid.
        InvGameItem[] items = new InvGameItem[len - 2];
        for (int i = 2; i < len; ++i)
        {
            items[i - 2] = WingManager.MyWingManager.WingNeedItem(i);
        }
        // m_Index is passed as the current selection, and the chosen index returns through
        // OnSelect.
        itemSelect.SetItems("BlessWater", "SelecLuckStoneDes", items, m_Index);
    }

    void OnSelect(InvGameItem item, int index)
    {
        m_Index = index;
        Refresh();
    }
    void OnStrength(params object[] args )
    {
        go_ProgressEffect.SetActive(false);
        WingManager.MyWingManager.ApplyUpgradeWing();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Effects from an earlier upgrade are hidden so they do not replay when the panel
            // reopens.
            go_ProgressEffect.SetActive(false);
            go_Success.SetActive(false);
            go_Fail.SetActive(false);
            Refresh();
        }
    }

    void OnDestroy()
    {
        WingManager.MyWingManager.onUpdateWing -= Refresh;
        Hero.onBagChanged -= Refresh;
        WingManager.MyWingManager.onWingReturn -= OnWingReturn;
    }
    protected override void Update()
    {
        base.Update();
        if (mRefresh)
        {
            RealyRefresh();
            mRefresh = false;
        }
    }
    void RealyRefresh()
    {
        if (null == gameObject)
        {
            return;
        }
        // From level 12 upward the button label uses the "Breakthrough" key instead of "UpLevel".
        if (WingManager.MyWingManager.WingLevel >= 12)
        {
            loc_Strength.Key = "Breakthrough";
        }
        else
        {
            loc_Strength.Key = "UpLevel";
        }
        // CanStreng starts true and each failed check below clears it.
        CanStreng = true;
        int lv = 0;
        InvGameItem item = WingManager.MyWingManager.WingNextLv(ref lv);
        wingSlot.contentItem = item;
        // A null next-level item leaves the slot empty with its sprite shown and blocks upgrading.
        wingSlot.sp.enabled = null == item;
        if (item == null)
        {
            CanStreng = false;
        }

        lvSlot[0].contentItem = WingManager.MyWingManager.WingNeedItem(0);
        int needNum = WingManager.MyWingManager.WingNeedItemNum(0);
        int num = WingManager.MyWingManager.WingNeedItemNumInPack(0);
        lvSlot[0].lb_NeedNum.text = num.ToString() + "/" + needNum.ToString();
        NGUITools.GrayGameObject(lvSlot[0].gameObject, needNum > num);
        if (num < needNum)
        {
            CanStreng = false;
        }
            lvSlot[1].contentItem = WingManager.MyWingManager.WingNeedItem(m_Index + 2);
            needNum = WingManager.MyWingManager.WingNeedItemNum(m_Index + 2); 
            num = WingManager.MyWingManager.WingNeedItemNumInPack(m_Index + 2);
            lvSlot[1].lb_NeedNum.text = num.ToString() + "/" + needNum.ToString();
            // A shortage of the optional item blocks upgrading only while the checkbox is checked,
            // but the slot is grayed either way.
            if (cb_Select.isChecked && num < needNum)
            {
                CanStreng = false;
            }
            NGUITools.GrayGameObject(lvSlot[1].gameObject, num < needNum);

        lb_Cost.text = WingManager.MyWingManager.WingCostGold.ToString();
        int chance = WingManager.MyWingManager.WingChance;
        // The mask is rebuilt on each refresh, with bit m_Index + 1 set when the optional item is
        // used: m_Index 0 gives 2 and m_Index 2 gives 8. It is set before OtherItemChance is read.
        WingManager.MyWingManager.m_nOtherItem = 0;
        if (cb_Select.isChecked)
        {
            WingManager.MyWingManager.m_nOtherItem |= 1 << (m_Index + 1);
        }
        int otherchance = WingManager.MyWingManager.OtherItemChance;
        // Shows base and bonus chance side by side, e.g. 30 and 10 give "30% +10%".
        lb_Rate.text = chance.ToString() + "% +" + otherchance.ToString() + "%";
        NGUITools.GrayGameObject(btn_Strength.gameObject, !CanStreng);

        int curyusheVal = WingManager.MyWingManager.curluckyVal;
        // The lucky value is clamped to the cap, so 130 shows "100/100" with a full slider, and 45
        // shows "45/100" with 0.45.
        if (curyusheVal >= yusheValue)
            curyusheVal = (int)yusheValue;
        lb_exp.text = curyusheVal.ToString() + "/" + yusheValue.ToString();
        slider_exp.sliderValue = curyusheVal / yusheValue;
    }
    void Refresh()
    {
        mRefresh = true;
    }
}
