using UnityEngine;

/// <summary>
/// A hireling of the assistant frame: name, level and fight power; a click makes it the frame's
/// selected slot (its place among the frame's slots of its tab). Infor is null for an empty slot.
/// </summary>
public class UIAssistantSlot : MonoBehaviour
{
    public UILabel lb_Name;
    public UILabel lb_Level;
    public UILabel lb_FightPower;

    PKPlayerInfo m_Infor;

    public PKPlayerInfo Infor
    {
        get { return m_Infor; }
        set
        {
            m_Infor = value;
            if (null != value)
            {
                lb_Name.text = value.m_PlayerName;
                lb_Level.text = "lv." + value.m_nPlayerLevel.ToString();
                lb_FightPower.text = value.m_nFightPower.ToString();
            }
        }
    }

    void OnClick()
    {
        AssistantPKFrame frame = NGUITools.FindInParents<AssistantPKFrame>(gameObject);
        if (null == frame || null == m_Infor)
        {
            return;
        }
        int index = System.Array.IndexOf(frame.mineLookSlots, this);
        if (index < 0)
        {
            index = System.Array.IndexOf(frame.otherPKSlots, this);
        }
        AssistantPKFrame.selected = index;
    }
}
