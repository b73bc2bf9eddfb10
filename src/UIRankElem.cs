using UnityEngine;

/// <summary>
/// A row of the total rank frame: a player, a guild or a guild member; a click selects it.
/// </summary>
public class UIRankElem : MonoBehaviour
{
    /// <summary>
    /// The selected row (-1 when none) and the player it shows.
    /// </summary>
    public static int nSelectIndex = -1;
    public static string s_SelectPalyerName = string.Empty;

    [System.NonSerialized]
    public TotoalRankFrame frame;
    [System.NonSerialized]
    public int Index;
    [System.NonSerialized]
    public ListPlayerInfo Info;
    [System.NonSerialized]
    public Lite.Manager.GuildInfo GuildInfo;
    [System.NonSerialized]
    public Lite.Guild.RoleRankInfo RoleRankInfo;

    void OnClick()
    {
        nSelectIndex = Index;
    }
}
