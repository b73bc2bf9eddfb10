using UnityEngine;

/// <summary>
/// A row of the total rank frame: a player, a guild or a guild member; a click selects it. A
/// player row shows its rank, name and the list's value.
/// </summary>
public class UIRankElem : MonoBehaviour
{
    /// <summary>
    /// The selected row (-1 when none) and the player it shows.
    /// </summary>
    public static int nSelectIndex = -1;
    public static string s_SelectPalyerName = string.Empty;

    public UILabel lb_Rank;
    public UILabel lb_Name;
    public UILabel lb_Param;

    [System.NonSerialized]
    public TotoalRankFrame frame;
    [System.NonSerialized]
    public int Index;
    [System.NonSerialized]
    public Lite.Manager.GuildInfo GuildInfo;
    [System.NonSerialized]
    public Lite.Guild.RoleRankInfo RoleRankInfo;

    ListPlayerInfo m_Info;

    public ListPlayerInfo Info
    {
        get { return m_Info; }
        set
        {
            m_Info = value;
            lb_Rank.text = value.m_nIndex.ToString();
            lb_Name.text = value.m_RoleName;
            lb_Param.text = value.m_nParam.ToString();
        }
    }

    void OnClick()
    {
        nSelectIndex = Index;
    }
}
