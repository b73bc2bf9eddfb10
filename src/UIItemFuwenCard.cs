using UnityEngine;

/// <summary>
/// A card of the item rune frame; the frame gives it its place (0 to 7), the rune slot it shows:
/// the seal worn there, or its lock while the slot is closed. A click on a worn seal picks it for
/// the seal refresh frame and opens that frame.
/// </summary>
public class UIItemFuwenCard : MonoBehaviour
{
    [System.NonSerialized]
    public int slot;
    public UISprite icon;
    public UILabel lb_Name;
    public GameObject go_Lock;

    InvGameItem Seal
    {
        get
        {
            InvGameItem[] seals = RefreshManager.MyRefreshManager.equippedSeals;
            return (null != seals && slot < seals.Length) ? seals[slot] : null;
        }
    }

    void Update()
    {
        InvGameItem seal = Seal;
        // The slots' open states come with the login information; until then every slot is shown closed.
        bool open = null != RefreshManager.MyRefreshManager.SealSlot && RefreshManager.MyRefreshManager.SealSlotOpened(slot);
        if (go_Lock.activeSelf == open)
        {
            go_Lock.SetActive(!open);
        }
        icon.enabled = null != seal;
        string name = null != seal ? Localization.instance.Get(seal.name) : string.Empty;
        if (null != seal && icon.spriteName != seal.baseItem.iconName)
        {
            icon.spriteName = seal.baseItem.iconName;
        }
        if (lb_Name.text != name)
        {
            lb_Name.text = name;
        }
    }

    void OnClick()
    {
        InvGameItem seal = Seal;
        if (null == seal)
        {
            return;
        }
        RefreshManager.MyRefreshManager.SealToRefresh = seal;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ITEM_FUWEN_OPEN_FRAME, null, false);
    }
}
