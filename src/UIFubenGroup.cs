/*
 * A group icon for one copy group. SetGroup stores the ids and, when the icon name differs from
 * the current sprite, loads the atlas asynchronously; OnIconLoaded then applies the atlas and the
 * sprite.
 */
using UnityEngine;

public class UIFubenGroup: MonoBehaviour
{
    public UISprite icon;
    int m_groupId;
    int m_copyType;
    public void SetGroup(int groupId, int copyType)
    {
        m_groupId = groupId;
        m_copyType = copyType;

        string iconName = CopyManager.MyCopyManager.GetGroupIcon(m_groupId, m_copyType);
        // When the name is unchanged, no load is started and the current atlas stays.
        if(icon.spriteName != iconName)
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, new IconSet.AtlasLoaded(OnIconLoaded));
    }
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
    public int GroupID
    {
        get { return m_groupId; }
    }
}
