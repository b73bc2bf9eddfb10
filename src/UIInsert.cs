using UnityEngine;

/// <summary>
/// A socket line of the equipment tooltip: the inlaid gem's icon and name, or an empty or
/// locked socket.
/// </summary>
public class UIInsert : MonoBehaviour
{
    public UISprite sp_Icon;
    public UILabel lb_Name;
    public GameObject go_Lock;

    public void Set(InvGameItem item, bool open)
    {
        go_Lock.SetActive(!open);
        bool has = open && null != item && null != item.baseItem;
        sp_Icon.gameObject.SetActive(has);
        lb_Name.text = has ? Localization.instance.Get(item.baseItem.name) : string.Empty;
        if (has)
        {
            sp_Icon.spriteName = item.baseItem.iconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(item.baseItem.iconName, OnIconLoaded);
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spName;
    }
}
