/*
 * Shows one extra-attribute row of an item, chosen by index, and lets the player unlock the next
 * row. Assigning Item stores it and calls Refresh, which compares index with the item's m_ExAttr
 * count to show an attribute row, the open button for the first empty row, or nothing. The open
 * button asks for confirmation with the gem cost, then RefreshManager opens the slot and the open
 * frame is refreshed. Lock and check state come from the checkbox, counted only while its object
 * is active.
 */
using UnityEngine;

public class UIFuwenRefreshElement : MonoBehaviour {
    public UIEventListener btn_open;
    public GameObject check;
    public GameObject infor;
    private InvGameItem item;
    [HideInInspector]
    public ItemFuwenOpenFrame frame;
    [HideInInspector]
    public UICheckbox radio;
    [HideInInspector]
    public int index;
    /// <summary>
    /// Refresh reads index, so index must be set before Item.
    /// </summary>
    public InvGameItem Item { set { item = value; Refresh(); } }

    void Start() {
        init();
    }

    void init() {
        if (null != btn_open) {
            btn_open.onClick += OnOpenSlot;
        }
    }
    /// <summary>
    /// 是否锁定
    /// 如果有显示选中框的 //--要求能显示，并选中框
    /// </summary>
    public bool IsLock {
        get {
            if (!check.activeSelf)
                return false;
            return radio.isChecked;

        }
    }
    /// <summary>
    /// 可以编辑
    /// </summary>
    public bool EnbaleCheck {
        get {
            if (!check.activeSelf)
                return false;
            return radio.isChecked;
        }
        set {
        }
    }
    /// <summary>
    /// Only a change to checked, while the frame exists with StartLogic set, adds this row to the
    /// frame's history.
    /// </summary>
    void OnActivate(bool check) {
        if (frame != null && frame.StartLogic && check) {
            frame.AddHostory(this);
        }
    }
    /// <summary>
    /// 按钮是否被选中
    /// </summary>
    public bool IsChecked {
        get { 
            if (null!=radio)
            {
                return radio.gameObject.activeSelf&&radio.isChecked;
            }
            return false;
        }
    }

    void OnOkOpenSlot(object[] args) {
        // Slot numbers here are one-based: the row at index 2 opens slot 3.
        RefreshManager.MyRefreshManager.OpenSealSlot(item,index+1);
        ItemFuwenOpenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ITEM_FUWEN_OPEN_FRAME) as ItemFuwenOpenFrame;
        if (null != frame) {
            frame.Refresh();
        }
    }

    void OnOpenSlot(GameObject go) {
        if (this.item == null)
            return;
        int needGemNum = RefreshManager.MyRefreshManager.GetOpenSealSlotNeedGem(this.item);
        MessageBox.Show("tip", "OpenSealSlot", new string[]{needGemNum.ToString()}, null, OnOkOpenSlot, null, true,
            MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
    }

    /// <summary>
    /// 是否可用 可以显示编辑
    /// 如果这个位置有值，但又没有开启的，也不能编辑
    /// 其它的要正常显示。
    /// </summary>
    public bool IsCanCheck { 
        get {
            if (this.item == null)
                return false;
            if (item.m_ExAttr.Count > this.index) {
                return true;
            }
            return false;
        } 
    }

    void Refresh() {
        if (item == null) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
       
        // With two attributes, rows 0 and 1 show values, row 2 shows the open button, and row 3
        // onward is hidden.
        if (item.m_ExAttr.Count > this.index)
        {
            infor.SetActive(true);
            UIKeyValue key = infor.GetComponentInChildren<UIKeyValue>();
            if (key == null)
                return;
            ExtraAttr att = item.m_ExAttr[index];
            string colorMaxQuality = ExtraAttr.GetMaxQualityColorHex(item.ItemQuality);
            key.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)att.m_Index);
            // Reaching the item's maximum for this row adds (MAX); otherwise the current roll
            // range follows, e.g. +12 (8-15), in the max quality color.
            if (item.mSealAttr.m_nMax[index] == att.m_Attr)
            {
                key.value.text = "[" + att.GetQualityColorHex() + "]+" + att.m_Attr.ToString() + "[-]" + "[" + colorMaxQuality + "] (MAX)[-]";
            }
            else
            {
                key.value.text = "[" + att.GetQualityColorHex() + "]+"
               + att.m_Attr.ToString() + "[-]" + "[" + colorMaxQuality + "] ("
               + item.mSealAttr.m_nThisMin[index].ToString() + "-" + item.mSealAttr.m_nThisMax[index].ToString() + ")[-]";

            }
            btn_open.gameObject.SetActive(false);
            key.key.gameObject.GetComponent<UILabel>().color = att.QualityColor;
            // Only rows holding an attribute get a visible checkbox, so only they can report
            // IsLock as true.
            check.SetActive(true);
        }
        else if (item.m_ExAttr.Count == this.index)
        {
            btn_open.gameObject.SetActive(true);
            
            check.SetActive(false);
            infor.SetActive(false);
        }
        else
        {
            btn_open.gameObject.SetActive(false);
            check.SetActive(false);
            infor.SetActive(false);
        }
    }

}
