/*
 * Shows one NPC map entry: assigning map refreshes the name, the description and an icon loaded
 * through IconSet, and clicking the slot makes the player run to that NPC.
 */
using UnityEngine;

public class UINPCMapSlot : MonoBehaviour
{
    public UISprite icon;
    public UILocalize loc_Name;
    public UILocalize loc_Des;

    private NpcMap m_map;

    public NpcMap map
    {
        set
        {
            // Assigning the same map again does nothing, so the icon lookup runs only when the map
            // changes.
            if (m_map != value)
            {
                m_map = value;

                UpdateShow();
            }
        }
    }

    private void OnClick()
    {
		NpcManager.Instance().AutoRunToNpc(m_map.NpcId,true);
    }

    private void UpdateShow()
    {
        loc_Name.Key = m_map.NpcName;
        loc_Des.Key = m_map.NpcDesc;
        GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_map.Icon, OnIconLoaded);
    }

    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
}
