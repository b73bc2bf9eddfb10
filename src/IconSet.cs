using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the atlas that holds an icon sprite: IconSetConfig names the atlas file of each icon,
/// the atlas prefab is loaded from Resources/Atlas once and kept.
/// </summary>
public class IconSet
{
    public delegate void AtlasLoaded(UIAtlas atlas, string spriteName);

    Dictionary<string, UIAtlas> m_Atlases = new Dictionary<string, UIAtlas>();

    public void Init()
    {
        IconSetConfig.load();
    }

    /// <summary>
    /// Calls back with the sprite's atlas (null when the icon or its atlas is unknown).
    /// </summary>
    public void FindAtlasBySpriteName(string spriteName, AtlasLoaded callback)
    {
        IconSetConfig config;
        if (string.IsNullOrEmpty(spriteName) || !IconSetConfig.dic.TryGetValue(spriteName, out config) || string.IsNullOrEmpty(config.m_File))
        {
            if (null != callback)
            {
                callback(null, spriteName);
            }
            return;
        }
        UIAtlas atlas;
        if (m_Atlases.TryGetValue(config.m_File, out atlas) && null != atlas)
        {
            if (null != callback)
            {
                callback(atlas, spriteName);
            }
            return;
        }
        ResourceManager.MyResMgr.AddRequest(config.m_File, "Atlas", delegate(Object asset, object arg)
        {
            GameObject go = asset as GameObject;
            UIAtlas loaded = null != go ? go.GetComponent<UIAtlas>() : null;
            if (null != loaded)
            {
                m_Atlases[config.m_File] = loaded;
            }
            if (null != callback)
            {
                callback(loaded, spriteName);
            }
        }, null, true);
    }
}
