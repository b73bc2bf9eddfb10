/*
 * Fills root with one row per member of the current room, making rows from template only when too
 * few exist, hiding the rest, then repositioning the table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The social frame's list of the players in the same room, one UIPlayerInfor row each.
/// </summary>
public class UIPlayerList : MonoBehaviour
{
    public GameObject template;
    public Transform root;

    public void ShowPlayrList()
    {
        List<Player> players = MultiplayManager.Instance.MembersInRoom;
        // A null member list counts as empty, so every row is hidden.
        int count = null != players ? players.Count : 0;
        while (root.childCount < count)
        {
            NGUITools.CreateGameObject(template, root);
        }
        // Surplus rows are hidden, never destroyed, and reused by later calls.
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject row = root.GetChild(i).gameObject;
            row.SetActive(i < count);
            if (i < count)
            {
                Player p = players[i];
                row.GetComponent<UIPlayerInfor>().SetPlayer(p.PlayerID, string.Empty, p.PlayerName, p.Level, ChatChannel.PLAYERLIST, p.RoleType);
            }
        }
        UITable table = root.GetComponent<UITable>();
        if (null != table)
        {
            table.Reposition();
        }
    }
}
