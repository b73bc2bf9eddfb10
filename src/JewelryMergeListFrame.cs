/*
 * Lists the jewelry that RefreshManager.jewelryList returns for the item in JewelryStrengthFrame's
 * slot. The list is rebuilt and the grid repositioned on every activation. Closing removes all
 * entries before hiding the top frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelryMergeListFrame : IFrame {

    public UIDynamicListDragPannel dyContentPanel;
    public UIGrid uigrid;

    public UIEventListener btn_close;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active == true)
        {
            UpdateJewelryMergeList();
            uigrid.Reposition();
        }
    }

    void Start()
    {
        btn_close.onClick += new UIEventListener.VoidDelegate(OnClickClose);
    }

    void OnClickClose(GameObject go)
    {
        dyContentPanel.RemoveAll();
        CommonUIManager.Instance.HideTop();
    }

    void UpdateJewelryMergeList()
    {
        InvGameItem equip = null;
        JewelryStrengthFrame uif = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_STRENGTH_FRAME) as JewelryStrengthFrame;
        // The strength frame's item is used only when that frame exists and is active; otherwise
        // null is passed to jewelryList.
        if( null != uif && uif.bActive )
        {
            equip = uif.mSlot.ObservedItem;
        }
        
        // Old entries are removed first, so an empty or null result leaves the panel empty.
        dyContentPanel.RemoveAll();
        List<InvGameItem> jewelryList = RefreshManager.MyRefreshManager.jewelryList(equip);
        if (jewelryList != null && jewelryList.Count > 0)
        {
            dyContentPanel.Create(jewelryList.Count);
            List<GameObject> childs = dyContentPanel.Childs;
            for (int i = 0; i < jewelryList.Count; ++i)
            {
                GameObject rc = childs[i];
                // Each slot receives its icon, quality mask, index and item before UpdateIcon
                // draws it.
                UIJewelryMergeItemSlot slot = rc.GetComponent<UIJewelryMergeItemSlot>();
                slot.iconName = jewelryList[i].baseItem.iconName;
                slot.qualityColorName = UIItemSlot.GetQualityMaskName((int)jewelryList[i].baseItem.quality);
                slot.m_nIndex = i;
                slot.temp = jewelryList[i];
                slot.UpdateIcon();
            }
        }
    }
}
