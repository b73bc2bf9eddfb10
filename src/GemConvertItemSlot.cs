/*
 * Shows one entry of SocketGemManager.gemConvertItems, chosen by this slot's index, as a
 * conversion target that can be picked. UpdateItem grays the icon and quality mask and turns off
 * the collider when the item has isSameAttr set, so that entry cannot be tapped. A single click
 * opens a tooltip with no action buttons. OnActive, for a checked entry, lights the effect, writes
 * the item and its attribute type into the shared manager, and enables and ungrays the convert
 * button.
 */
using UnityEngine;

public class GemConvertItemSlot : UIStorageSlot
{
    public GameObject effect;
    public UICheckbox CurItem;
    public UILabel num;

    protected override InvGameItem observedItem
    {
        get
        {
            // Both getters read the same list entry, so the slot index must fall inside
            // gemConvertItems.
            return SocketGemManager.MySocketGemManager.gemConvertItems[(int)slot];
        }
    }

    public override InvGameItem ObservedItem
    {
        get
        {
            return SocketGemManager.MySocketGemManager.gemConvertItems[(int)slot];
        }
    }

    protected override void UpdateItem()
    {
        base.UpdateItem();
        // Items without a baseItem keep whatever collider and gray state they had before.
        if (observedItem != null && observedItem.baseItem != null)
        {
            if (observedItem.isSameAttr)
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                NGUITools.GrayGameObject(gameObject.transform.FindChild("icon").gameObject, true);
                NGUITools.GrayGameObject(gameObject.transform.FindChild("mask_Quality").gameObject, true);                
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
                NGUITools.GrayGameObject(gameObject.transform.FindChild("icon").gameObject, false);
                NGUITools.GrayGameObject(gameObject.transform.FindChild("mask_Quality").gameObject, false);                                
            }
        }
    }

    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {
            // The tooltip gets no action callbacks, unlike the slot that holds the gem to convert.
            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true, false, false);
        }
    }

    void OnActive()
    {
        if (observedItem != null && observedItem.baseItem != null)
        {
            if (CurItem.isChecked)
            {
                effect.SetActive(true);
                SocketGemManager.MySocketGemManager.selectedItem = observedItem;                
                // The attribute type comes from the InlaidStones entry keyed by the item's uid and
                // is stored as an int.
                SocketGemManager.MySocketGemManager.selectedType = (int)InlaidStones.dic[observedItem.baseItem.uid].AttrType;
                // The target is picked: convert, disabled by SocketGemManager.Replace until now, can be tapped.
                GemConversionFrame.MyGemConversionFrame.btn_convert.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                GemConversionFrame.Gray(GemConversionFrame.MyGemConversionFrame.sp_btnconvert, false);
            }
            else
            {
                // Unchecking only hides the effect; selectedItem, selectedType and the convert
                // button keep their state.
                effect.SetActive(false);
            }
        }            
    }
}
