using UnityEngine;

/// <summary>
/// A rival of the treasure box raid frame: name, level, fight power and the chance to rob; the
/// rob button robs the chest piece selected in the frame from this rival. Info null hides the
/// rival's lines.
/// </summary>
public class UIRobBoxPlayerSlot : MonoBehaviour
{
    public UILabel lb_Name;
    public UILabel lb_Level;
    public UILabel lb_FightPower;
    public UILocalize loc_Chance;
    public UIEventListener btn_Rob;

    PKPlayerInfo m_Info;

    public PKPlayerInfo Info
    {
        get { return m_Info; }
        set
        {
            m_Info = value;
            bool has = null != value;
            lb_Name.gameObject.SetActive(has);
            lb_Level.gameObject.SetActive(has);
            lb_FightPower.gameObject.SetActive(has);
            loc_Chance.gameObject.SetActive(has);
            btn_Rob.gameObject.SetActive(has);
            if (has)
            {
                lb_Name.text = value.m_PlayerName;
                lb_Level.text = "lv." + value.m_nPlayerLevel.ToString();
                lb_FightPower.text = value.m_nFightPower.ToString();
                loc_Chance.Key = value.GetRobChance();
            }
        }
    }

    void Awake()
    {
        btn_Rob.onClick += delegate(GameObject go)
        {
            if (null != m_Info && null != UISplinterSlot.s_Select)
            {
                ChestManager.MyChestManager.ApplyRobChestPiece(m_Info.m_nPlayerID, UISplinterSlot.s_Select.m_Id, UISplinterSlot.s_Select.index);
            }
        };
    }
}
