using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a dropped object on the ground holds: the item (or, with m_ItemID -1, gold of m_Level),
/// its drop id for the server, and, when a player threw it, who and which of their items.
/// s_DropItemSets holds every drop that is active in the scene.
/// </summary>
public class DropItemInfo : MonoBehaviour
{
    public static List<DropItemInfo> s_DropItemSets = new List<DropItemInfo>();

    public int m_ItemID;
    public int m_Level;
    public int m_Quality;
    public int m_DropId;
    public bool HasGen;
    /// <summary>
    /// Still in the air: it can't be picked up yet.
    /// </summary>
    public bool m_jumping;
    public GameObject ExpEffectObj;
    public GameObject m_disPrefab;

    public bool IsPlayerThrown;
    public int PlayerThrownItemUID;
    public int PlayerOwnerID;

    void OnEnable()
    {
        s_DropItemSets.Add(this);
    }

    void OnDisable()
    {
        s_DropItemSets.Remove(this);
    }
}
