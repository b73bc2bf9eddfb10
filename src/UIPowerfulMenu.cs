/*
 * Button for one powerful-road entry: setting Index fetches its localized name key, and a click
 * asks the owning frame to show that entry.
 */
using System;
using UnityEngine;

/// <summary>
/// @功能简述: “强敌列表”按钮
/// </summary>
public class UIPowerfulMenu : MonoBehaviour
{
    public UISprite sp_Change;
    public UISprite sp_select;
    public UILocalize loc_Name;
    [HideInInspector]
    [NonSerialized]
    public PowerfulWayFrame m_frame;
    private int m_index = -1;

    public int Index
    {
        set
        {
            m_index = value;
            loc_Name.Key = PowerfulRoadManager.MyRoadManager.GetSingleRoadName(m_index);
        }
    }

    /// <summary>
    /// Needs m_frame assigned in code first, since it is not serialized.
    /// </summary>
    private void OnClick()
    {
        m_frame.ShowSingle(m_index);
    }
}
