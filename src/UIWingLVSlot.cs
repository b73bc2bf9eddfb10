/*
 * On a single click, shows the item's tooltip, or calls OnClickItem with this GameObject when it
 * is set; slots with no item or base data ignore the click.
 */
using UnityEngine;

public class UIWingLVSlot : UIBagContentSlot {

    public UILabel lb_NeedNum;

    public UIEventListener.VoidDelegate OnClickItem;

    //点击
    protected override void OnSingleClick()
    {
        if (observedItem != null&&observedItem.baseItem !=null)
        {
            if (OnClickItem == null)
            {
                ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
            }
            else
            {
                OnClickItem(gameObject);
            }
        }
    }
}
