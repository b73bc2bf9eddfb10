/*
 * Chest menu entry whose Index setter, only on an actual change, refreshes the localized name key
 * and hides the mask sprite.
 */
using System;
using UnityEngine;

public class UIRobTreasuceMenu : MonoBehaviour
{
    public UILocalize loc_Name;
    public UISprite sp_Mask;
    private int index = -1;

    public int Index
    {
        get { return index; }
        set
        {
            if (value != index)
            {
                index = value;
                loc_Name.Key = ChestManager.MyChestManager.GetChestNameKey(index);
                sp_Mask.enabled = false;
            }
        }
    }
}
