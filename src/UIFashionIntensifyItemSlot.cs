/*
 * Shows the item being upgraded, which is FashionIntensifyFrame.itemToIntensify while it is
 * equipped. It displays the name with its upgrade level, one lit star per level, and two attribute
 * columns for the current and next level. UIItemSlot reads observedItem; UpdateItemSlot refreshes
 * the icon and then calls LateUpdateitem, which draws the stars and passes each column to
 * ShowAttrs. A null next-level list is shown as MAX. With no item, the stars, attribute rows and
 * name are cleared.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIFashionIntensifyItemSlot : UIItemSlot
{

    public UILabel lb_FashionName;
    /// <summary>
    /// Needs at least as many entries as the highest upgrade level, because lit stars are indexed
    /// by level with no bounds check.
    /// </summary>
    public UISprite[] sp_Stars;
    public UISprite[] sp_GrayStars;
    /// <summary>
    /// Paired by index with nextKV when clearing, so nextKV needs at least as many entries as this
    /// array.
    /// </summary>
    public UIKeyValue[] currentKV;
    public UIKeyValue[] nextKV;

    /// <summary>
    /// ShowAttrs hides this whenever it writes a positive attribute.
    /// </summary>
    public UILabel lb_MaxTip;
    public int slot;
    protected override void Start()
    {
        base.Start();
    }
    void OnEnable()
    {
        
    }
    public override int GetSlotType()
    {
        return (int)eBagslotType.Bst_FashionMaterial;
    }
    public override bool IsLock()
    {
        return false;
    }
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }
    public override bool IsCanDrop()
    {
        return true;
    }
    protected override bool IsColorMask()
    {
        return false;
    }
    /// <summary>
    /// Returns the target only while it is equipped, so an unequipped target shows as an empty
    /// slot.
    /// </summary>
    protected override InvGameItem observedItem
    {
        get 
        {
            if (FashionIntensifyFrame.itemToIntensify != null && FashionIntensifyFrame.itemToIntensify.m_bEquipped)
            {
                return FashionIntensifyFrame.itemToIntensify;
            }
            return null;
        }
    }
    protected override bool IsUpdate()
    {
        return true;
    }
    protected override void OnSingleClick()
    {

        if (observedItem != null && observedItem.baseItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null, null, false, false, false);
        }
    }
    protected override void OnDoublecClick()
    {

    }
    protected override void LateUpdateitem()
    {
        if (observedItem != null)
        {
            if (null != lb_FashionName)
            {
                // The localisation key comes from baseItem.name. For example, a name X at level 2
                // reads "X+2".
                lb_FashionName.text = Localization.instance.Get(observedItem.baseItem.name) + "+" + observedItem.m_nItemUpgradeLevel.ToString();
            }

            // For level 3 with five star sprites, indices 0 to 2 are enabled and 3 to 4 are
            // disabled. The second loop starts from wherever the first one stopped.
            int count = 0;
            for (; count < observedItem.m_nItemUpgradeLevel; count++)
            {
                sp_Stars[count].enabled = true;
            }

            for (int i = count; i < sp_Stars.Length; i++)
            {
                sp_Stars[i].enabled = false;
            }

            // The false list fills currentKV and the true list fills nextKV.
            List<ExtraAttr> currentLevelAttrs = observedItem.GetBaseAttrDataForRoleList(false);
            List<ExtraAttr> nextLevelAttrs = observedItem.GetBaseAttrDataForRoleList(true);
            ShowAttrs(currentLevelAttrs, currentKV);
            ShowAttrs(nextLevelAttrs, nextKV); 

            

        }
        else
        {
            for (int i = 0; i < sp_Stars.Length; i++)
            {
                sp_Stars[i].enabled = false;
            }
            for (int i = 0; i < currentKV.Length; i++)
            {
                if (null != currentKV[i])
                {
                    currentKV[i].gameObject.SetActive(false);
                }
                if (null != nextKV[i])
                {
                    nextKV[i].gameObject.SetActive(false);
                }
            }
            lb_FashionName.text = string.Empty;
        }
    }
    /// <summary>
    /// For a null list, every non-null row shows the key "MAX" in gold quality colour with its
    /// value hidden. Otherwise the row index advances for every attribute, including non-positive
    /// ones, which leave their row untouched. Rows past the list length are hidden. For example,
    /// attributes 10, 0, 5 with four rows give row 0 "+10", row 1 unchanged, row 2 "+5" and row 3
    /// hidden. An empty list changes nothing.
    /// </summary>
    void ShowAttrs(List<ExtraAttr> attrs, UIKeyValue[] kvs)
    {
        if (null == attrs)
        {
            for (int i = 0; i < kvs.Length; ++i)
            {

                if (null != kvs[i])
                {
                    UIKeyValue kv = kvs[i];
                    kv.gameObject.SetActive(true);    
                    UILabel lb_key = kv.key.gameObject.GetComponent<UILabel>();
                    lb_key.text ="MAX";
                    lb_key.color = InvGameItem.GetItemColorByQuality((int)eItemQuality.item_quality_gold);
                    kv.value.gameObject.SetActive(false);
                }
            }
            return;
        }
        else
        {
            if (attrs.Count > 0)
            {
                int index = 0;
                foreach (var item in attrs)
                {
                    if (item.m_Attr > 0)
                    {
                        // kvs must have a row for every position in attrs up to the last positive
                        // attribute.
                        UIKeyValue kv = kvs[index];
                        kv.gameObject.SetActive(true);
                        kv.value.gameObject.SetActive(true);
                        lb_MaxTip.gameObject.SetActive(false);
                        // Sets the key as a localisation key from the property name table, looked
                        // up by m_Index. The label colour is reset to quality 0.
                        kv.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)item.m_Index);
                        UILabel lb_key = kv.key.gameObject.GetComponent<UILabel>();
                        lb_key.color = InvGameItem.GetItemColorByQuality(0);
                        kv.value.text = "+" + item.m_Attr.ToString();    
                    }
                    
                    index++;
                }
                for (int i = index; i < kvs.Length; ++i)
                {

                    if (null != kvs[i])
                    {
                        kvs[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same flow as the other fashion slots. The unlocked branch toggles the icon on whether an
    /// item is observed and calls UpdateItem. The colour mask is switched off, and LateUpdateitem
    /// runs last so the stars and attributes follow the base refresh.
    /// </summary>
    protected override void UpdateItemSlot()
    {
        if (IsLock())
        {
            if (lockSprite != null && !lockSprite.enabled)
            {
                lockSprite.enabled = true;
            }
            if (qualityMask != null && qualityMask.enabled)
            {
                qualityMask.enabled = false;
            }
            if (label != null && label.text != string.Empty)
            {
                label.text = string.Empty;
            }
        }
        else
        {
            if (lockSprite != null && lockSprite.enabled)
            {
                lockSprite.enabled = false;
            }
            if (observedItem != null)
            {
                if (!icon.enabled)
                {
                    icon.enabled = true;
                }
            }
            else
            {
                if (icon.enabled)
                {
                    icon.enabled = false;
                }
            }
            UpdateItem();
        }
        if (null != colorMask)
        {
            if (IsColorMask())
            {
                if (!colorMask.enabled)
                {
                    colorMask.enabled = true;
                }
            }
            else
            {
                if (colorMask.enabled)
                {
                    colorMask.enabled = false;
                }
            }
        }
        LateUpdateitem();
    }


}
