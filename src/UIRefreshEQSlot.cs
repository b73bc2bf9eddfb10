using UnityEngine;

/// <summary>
/// The wash frame's slot for the equipment being washed; OnEquipRefresh is raised in the Update
/// after another equipment was put in.
/// </summary>
public class UIRefreshEQSlot : CopyGiftSlot
{
    public delegate void EquipRefreshDelegate();

    public static InvGameItem s_Item;
    public static EquipRefreshDelegate OnEquipRefresh;

    InvGameItem m_Shown;

    protected override InvGameItem observedItem
    {
        get { return s_Item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return s_Item; }
    }

    void LateUpdate()
    {
        if (m_Shown != s_Item)
        {
            m_Shown = s_Item;
            if (null != OnEquipRefresh)
            {
                OnEquipRefresh();
            }
        }
    }
}
