/*
 * Shows the gifts of the activity selected in ActivityManager as a scrolling row of gift items,
 * and shows the chosen gift's contents in bag slots. Opening the frame copies m_SelectAc into
 * m_SingleActivity, rebuilds the row with OnRefreshUI and selects gift 0 with SetItems. Later
 * onRefreshUI events rebuild the row against that same stored activity. Gift items are cloned from
 * the m_ActivityGiftItem template on demand and kept in m_AcList for reuse; items not needed are
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiPackFrame : IFrame
{
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIEventListener btn_close;
    /// <summary>
    /// 前去领取
    /// </summary>
    public UIEventListener btn_Go;
	public UILabel lb_BtnGoText;
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public UIEventListener btn_Help;

    public SingleActivity m_SingleActivity = null;

    public ActivityGiftItem m_ActivityGiftItem;
    public UIBagContentSlot[] m_Slot;

    public UIPanel pan_Items;

    public UILabel lb_change;

    public UISprite sp_left;
    public UISprite sp_right;

    /// <summary>
    /// Pool of gift items built so far; it only grows, and entries beyond the current gift count
    /// are hidden.
    /// </summary>
    List<ActivityGiftItem> m_AcList = new List<ActivityGiftItem>();
    List<UIBagContentSlot> m_SlotList = new List<UIBagContentSlot>();



   
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // With no selection, the frame keeps whatever it showed before.
            if (ActivityManager.MyActivityManager.m_SelectAc == null)
                return;

            m_SingleActivity = ActivityManager.MyActivityManager.m_SelectAc;
            OnRefreshUI(m_SingleActivity.m_nID);
            SetItems(0);
        }
    }

    void Start()
    {
        ActivityManager.MyActivityManager.onRefreshUI += OnRefreshUI;

        btn_close.onClick += (GameObject go) =>
        {
            // Closing asks for fresh activity info and raises onShaLou(true); the frame itself is
            // not hidden here.
            ActivityManager.MyActivityManager.ApplyActivitiesInfo();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        };
        btn_Help.onClick += (GameObject go) =>
        {
            if (ActivityManager.MyActivityManager.m_SelectAc != null)
            {
                // Help opens the rule frame; OnCallBack then fills it with the selected activity's
                // description.
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, OnCallBack,false);
            }
        };

        btn_Go.onClick += (GameObject go) =>
        {

            if (m_SingleActivity != null)
            {
                m_SingleActivity.ActivityButtonClick();
            }

        };

    }

    void OnCallBack()
    {
        ActivityRuleFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame;
        if (frame != null)
        {
            frame.mKey = ActivityManager.MyActivityManager.m_SelectAc.GetDesc();
            frame.SetFrame();
        }
    }

    void OnDestroy()
    {
        ActivityManager.MyActivityManager.onRefreshUI -= OnRefreshUI;
    }

    void OnRefreshUI(int id)
    {
        if (m_SingleActivity == null)
            return;

        // An OpenUI of -1 means the Go button has no target, so it is hidden.
        if (m_SingleActivity.OpenUI != -1)
        {
            btn_Go.gameObject.SetActive(true);
			lb_BtnGoText.text = Localization.Localize(m_SingleActivity.ActivityButtonStr);
        }
        else
        {
            btn_Go.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(m_SingleActivity.ActivityStr()))
        {
            lb_change.gameObject.SetActive(true);
            // Shows the activity text followed by the first m_TempValue entry.
            lb_change.text = m_SingleActivity.ActivityStr() + ":" + m_SingleActivity.m_TempValue[0].ToString();
        }
        else
        {
            lb_change.gameObject.SetActive(false);
        }


        ActivityGiftItem ac = null;
        int i = 0;
        // Gift buttons are hidden for activity type 4 with subtype 0.
        bool bHide = m_SingleActivity.ActivityType == 4 && m_SingleActivity.ActivitySubType == 0 ? true : false;
        for (; i < m_SingleActivity.GetGiftNum(); i++)
        {
            // Reuses a pooled item when one exists at this index, so refreshing never creates
            // duplicates.
            if (m_AcList.Count > i)
            {
                m_AcList[i].gameObject.SetActive(true);
                m_AcList[i].m_ac = m_SingleActivity;
                m_AcList[i].Index = i;
                m_AcList[i].Set();
                m_AcList[i].HideBtn(bHide);
            }
            else
            {
                ac = Instantiate(m_ActivityGiftItem) as ActivityGiftItem;
                ac.transform.parent = m_ActivityGiftItem.transform.parent;
                ac.transform.localScale = new Vector3(1, 1, 1);
                ac.m_ac = m_SingleActivity;
                ac.Index = i;
                // Each new item sits 170 units right of the template per index; index 2 lands at
                // the template's x plus 340.
                ac.transform.localPosition = new Vector3(m_ActivityGiftItem.transform.localPosition.x + i * 170, m_ActivityGiftItem.transform.localPosition.y, m_ActivityGiftItem.transform.localPosition.z);
                ac.Set();
                // The back reference is set only on newly created items.
                ac.m_MultiPackFrame = this;
                ac.HideBtn(bHide);
                m_AcList.Add(ac);
            }
        }

        for (; i < m_AcList.Count; i++)
        {
            m_AcList[i].gameObject.SetActive(false);
        }

        // Scroll arrows appear only when there are more than five gifts.
        if (m_SingleActivity.GetGiftNum() > 5)
        {
            sp_left.gameObject.SetActive(true);
            sp_right.gameObject.SetActive(true);
        }
        else
        {
            sp_left.gameObject.SetActive(false);
            sp_right.gameObject.SetActive(false);
        }
    }

    public void SetItems(int m_nIndex)
    {
        // Snaps the panel back to its start position and clip range, so the row always starts
        // scrolled to the beginning.
        SpringPanel.Begin(pan_Items.gameObject, new Vector3(-65, -110, -10), 13);
        pan_Items.transform.localPosition = new Vector3(-65, -110, -10);
        pan_Items.clipRange = new Vector4(0, 0, 680, 100);

        foreach (ActivityGiftItem v in m_AcList)
        {
            // Only the item whose Index matches shows the selected background.
            if (v.Index == m_nIndex)
            {
                v.sp_bk.gameObject.SetActive(false);
                v.sp_selectbk.gameObject.SetActive(true);
            }
            else
            {
                v.sp_bk.gameObject.SetActive(true);
                v.sp_selectbk.gameObject.SetActive(false);
            }

        }

        int GiftType;
        List<InvGameItem> mAcList = m_SingleActivity.GetGiftItem(m_nIndex, out GiftType);

        int i = 0;
        // Fills slots in order with the gift's contents, so m_Slot must have at least as many
        // slots as there are items.
        for (; i < mAcList.Count; i++)
        {
            m_Slot[i].contentItem = mAcList[i];
        }

        // Empties the remaining slots left over from a previous selection.
        for (; i < m_Slot.Length; i++)
        {
            m_Slot[i].contentItem = null;
        }
    }
}
