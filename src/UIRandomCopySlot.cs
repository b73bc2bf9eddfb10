/*
 * Icon slot for a random copy: when Index changes, it looks up that copy's icon name and requests
 * the matching atlas only if the shown sprite differs.
 */
using System;
using UnityEngine;

/// <summary>
/// @功能简述: 随机副本slot图标
/// </summary>
public class UIRandomCopySlot : MonoBehaviour
{
    public UISprite icon;
    private int index = -1;
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            // Reassigning the same index skips the lookup entirely.
            if (index != value)
            {
                index = value;
                string url = CopyManager.MyCopyManager.GetRandomCopyIcon(index);
                if (icon.spriteName != url)
                {
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(url, OnIconLoaded);
                }
            }
        }
    }

    /// <summary>
    /// Callback for FindAtlasBySpriteName; applies the found atlas and sprite name.
    /// </summary>
    private void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }
}
