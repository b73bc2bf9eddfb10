using UnityEngine;

/// <summary>
/// A jewelry of the merge list: its icon and quality frame; a click puts it in the strengthen
/// frame's merge slot.
/// </summary>
public class UIJewelryMergeItemSlot : MonoBehaviour
{
    public UISprite icon;
    public UISprite qualityMask;

    [System.NonSerialized]
    public string iconName;
    [System.NonSerialized]
    public string qualityColorName;
    [System.NonSerialized]
    public int m_nIndex;
    [System.NonSerialized]
    public InvGameItem temp;

    public void UpdateIcon()
    {
        icon.spriteName = iconName;
        qualityMask.spriteName = qualityColorName;
        GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    void OnClick()
    {
        UIJewelryMergeSlot.m_item = temp;
        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_MERGE_LIST_FRAME);
        if (null != frame)
        {
            frame.Hide();
        }
    }
}
